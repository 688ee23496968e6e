using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MySemanticSearch.ViewModel;
using MySemanticSearch.Web.Model;

namespace MySemanticSearch
{
    /// <summary>
    /// The file information dialog page.
    /// </summary>
    public partial class FileInformationPage : ChildWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileInformationPage"/> class.
        /// </summary>
        /// <param name="document">The document.</param>
        public FileInformationPage(Document document)
        {
            // DataContext is assigned before InitializeComponent, so the markup bindings resolve
            // against the view model from the start.
            DataContext = new FileInformationPageViewModel(document);

            InitializeComponent();

            // Keys are handled on MainGrid rather than on the window, so only key presses routed
            // through that grid close the dialog.
            MainGrid.KeyDown += ShortCutKeyPressed;
        }

        /// <summary>
        /// Shortcut key pressed.
        /// Close this dialog by pressing the Enter or Escape keys.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void ShortCutKeyPressed(object sender, KeyEventArgs e)
        {
            // Enter reports true and Escape reports false. Either assignment closes the
            // ChildWindow.
            if (e.Key == Key.Enter)
            {
                DialogResult = true;
            }

            if (e.Key == Key.Escape)
            {
                DialogResult = false;
            }
        }

        /// <summary>
        /// The okay button click.
        /// Close this dialog.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
