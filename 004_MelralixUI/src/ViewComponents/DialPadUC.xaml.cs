/*
 * Implements a dial pad that edits a bindable dial string through two commands: one replays a key
 * as a real KeyDown on the internal text box, and the other splices text in at the caret. Every
 * change to the dial string runs a callback that sets CanCall to whether the string is non-empty.
 * Placing the call is left to an externally supplied CallCommand.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melralix.UI.ViewComponents
{
    /// <summary>
    /// Interaction logic for DialPadUC.xaml
    /// </summary>
    public partial class DialPadUC : UserControl
	{
        #region Dependency Properties
        public static readonly DependencyProperty DialStringProperty = DependencyProperty.Register(
            "DialString", typeof(string), typeof(DialPadUC), new PropertyMetadata("", OnDialStringChanged));
        public string DialString
        {
            get
            {
                return (string)GetValue(DialStringProperty);
            }
            set
            {
                SetValue(DialStringProperty, value);
            }
        }

        public static readonly DependencyProperty CallCommandProperty = DependencyProperty.Register(
            "CallCommand", typeof(ICommand), typeof(DialPadUC), new PropertyMetadata(null));
        public ICommand CallCommand
		{
			get
			{
				return (ICommand)GetValue(CallCommandProperty);
			}
			set
			{
				SetValue(CallCommandProperty, value);
			}
		}

        public static readonly DependencyProperty CanCallProperty = DependencyProperty.Register(
            "CanCall", typeof(bool), typeof(DialPadUC), new PropertyMetadata(false));
        public bool CanCall
        {
            get { return (bool)GetValue(CanCallProperty); }
            set { SetValue(CanCallProperty, value); }
        }

        public static readonly DependencyProperty StealsFocusProperty = DependencyProperty.Register(
            "StealsFocus", typeof(bool), typeof(DialPadUC), new PropertyMetadata(false));
        public bool StealsFocus
        {
            get { return (bool)GetValue(StealsFocusProperty); }
            set { SetValue(StealsFocusProperty, value); }
        }
        #endregion Dependency Properties


        #region Constructors
        public DialPadUC()
		{
			InitializeComponent();

			// A local null DataContext stops this control from inheriting its parent's data
			// context, so bindings inside it that name no explicit source resolve against null.
			DataContext = null;

			KeyInputCommand = new RelayCommand<Key>(KeyInput);
			StringInputCommand = new RelayCommand<string>(StringInput);
        }
        #endregion Constructors


        #region Commands
        public ICommand KeyInputCommand { get; set; }
        /// <summary>
        /// Raises a synthetic KeyDown from the primary keyboard, stamped with the current tick
        /// count, directly on the text box, so keys such as Back or the arrows are handled exactly
        /// as the box handles a real keystroke.
        /// </summary>
        private void KeyInput(Key keypress)
		{
			DialStringBox.RaiseEvent(new KeyEventArgs(
				System.Windows.Input.Keyboard.PrimaryDevice,
				PresentationSource.FromVisual(this),
				Environment.TickCount,
				keypress)
				{
					RoutedEvent = Keyboard.KeyDownEvent
				});
		}

		public ICommand StringInputCommand { get; set; }
		private void StringInput(string text)
		{
			// Any selection is removed before inserting, and the caret always advances by one.
			// Example: DialString 123 with 2 selected (start 1, length 1) becomes 13, then 193,
			// with the caret at 2.
			int currentCaretIndex = DialStringBox.SelectionStart;

			if (!string.IsNullOrEmpty(DialStringBox.SelectedText))
			{
				DialString = DialString.Remove(currentCaretIndex, DialStringBox.SelectionLength);
			}

			DialString = DialString.Insert(currentCaretIndex, text);

			DialStringBox.SelectionStart = currentCaretIndex + 1;

			// Scroll all the way right if we're at the last in the string
			if (DialStringBox.SelectionStart == DialStringBox.Text.Length)
			{
				DialStringBox.ScrollToHorizontalOffset(DialStringBox.ExtentWidth);
			}
		}
        #endregion Commands

        /// <summary>
        /// Example: a new value of 5 sets CanCall true; clearing back to an empty string sets it
        /// false.
        /// </summary>
        private static void OnDialStringChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            DialPadUC dp = (DialPadUC)obj;
            dp.CanCall = !string.IsNullOrEmpty(e.NewValue as string);
        }
	}
}
