/*
 * Builds the speaker list from the active render endpoints that NAudio reports, wrapping each one
 * in an MFSpeaker; the constructor calls Refresh once, so Speakers is filled at creation.
 */
using System.Collections.Generic;
using NAudio.CoreAudioApi;

namespace Melralix.Devices
{
    public abstract class SpeakerManager
    {
        public List<Speaker> Speakers;

        abstract public void Refresh();
    }

    public partial class MFSpeakerManager : SpeakerManager
    {
        public MFSpeakerManager()
        {
            Refresh();
        }

        public override void Refresh()
        {
            List<Speaker> speakers = new List<Speaker>();
            foreach (MMDevice device in new MMDeviceEnumerator().EnumerateAudioEndPoints(DataFlow.Render, NAudio.CoreAudioApi.DeviceState.Active))
            {
                // Passing the current count gives zero-based indexes in enumeration order, so the
                // third device gets index 2.
                speakers.Add(new MFSpeaker(device.ID, speakers.Count));
            }
            Speakers = speakers;
        }
    }
}
