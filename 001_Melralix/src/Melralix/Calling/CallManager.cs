using Melralix.Calling;

namespace Melralix
{
    /// <summary>
    /// Places the calls the user starts: a dialed call, or the playback of a SignMail message.
    /// </summary>
    public class CallManager
    {
        private Engine m_engine;

        public CallManager(Engine engine)
        {
            m_engine = engine;
        }

        unsafe public Call DialCall(string sipUri, string dialString, string name, DialSource dialSource)
        {
            return Call.GetCall(m_engine.m_backend.CallDial(sipUri, dialString, name, dialSource));
        }

        unsafe public Call VideoMessageCall(string uri, string phoneNumber, int messageId)
        {
            return Call.GetCall(m_engine.m_backend.VideoMessageCall(uri, phoneNumber, messageId));
        }
    }
}
