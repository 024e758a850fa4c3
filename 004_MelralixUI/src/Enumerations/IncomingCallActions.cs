/*
 * Three choices, Answer, AnswerVideoPrivacy and Decline, numbered from zero.
 */
namespace Melralix.UI.Enumerations
{
    public enum IncomingCallActions
    {
        Answer,
        AnswerVideoPrivacy,
        Decline,
    }
}
