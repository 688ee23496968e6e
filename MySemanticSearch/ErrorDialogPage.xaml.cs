using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MySemanticSearch.ViewModel;

namespace MySemanticSearch
{
    /// <summary>
    /// A reusabale Error dialog, which shows a message to the user.
    /// </summary>
    public partial class ErrorDialogPage : ChildWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorDialogPage"/> class.
        /// </summary>
        /// <param name="message">The information message.</param>
        public ErrorDialogPage(string message)
        {
            InitializeComponent();

            // The view model receives this window so that its close command can set DialogResult
            // on it.
            DataContext = new ErrorDialogPageViewModel(this) { InformationMessage = message };

            KeyDown += ShortCutKeyPressed;
        }

        /// <summary>
        /// Shortcut key pressed.
        /// Close this dialog by pressing the Enter or Escape keys.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void ShortCutKeyPressed(object sender, KeyEventArgs e)
        {
            // Assigning DialogResult closes the ChildWindow. Enter closes it with true, Escape
            // with false, and other keys do nothing.
            if (e.Key == Key.Enter)
            {
                DialogResult = true;
            }

            if (e.Key == Key.Escape)
            {
                DialogResult = false;
            }
        }
    }
}
