/*
 * Feeds remote video from VideoLink into the shared frame-to-image pipeline, as a single lazily
 * created instance that attaches DisplayFrame and the privacy signal only while an image exists.
 */
using CommunityToolkit.Mvvm.Messaging;
using System.Linq.Expressions;
using System.Security.Cryptography;

namespace Melralix.Video
{
    public class VideoReceiveFrameManager : VideoFrameManager
    {
        static VideoReceiveFrameManager _instance;
        public static VideoReceiveFrameManager Instance
        {
            get
            {
                if (_instance == null )
                {
                    _instance = new VideoReceiveFrameManager();
                }
                return _instance;
            }
        }

        protected override void RegisterEvent()
        {
            VideoLink.DisplayFrameEvent += DisplayFrame;
            VideoLink.RemoteVideoPrivacyEvent += RemoteVideoPrivacySignaled;
        }

        protected override void UnregisterEvent()
        {
            VideoLink.DisplayFrameEvent -= DisplayFrame;
            VideoLink.RemoteVideoPrivacyEvent -= RemoteVideoPrivacySignaled;
        }

        protected internal override VideoSize GetSize()
        {
            // Reports the current image size, or 640 by 480 when none exists, which is always the
            // case when called during image creation.
            return new VideoSize { Width = Width, Height = Height };
        }
    }
}
