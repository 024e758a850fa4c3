using System;
using Melralix.Calling;
using Melralix.UI.ViewModels;

namespace Melralix.UI.Services
{
    /// <summary>
    /// Holds the local and remote shared text for the active call and sends local edits to it.
    /// Assigning ActiveCall moves the SharedTextReceived subscription from the old call to the new
    /// one. Local changes go through SharedTextChanges, a one-shot buffer that sends its value and
    /// then empties itself. Received text is applied to RemoteSharedText character by character,
    /// with backspace characters deleting the last character.
    /// </summary>
    public class SharedTextService : BaseVM, ISharedTextService
    {
        SharedTextSource currentTextSource = SharedTextSource.Keyboard;

        string localSharedText = "";
        string remoteSharedText = "";

        public event Action RemoteTextUpdated;

        Call _activeCall;
        public Call ActiveCall
        {
            get { return _activeCall; }
            set 
            { 
                // Unsubscribing from the previous call first stops text from an old call being
                // added to the current remote text.
                if(_activeCall != null)
                {
                    _activeCall.SharedTextReceived -= SharedTextReceived;
                }
                SetProperty(ref _activeCall, value); 
                if(value != null)
                {
                    _activeCall.SharedTextReceived += SharedTextReceived;
                }
            }
        }

        string _sharedTextChanges;
        public string SharedTextChanges
        {
            get { return _sharedTextChanges; }
            set 
            { 
                if (_sharedTextChanges != value)
                {
                    SetProperty(ref _sharedTextChanges, value);
                    // Text is sent only when it is non-empty and the active call supports shared
                    // text; otherwise it is silently dropped.
                    if (!string.IsNullOrEmpty(_sharedTextChanges) && ActiveCall != null && ActiveCall.IsSharedTextSupported)
                    {
                        ActiveCall.SendSharedText(value, currentTextSource);
                    }
                    // Resetting to empty re-enters this setter once, which stores the empty value
                    // without sending, so the property always reads empty afterwards and the next
                    // identical edit still counts as a change.
                    SharedTextChanges = string.Empty;
                }
            }
        }

        public string LocalSharedText
        {
            get { return localSharedText; }
            set
            {
                if (localSharedText != value)
                {
                    SetProperty(ref localSharedText, value);
                }
            }
        }

        public string RemoteSharedText
        {
            get { return remoteSharedText; }
            set
            {
                if (remoteSharedText != value)
                {
                    if(ActiveCall != null)
                    {
                        // The new remote text is also stored on the active call, so the call holds
                        // the same text this service shows.
                        ActiveCall.RemoteSharedText = value;
                    }
                    SetProperty(ref remoteSharedText, value);
                    RemoteTextUpdated?.Invoke();
                }
            }
        }

        public void ClearLocalSharedText()
        {
            string backspace = "";
            // One backspace is produced per character, so "abc" sends "\b\b\b" to erase the remote
            // copy before the local text is cleared.
            foreach (char c in LocalSharedText)
            {
                backspace += "\b";
            }
            SharedTextChanges = backspace;
            LocalSharedText = "";
        }

        private void SharedTextReceived(string text)
        {
            if (RemoteSharedText == null) RemoteSharedText = "";
            // Platform newlines are folded to "\n" so a two-character newline is not added to the
            // remote text as two characters.
            text = text.Replace(Environment.NewLine, "\n");

            foreach (char c in text)
            {
                // Backspace
                if (c == (char)8)
                {
                    // Each character goes through the RemoteSharedText setter, so
                    // RemoteTextUpdated fires once per applied character. A backspace on empty
                    // text is ignored.
                    if (RemoteSharedText.Length > 0)
                        RemoteSharedText = RemoteSharedText.Substring(0, RemoteSharedText.Length - 1);
                }
                else
                {
                    RemoteSharedText += c;
                }
            }
        }
    }
}
