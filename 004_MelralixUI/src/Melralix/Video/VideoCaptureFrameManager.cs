/*
 * Lazily creates a single frame manager fed by VideoCaptureManager. Its registration hooks
 * subscribe and unsubscribe ReceiveFrame on NewFrame, and the frame size it reports is the current
 * capture size.
 */
using Melralix.Audio;
using Melralix.Devices;
using System.Windows;
using static Melralix.Video.FrameData;

namespace Melralix.Video
{
    public class VideoCaptureFrameManager : VideoFrameManager
    {
        static VideoCaptureFrameManager _instance;

        public static VideoCaptureFrameManager Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new VideoCaptureFrameManager();
                }
                return _instance;
                
            }
        }
        protected override void RegisterEvent()
        {
            VideoCaptureManager.Instance.NewFrame += ReceiveFrame;
        }

        protected override void UnregisterEvent()
        {
            VideoCaptureManager.Instance.NewFrame -= ReceiveFrame;
        }

        protected internal override VideoSize GetSize()
        {
            return VideoCaptureManager.Instance.CaptureSize;
        }

        /// <summary>
        /// Suspends only if the instance already exists, so shutting down never creates one.
        /// </summary>
        public static void Shutdown()
        {
            if(_instance != null)
            {
                _instance.Suspend();
            }
        }

    }
}
