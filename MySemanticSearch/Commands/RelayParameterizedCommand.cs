using System;
using System.Windows.Input;

namespace MySemanticSearch.Commands
{
    /// <summary>
    /// ICommand that forwards every Execute call to one delegate and never disables itself.
    /// </summary>
    public class RelayParameterizedCommand : ICommand
    {
        private readonly Action<object> executeMethod;

        public RelayParameterizedCommand(Action<object> eventHandler)
        {
            executeMethod = eventHandler;
        }

        #region ICommand Members
        /// <summary>
        /// CanExecuteChanged event
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Determines wether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command
        /// does not require data to be passed, this object can be set to a null reference.</param>
        /// <returns>True if this command can be executed; otherwise, false.</returns>
        public bool CanExecute(object parameter)
        {
            // Always true, so bound controls stay enabled; CanExecuteChanged is never raised
            // anywhere in this class.
            return true;
        }

        /// <summary>
        /// Invokes the execute method from the given handler.
        /// </summary>
        /// <param name="parameter">Data used by the command. If the command
        /// does not require data to be passed, this object can be set to a null reference.</param>
        public void Execute(object parameter)
        {
            // The handler is stored without a null check, so a null handler fails here on the
            // first Execute.
            executeMethod(parameter);
        }

        #endregion ICommand Members
    }
}
