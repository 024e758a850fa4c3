/*
 * Keeps a list of the video capture cameras that Media Foundation reports. A static constructor
 * starts Media Foundation once for the type, and each instance lists devices on construction.
 * Refresh rebuilds the list on demand, reusing the camera objects whose device ID is still
 * present.
 */
using System;
using System.Collections.Generic;

namespace Melralix.Devices
{
    public abstract class CameraCapture
    {
        public List<Camera> Cameras;

        abstract public void Refresh();
    }

    public class MFCameraCapture : CameraCapture
    {
        private static MFInstance mediaFoundationInstance;

        static MFCameraCapture()
        {
            mediaFoundationInstance = new MFInstance();
        }

        public MFCameraCapture()
        {
            Refresh();
        }

        /// <summary>
        /// Lists the video capture devices; a camera already listed is kept as the same object.
        /// </summary>
        public override unsafe void Refresh()
        {
            // On the first call Cameras is null, so no camera is reused.
            List<Camera> previous = Cameras ?? new List<Camera>();
            List<Camera> cameras = new List<Camera>();
            IMFAttributes* attributes = null;
            Module1.MFCreateAttributes(&attributes, 1u);
            MediaFoundation.SetGUID(attributes, MediaFoundation.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE, MediaFoundation.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_GUID);
            IMFActivate** devices = null;
            uint count = 0;
            // If enumeration fails, the loop is skipped and Cameras becomes an empty list.
            if (Module1.EnumDeviceSources(attributes, &devices, &count) >= 0)
            {
                for (uint i = 0; i < count; i++)
                {
                    string deviceId = MediaFoundation.GetString(devices[i], MediaFoundation.MF_DEVSOURCE_ATTRIBUTE_SOURCE_TYPE_VIDCAP_SYMBOLIC_LINK);
                    Camera camera = previous.Find(x => x.DeviceID == deviceId);
                    if (camera != null)
                    {
                        // A camera already listed keeps its own activation object, so the
                        // duplicate just enumerated is released.
                        MediaFoundation.Release(devices[i]);
                    }
                    else
                    {
                        // A new camera takes over the activation object, so it is not released
                        // here.
                        camera = new MFCamera(devices[i], MediaFoundation.GetString(devices[i], MediaFoundation.MF_DEVSOURCE_ATTRIBUTE_FRIENDLY_NAME), deviceId);
                    }
                    cameras.Add(camera);
                }
                // Frees only the array of pointers; the activation objects it held are released or
                // kept above.
                Module1.CoTaskMemFree(devices);
            }
            MediaFoundation.Release(attributes);
            // Cameras not seen in this pass drop out of the list.
            Cameras = cameras;
        }
    }
}
