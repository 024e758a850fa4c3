using System.Collections.Generic;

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
    }
}
