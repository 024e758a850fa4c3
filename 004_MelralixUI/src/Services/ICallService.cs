/*
 * Declares call control: start, answer, reject and hang up calls, and play SignMail. Changes are
 * reported through three events that each pass the affected Call. The active call is a settable
 * property.
 */
using System;
using Melralix.Calling;

namespace Melralix.UI.Services
{
    public interface ICallService
    {
        bool StartCall(string phoneNumber, string name, DialSource dialSource);
        void PlaySignMail(string phoneNumber, int id);
        void HangUp();
        void RejectCall();
        void AnswerCall(Call incomingCall);
        event Action<Call> ActiveCallCreated;
        event Action<Call> ActiveCallUpdated;
        event Action<Call> IncomingCallUpdated;

        Call ActiveCall { get; set; }
    }
}
