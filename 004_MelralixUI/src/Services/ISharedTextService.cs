/*
 * Holds local, remote and changed shared text for a settable active call. RemoteTextUpdated
 * carries no arguments.
 */
using System;
using Melralix.Calling;

namespace Melralix.UI.Services
{
    public interface ISharedTextService
    {
        Call ActiveCall { get; set; }

        string SharedTextChanges { get; set; }
        string LocalSharedText { get; set; }
        string RemoteSharedText { get; set; }

        event Action RemoteTextUpdated;

        void ClearLocalSharedText();

    }
}
