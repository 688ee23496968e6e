using MySemanticSearch.Commands;
using MySemanticSearch.Model;
using MySemanticSearch.View;
using MySemanticSearch.Web.DataAccess;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.ServiceModel.DomainServices.Client;

namespace MySemanticSearch.ViewModel
{
    /// <summary>
    /// View model of the dialog that asks for an SQL instance name. The name is handed to the
    /// dialog view only after a connection check succeeds, so the view never receives a name that
    /// failed the check.
    /// </summary>
    public class ConfigureInstancePageViewModel : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Reference to the dialog view.
        /// </summary>
        private readonly IInstanceView dialogView;

        /// <summary>
        /// Domain service instance that is responsible for 
        /// connection to database.
        /// </summary>
        private readonly SqlServerManagement sqlServerManagement = new SqlServerManagement();

        /// <summary>
        /// Backing field for the SQL instance name.
        /// </summary>
        private string sqlInstanceName;

        /// <summary>
        /// Backing field for an error message.
        /// </summary>
        private string errorMessage;

        /// <summary>
        /// Backing field for the state of page.
        /// </summary>
        private bool isPageEnabled;

        /// <summary>
        /// Backing field for the connection status.
        /// </summary>
        private string connectionStatus;

        #endregion

        #region Constructor

        /// <summary>
        /// The page starts enabled so a name can be entered at once.
        /// </summary>
        public ConfigureInstancePageViewModel(IInstanceView view)
        {
            dialogView = view;
            IsPageEnabled = true;
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets SQL instance name.
        /// </summary>
        public string SqlInstanceName
        {
            get
            {
                return sqlInstanceName;
            }
            set
            {
                sqlInstanceName = value;
                NotifyPropertyChanged("SqlInstanceName");
            }
        }

        /// <summary>
        /// Gets or sets connection status.
        /// </summary>
        public string ConnectionStatus
        {
            get
            {
                return connectionStatus;
            }
            set
            {
                connectionStatus = value;
                NotifyPropertyChanged("ConnectionStatus");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the page is enabled.
        /// </summary>
        public bool IsPageEnabled
        {
            get
            {
                return isPageEnabled;
            }
            set
            {
                isPageEnabled = value;
                NotifyPropertyChanged("IsPageEnabled");
            }
        }

        /// <summary>
        /// Gets or sets an error message.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                errorMessage = value;
                NotifyPropertyChanged("ErrorMessage");
            }
        }

        /// <summary>
        /// Gets a relay command for the OK button click action.
        /// </summary>
        public ICommand AddSqlInstanceCommand
        {
            get
            {
                return new RelayCommand(AddSqlInstance);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The a method which attempts to connect to server and
        /// send the instance name to dialog view if the connection was 
        /// successful. Otherwise it shows a message to the user.
        /// </summary>
        public void AddSqlInstance()
        {
            // if the textbox doesn't contain any values don't allow clicking
            if (string.IsNullOrEmpty(SqlInstanceName))
            {
                // An empty or null name makes no connection attempt and leaves the status and the
                // page as they are.
                return;
            }

            // The status is set before the call because the result arrives later, through the
            // callback.
            ConnectionStatus = Application.Current.Resources["ConnectionInProgress"].ToString();

            // disable page while trying to connect to server instance
            IsPageEnabled = false;

            // invoke the operation which checks if the database connection is available
            sqlServerManagement.CheckServerConnection(SqlInstanceName, OnCheckServerConnectionCompleted, null);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A method that is executed after connection attempt.
        /// </summary>
        /// <param name="args">Callback method arguments</param>
        private void OnCheckServerConnectionCompleted(OperationBase args)
        {
            // Re-enabled on both outcomes so the user can correct the name and retry after a
            // failure.
            IsPageEnabled = true;

            if (args.HasError)
            {
                ConnectionStatus = Application.Current.Resources["ConnectionFailed"].ToString();
                // WCF RIA Services raises an operation's error as an exception unless it is marked
                // handled. Marking it here lets the error dialog take the place of that exception.
                args.MarkErrorAsHandled();

                // The service error's message is shown to the user as it stands.
                ErrorDialogPage errorDialog = new ErrorDialogPage(args.Error.Message);
                errorDialog.Show();
            }
            else
            {
                // send settings back to the dialog view
                SqlInstanceSettingsEventArgs eventArgs = new SqlInstanceSettingsEventArgs(SqlInstanceName);
                // Reached only when the check succeeded; a failed check never calls the dialog
                // view.
                dialogView.InvokeOnClose(eventArgs);
            }
        }

        /// <summary>
        /// A method that performs property changed invocation 
        /// if PropertyChanged event is initialized.
        /// </summary>
        /// <param name="info">Property changed argument information</param>
        private void NotifyPropertyChanged(String info)
        {
            // check if there are subscribers
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
