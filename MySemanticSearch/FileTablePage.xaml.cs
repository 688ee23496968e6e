/*
 * A dialog for creating a file table on one SQL instance. The constructor gives that instance name
 * to the view model. A key handler on the main grid closes the window on Escape. On Enter, it
 * pushes both text boxes into their bindings and then asks the view model to create the table.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ServiceModel.DomainServices.Client.ApplicationServices;
using System.Security.Cryptography;
using MySemanticSearch.ViewModel;

namespace MySemanticSearch
{
    public partial class FileTablePage : ChildWindow
    {
        #region Constructor

        public FileTablePage(String sqlInstance)
        {
            InitializeComponent();
            MainGrid.KeyDown += UpdateBindings;
            // SelectedSqlInstance is set by the initializer, after the view model's constructor
            // has already run with this window.
            DataContext = new FileTablePageViewModel(this) { SelectedSqlInstance = sqlInstance };
        }
        #endregion

        #region Binding Helper
        private void UpdateBindings(object sender, KeyEventArgs e)
        {
            // escape closes the dialog
            if (e.Key == Key.Escape)
            {
                Close();
                return;
            }

            // otherwise only listen for enter key
            if (e.Key != Key.Enter) return;


            // Manually update source bindings
            var exp = FtNameTextBox.GetBindingExpression(TextBox.TextProperty);

            if (exp != null)
            {
                exp.UpdateSource();
            }
            // The database name is pushed too, because Enter comes before any LostFocus update.
            // This way CreateFileTable runs with both values as currently typed.
            exp = DbNameTextBox.GetBindingExpression(TextBox.TextProperty);
            if (exp != null)
            {
                exp.UpdateSource();
            }
            ((FileTablePageViewModel)DataContext).CreateFileTable();

        }

        #endregion
    }
}
