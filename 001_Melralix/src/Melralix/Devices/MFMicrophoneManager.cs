/*
 * Lists the active audio capture endpoints as microphones, once at construction and again on each
 * Refresh.
 */
using System.Collections.Generic;
using NAudio.CoreAudioApi;

namespace Melralix.Devices
{
    public abstract class MicrophoneManager
    {
        public List<Microphone> Microphones;

        abstract public void Refresh();
    }

    public class MFMicrophoneManager : MicrophoneManager
    {
        public MFMicrophoneManager()
        {
            Refresh();
        }

        public override void Refresh()
        {
            // Unlike the camera list, every refresh builds new microphone objects.
            List<Microphone> microphones = new List<Microphone>();
            foreach (MMDevice device in new MMDeviceEnumerator().EnumerateAudioEndPoints(DataFlow.Capture, NAudio.CoreAudioApi.DeviceState.Active))
            {
                microphones.Add(new MFMicrophone(device));
            }
            // The list is replaced whole, so a reader sees either the old list or the new one.
            Microphones = microphones;
        }
    }
}
