using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;

namespace MySemanticSearch.Commands
{
    /// <summary>
    /// A generic command implementation.
    /// </summary>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// The action is stored as given. A null action only fails when Execute runs.
        /// </summary>
        private readonly Action executeMethod;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="eventHandler">The event handler.</param>
        public RelayCommand(Action eventHandler)
        {
            executeMethod = eventHandler;
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Gets bound in xaml and cannot be static.")]
        public bool CanExecute(object parameter)
        {
            // Always true, so bound controls stay enabled. This class never raises
            // CanExecuteChanged.
            return true;
        }

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // The command parameter is ignored because the stored action takes no arguments.
            executeMethod();
        }
    }
}
