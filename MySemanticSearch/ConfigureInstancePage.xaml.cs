/*
 * A dialog that collects a SQL instance name. Its view model gets this window as the view to call
 * back. Pressing Enter first pushes the typed text into the binding, then calls AddSqlInstance.
 * Pressing Escape closes the window. InvokeOnClose sets the dialog result and raises
 * CloseDialogHandler to let listeners react.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ServiceModel.DomainServices.Client.ApplicationServices;
using MySemanticSearch.ViewModel;
using MySemanticSearch.View;

namespace MySemanticSearch
{
    public partial class ConfigureInstancePage : ChildWindow, IInstanceView
    {
        public ConfigureInstancePage()
        {
            InitializeComponent();

            this.DataContext = new ConfigureInstancePageViewModel(this);

            this.MainGrid.KeyDown += KbShortCutPressed;
        }

        public event EventHandler CloseDialogHandler;

        public void InvokeOnClose(EventArgs e)
        {
            // With no subscriber or with null args, nothing happens: DialogResult stays unset and
            // no event is raised.
            if (CloseDialogHandler == null || e == null) return;

            DialogResult = true;
            CloseDialogHandler(this, e);
        }

        #region KeyboardShortcuts
        private void KbShortCutPressed(object sender, KeyEventArgs e)
        {
            var vm = (ConfigureInstancePageViewModel)this.DataContext;

            if (e.Key == Key.Enter)
            {
                // A TextBox binding normally updates on LostFocus, so the name typed before Enter
                // may not be in the view model yet. Pushing it here lets AddSqlInstance see the
                // current text.
                var exp = this.InstanceNameTextBox.GetBindingExpression(TextBox.TextProperty);

                if (exp != null)
                {
                    exp.UpdateSource();
                }

                vm.AddSqlInstance();
            }

            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
        #endregion
    }
}
