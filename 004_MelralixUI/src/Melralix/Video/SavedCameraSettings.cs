/*
 * Stores each camera's control and video-quality property values as a JSON list in a file under
 * the user's roaming application-data folder, keyed by camera name. Save reads the whole list and
 * replaces or adds the entry for one camera using its controller's current values. It then writes
 * the whole list back. Load finds the entry by name and copies the stored Value and Auto onto
 * matching controller properties. Read and write errors are swallowed. A missing or unreadable
 * file acts as an empty list, and a failed write is lost without notice.
 */
using Melralix.Devices;
using Melralix.Settings;
using Melralix.Video;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Melralix.Video
{
    public class SavedCameraSettings
    {
        const string FileName = "camera_settings.json";
        
        /// <summary>
        /// One camera's stored values. Both dictionaries are keyed by property type, so each type
        /// is stored at most once per camera.
        /// </summary>
        [DataContract]
        private class SavedCamera
        {
            [DataMember]
            public string Name { get; set; }

            [DataMember]
            public Dictionary<CameraControlType, SavedCameraValue> CameraControlSettings { get; set; } = new Dictionary<CameraControlType, SavedCameraValue>();

            [DataMember]
            public Dictionary<VideoQualityType, SavedCameraValue> VideoControlProperties { get; set; } = new Dictionary<VideoQualityType, SavedCameraValue>();
        }

        [DataContract]
        private class SavedCameraValue
        {
            [DataMember]
            public int Value { get; set; }
            [DataMember]
            public bool Auto { get; set; }
        }

        /// <summary>
        /// Serializes the whole list at once. SavedCameraValue is given as a known type so the
        /// dictionary values round-trip.
        /// </summary>
        private DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<SavedCamera>), new[] { typeof(SavedCameraValue) });

        internal void Load(Camera camera)
        {
            // Matches the exact name, and only the first matching entry is used. Controller
            // properties with no stored value keep their current settings.
            SavedCamera saved = LoadSettings().Where(x => x.Name == camera.Name).FirstOrDefault();
            if (saved != null)
            {
                CameraController controller = camera.GetCameraController();
                foreach (CameraControlProperty prop in controller.CameraControlProperties)
                {
                    if (saved.CameraControlSettings.ContainsKey(prop.PropertyType))
                    {
                        SavedCameraValue cameraValue = saved.CameraControlSettings[prop.PropertyType];
                        prop.Value = cameraValue.Value;
                        prop.Auto = cameraValue.Auto;
                    }
                }
                foreach (CameraVideoProperty prop in controller.VideoControlProperties)
                {
                    if (saved.VideoControlProperties.ContainsKey(prop.PropertyType))
                    {
                        SavedCameraValue cameraValue = saved.VideoControlProperties[prop.PropertyType];
                        prop.Value = cameraValue.Value;
                        prop.Auto = cameraValue.Auto;
                    }
                }
            }
        }

        public void Save(Camera camera)
        {
            List<SavedCamera> AllCameraSettings = LoadSettings();
            // Uses the same first-by-name lookup as Load, so the entry updated here is the one
            // Load reads back.
            var savedCamera = AllCameraSettings.Where(x => x.Name == camera.Name).FirstOrDefault();
            
            if (savedCamera == null)
            {
                savedCamera = new SavedCamera();
                savedCamera.Name = camera.Name;
                AllCameraSettings.Add(savedCamera);
            }
            CameraController controller = camera.GetCameraController();
            foreach (CameraControlProperty prop in controller.CameraControlProperties)
            {
                // Indexer assignment overwrites an earlier value for this type rather than
                // throwing on a duplicate key.
                savedCamera.CameraControlSettings[prop.PropertyType] = new SavedCameraValue()
                {
                    Value = prop.Value,
                    Auto = prop.Auto
                };
            }
            foreach (CameraVideoProperty prop in controller.VideoControlProperties)
            {
                savedCamera.VideoControlProperties[prop.PropertyType] = new SavedCameraValue()
                {
                    Value = prop.Value,
                    Auto = prop.Auto
                };
            }
            // Rewrites the file with every camera's entry, not only this one.
            SaveSettings(AllCameraSettings);
        }

        private List<SavedCamera> LoadSettings()
        {
            try
            {
                if (File.Exists(GetPath()))
                {
                    using (FileStream file = new FileStream(GetPath(), FileMode.Open))
                    {
                        // FileMode.Open needs an existing file, hence the check. Content that
                        // fails to deserialize ends in the catch and yields an empty list.
                        return serializer.ReadObject(file) as List<SavedCamera>;
                    }
                }
            }
            catch { }
            return new List<SavedCamera>();
        }

        private void SaveSettings(List<SavedCamera> allCameraSettings)
        {
            try
            {
                // FileMode.Create truncates an existing file before writing.
                using (FileStream file = new FileStream(GetPath(), FileMode.Create))
                {
                    serializer.WriteObject(file, allCameraSettings);
                }
            }
            catch { }
        }        

        private static string GetPath()
        {
            // The file sits in a fixed subfolder of the roaming application-data folder.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tordelor", FileName);
        }
    }
}
