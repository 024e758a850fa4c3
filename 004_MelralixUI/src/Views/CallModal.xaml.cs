/*
 * Turns key presses in the call dialog into dial-pad input for its view model, ignoring keys while
 * there is no CallModalVM or the dial pad is crossed out; takes focus when the dial pad is shown, so
 * those key presses reach it. Edits in the shared text box are sent as what changed: a backspace
 * for each character back to the first difference, then the new text from there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melralix.UI.Controls;
using Melralix.UI.ViewComponents;
using Melralix.UI.ViewModels;
using Melralix.UI.Video;


namespace Melralix.UI.Views
{
    /// <summary>
    /// Interaction logic for CallModal.xaml
    /// </summary>
    public partial class CallModal : UserControl
    {
        /// <summary>
        /// Set by either Shift key going down and cleared when it comes up, so shifted digits can
        /// be told apart.
        /// </summary>
        private bool holdingShift;
        public CallModal()
        {
            InitializeComponent();

            this.KeyDown += OnKeyPressed;
            this.KeyUp += OnKeyReleased;
        }
        private void OnKeyPressed(object sender, KeyEventArgs e)
        {
            CallModalVM model = this.DataContext as CallModalVM;
            if (model == null)
            {
                return;
            }

            if ( model.DialPadCrossedOut == true)
            {
                return;
            }

            int sendValue = (int)e.Key;
            // WPF numbers Key.D0 to Key.D9 as 34 to 43 and Key.NumPad0 to Key.NumPad9 as 74 to 83,
            // so subtracting the base gives the digit: Key.D5 is 39, sending "5".
            if (sendValue >= (int)Key.D0 && sendValue <= (int)Key.D9)
            {
                if (holdingShift)
                {
                    // With Shift held only 3 and 8 produce input, as "#" and "*"; other shifted
                    // digits send nothing.
                    switch (e.Key)
                    {
                        case Key.D3:
                            model.StringInputCommand.Execute("#");
                            break;
                        case Key.D8:
                            model.StringInputCommand.Execute("*");
                            break;
                    }
                }
                else
                {
                    sendValue = sendValue - (int)Key.D0;
                    model.StringInputCommand.Execute(sendValue.ToString());
                }
            }
            else if (sendValue >= (int)Key.NumPad0 && sendValue <= (int)Key.NumPad9)
            {
                sendValue = sendValue - (int)Key.NumPad0;
                model.StringInputCommand.Execute(sendValue.ToString());
            }
            else
            {
                switch (e.Key)
                {
                    case Key.Multiply:
                        model.StringInputCommand.Execute("*");
                        break;
                    case Key.LeftShift:
                    case Key.RightShift:
                        holdingShift = true; break;
                }
            }
            // Every key that gets past the guards above is marked handled, including ones that
            // send nothing.
            e.Handled = true;
        }

        private void OnKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
            {
                holdingShift = false;
            }
        }

        private void OnDialPadVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                Focus();
            }
        }

        /// <summary>
        /// Example: with "help" sent, the box reading "hello" sends "\blo" and "hello" becomes
        /// LocalSharedText. The text is set on the service, not the view model, so the box that
        /// already shows it is not rewritten under the caret.
        /// </summary>
        private void OnSharedTextChanged(object sender, TextChangedEventArgs e)
        {
            CallModalVM model = (CallModalVM)this.DataContext;
            string text = ((TextBox)sender).Text;
            string sent = model.SharedText.LocalSharedText;
            int same = 0;
            while (same < text.Length && same < sent.Length && text[same] == sent[same])
            {
                same++;
            }
            model.LocalSharedTextChanges = new string('\b', sent.Length - same) + text.Substring(same);
            model.SharedText.LocalSharedText = text;
        }
    }
}
