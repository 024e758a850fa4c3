/*
 * Wraps a native audio renderer for one output device. The constructor copies the device ID into
 * unmanaged memory and creates the renderer from it. Start, Stop and ReceiveAudioPacket forward to
 * that renderer while holding a per-object lock, so these calls do not overlap across threads.
 * Stop also frees the unmanaged ID copy, and both Dispose and the finalizer go through Stop.
 */
using Melralix.Models;
using System;
using System.Runtime.InteropServices;

namespace Melralix.Devices
{
    public class MFSpeaker : Speaker, IDisposable
    {
        unsafe private WinAudioRenderer* m_audioRenderer;
        unsafe private IMMDevice* m_pDevice;
		private object SpeakerProcessingLock;
        unsafe private IPropertyStore* m_pPS;
        int m_speakerDeviceIndex;
        unsafe private char* m_speakerDeviceID;

        public unsafe MFSpeaker(string deviceId, int index)
        {
            SpeakerProcessingLock = new object();
            m_speakerDeviceIndex = index;
            DeviceID = deviceId;
            // This unmanaged UTF-16 copy belongs to this object until Stop frees it and sets the
            // pointer to zero.
            m_speakerDeviceID = (char*)Marshal.StringToCoTaskMemUni(deviceId);
            m_audioRenderer = PInvoke.WinAudioRenderer_Create(m_speakerDeviceID);
        }

        ~MFSpeaker()
        {
            Dispose(false);
        }

        /// <summary>
        /// Stops the speaker when the object is disposed or finalized.
        /// </summary>
        protected virtual void Dispose(bool disposing)
		{
			// Cleanup unmanaged resources
			Stop();
		}

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

		public override unsafe void Start()
		{
			// The IsStarted check means a repeated Start leaves an already running renderer alone.
			using var scopeLock = new ScopeLock(SpeakerProcessingLock);

            if (!m_audioRenderer->IsStarted())
            {
				m_audioRenderer->Start();
            }
        }

        public override unsafe void Stop()
        {
			using var scopeLock = new ScopeLock(SpeakerProcessingLock);

            // Freeing a zero pointer does nothing, so a second Stop after Dispose does not free
            // the ID twice.
            Marshal.FreeCoTaskMem((IntPtr)m_speakerDeviceID);
            m_speakerDeviceID = (char*)0;

			if (m_audioRenderer != null)
			{
				m_audioRenderer->Stop();
			}
        }

        public override unsafe void ReceiveAudioPacket(IntPtr packet)
        {
            using var scopeLock = new ScopeLock(SpeakerProcessingLock);

            PInvoke.WinAudioRenderer_ReceiveAudioPacket(m_audioRenderer, packet);
        }

        public int GetSpeakerIndex()
        {
            return m_speakerDeviceIndex;
        }

        public override unsafe AudioConfiguration GetAudioConfiguration()
        {
            // Returns null instead of throwing when no renderer exists.
            if (m_audioRenderer != null)
                return m_audioRenderer->GetAudioConfiguration();
            else
                return null;
        }
    }
}
