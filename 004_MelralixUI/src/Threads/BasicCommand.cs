/*
 * Wraps a parameterless action and a predicate as a WPF command, and both of them ignore the
 * command parameter.
 */
using System;
using System.Windows.Input;
using Melralix.ViewModels.Common;

namespace Melralix.UI.Threads
{
    public class BasicCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Both delegates are stored as given and later invoked without any null check.
        /// </summary>
        public BasicCommand(Action execute, Func<bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute();
        }

        public void Execute(object parameter)
        {
            execute();
        }

        public void RaiseCanExecuteChanged()
        {
            // Bound controls re-query CanExecute only when this event fires, so call this after
            // any state the predicate reads has changed.
            UIBoundary.SafeInvoke(CanExecuteChanged, this, EventArgs.Empty);
        }
    }
}
