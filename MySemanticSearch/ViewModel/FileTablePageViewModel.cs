using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using MySemanticSearch.Commands;
using MySemanticSearch.Model;
using MySemanticSearch.Web;
using MySemanticSearch.Web.DataAccess;
using System.ServiceModel.DomainServices.Client;

namespace MySemanticSearch.ViewModel
{
    /// <summary>
    /// The view model for the filetable page.
    /// </summary>
    public class FileTablePageViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Shown while creation runs. It is replaced by the error text if creation fails.
        /// </summary>
        private const string CreatingFileTable = "Please wait...";

        private const string CreatingFileTableError = "Creation failed.";

        /// <summary>
        /// One domain context serves both the database lookups and the create call.
        /// </summary>
        private readonly SqlServerManagement sqlServerManagementContext = new SqlServerManagement();

        private readonly ChildWindow dialogView;

        private Database selectedDatabase;

        private string fileTableName;

        private string databaseName;

        private bool createDatabaseChecked;

        private bool databaseSelectionEnabled;

        private string selectedSqlInstance;

        private bool isPageEnabled;

        private string informationMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileTablePageViewModel"/> class.
        /// </summary>
        /// <param name="view">The view.</param>
        public FileTablePageViewModel(ChildWindow view)
        {
            dialogView = view;
            // Starts empty rather than null, so the bound message shows nothing.
            InformationMessage = string.Empty;

            Databases = new ObservableCollection<Database>();
            // This runs the setter, which enables database selection. No lookup starts because no
            // SQL instance is chosen yet.
            IsCreateDatabaseChecked = false;
            IsPageEnabled = true;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets a value indicating whether this instance is page enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is page enabled; otherwise, <c>false</c>.</value>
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
        /// Gets or sets the information message.
        /// </summary>
        /// <value>The information message.</value>
        public string InformationMessage
        {
            get
            {
                return informationMessage;
            }

            set
            {
                informationMessage = value;
                NotifyPropertyChanged("InformationMessage");
            }
        }

        /// <summary>
        /// Gets or sets the selected SQL instance.
        /// </summary>
        /// <value>The selected SQL instance.</value>
        public string SelectedSqlInstance
        {
            get
            {
                return selectedSqlInstance;
            }

            set
            {
                selectedSqlInstance = value;

                // A null instance is stored but raises no notification and starts no lookup.
                if (null == value)
                {
                    return;
                }

                // Every non-null assignment starts a new asynchronous lookup, even for the same
                // instance. Results arrive in OnGetDatabasesCompleted.
                NotifyPropertyChanged("SelectedSqlInstance");

                // Get all Databases that we can use to create our tables in.
                sqlServerManagementContext.GetDatabaseNameList(
                    SelectedSqlInstance, 
                    false,
                    OnGetDatabasesCompleted,
                    null);
            }
        }

        /// <summary>
        /// Gets or sets the selected database.
        /// </summary>
        /// <value>The selected database.</value>
        public Database SelectedDatabase
        {
            get
            {
                return selectedDatabase;
            }

            set
            {
                selectedDatabase = value;
                // While the create-database option is on, selection leaves the typed name alone.
                // Otherwise the name follows the selection, and a null selection gives an empty
                // name.
                if (databaseSelectionEnabled)
                {
                    DatabaseName = (selectedDatabase == null) ? string.Empty : selectedDatabase.Name;
                }

                NotifyPropertyChanged("SelectedDatabase");
            }
        }

        /// <summary>
        /// Gets or sets the name of the file table.
        /// </summary>
        /// <value>The name of the file table.</value>
        public string FileTableName
        {
            get
            {
                return fileTableName;
            }

            set
            {
                fileTableName = value;
                NotifyPropertyChanged("FileTableName");
            }
        }

        /// <summary>
        /// Gets or sets the name of the database.
        /// </summary>
        /// <value>The name of the database.</value>
        public string DatabaseName
        {
            get
            {
                return databaseName;
            }

            set
            {
                databaseName = value;
                NotifyPropertyChanged("DatabaseName");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is create database checked.
        /// </summary>
        /// <value><c>true</c> if this instance is create database checked; otherwise, <c>false</c>.</value>
        public bool IsCreateDatabaseChecked
        {
            get
            {
                return createDatabaseChecked;
            }

            set
            {
                createDatabaseChecked = value;
                // Selection and text entry are mutually exclusive. IsDatabaseTextEnabled has no
                // setter, so its change is raised here.
                IsDatabaseSelectionEnabled = !value;

                NotifyPropertyChanged("IsDatabaseTextEnabled");
                NotifyPropertyChanged("IsCreateDatabaseChecked");

                // Selection is already disabled at this point, so setting SelectedDatabase to null
                // does not overwrite the cleared name.
                if (createDatabaseChecked)
                {
                    DatabaseName = string.Empty;
                    SelectedDatabase = null;
                }
                else
                {
                    // If we add a new database, get instance databases again
                    // because, the cancel button might get clicked without a pending submit on the new database name.
                    if (null != SelectedSqlInstance)
                    {
                        sqlServerManagementContext.GetDatabaseNameList(
                            SelectedSqlInstance, 
                            false,
                            OnGetDatabasesCompleted,
                            null);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected database node.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected database node; otherwise, <c>false</c>.
        /// </value>
        public bool IsDatabaseSelectionEnabled
        {
            get
            {
                return databaseSelectionEnabled;
            }

            private set
            {
                databaseSelectionEnabled = value;
                NotifyPropertyChanged("IsDatabaseSelectionEnabled");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is database text enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is database text enabled; otherwise, <c>false</c>.</value>
        public bool IsDatabaseTextEnabled
        {
            // Derived from the selection flag, so it changes only through IsCreateDatabaseChecked.
            get { return !databaseSelectionEnabled; }
        }
        /// <summary>
        /// Gets the create FileTable command.
        /// </summary>
        /// <value>The create FileTable command.</value>
        public ICommand CreateFileTableCommand
        {
            get
            {
                return new RelayCommand(CreateFileTable);
            }
        }

        /// <summary>
        /// Gets or sets the databases.
        /// </summary>
        /// <value>The databases.</value>
        public ObservableCollection<Database> Databases { get; private set; }

        /// <summary>
        /// Creates the file table.
        /// </summary>
        public void CreateFileTable()
        {
            // Only null values stop the call. Empty strings pass this check.
            if ((SelectedSqlInstance == null) || (DatabaseName == null) || (FileTableName == null))
            {
                return;
            }

            InformationMessage = CreatingFileTable;
            // The page stays disabled until the call completes. Failure re-enables it and success
            // closes the dialog.
            IsPageEnabled = false;

            sqlServerManagementContext.CreateFileTable(
                SelectedSqlInstance,
                DatabaseName, 
                FileTableName, 
                IsCreateDatabaseChecked,
                OnCreateFileTableCompleted,
                null);
        }

        private static void ShowError(OperationBase args)
        {
            // Marking the error handled stops the domain context from throwing it as unhandled.
            args.MarkErrorAsHandled();

            ErrorDialogPage dialog = new ErrorDialogPage(args.Error.Message);
            // Show returns at once, so the calling handler continues without waiting for the
            // dialog.
            dialog.Show();
        }

        private void OnGetDatabasesCompleted(InvokeOperation args)
        {
            if (args.HasError)
            {
                ShowError(args);
                return;
            }

            // The result is cast to a string array, and the list is rebuilt from scratch on each
            // lookup.
            var databaseNames = (string[])args.Value;
            Databases.Clear();

            // Convert string to Database Model
            foreach (var db in databaseNames.Select(db => new Database { Name = db }))
            {
                Databases.Add(db);
            }

            // The first database is selected by default. With none available, the create-database
            // option is switched on so a new name can be typed.
            if (Databases.Count() > 0)
            {
                SelectedDatabase = Databases.First();
            }
            else
            {
                IsCreateDatabaseChecked = true;
            }
        }

        private void OnCreateFileTableCompleted(InvokeOperation args)
        {
            if (args.HasError)
            {
                // The page is re-enabled so the input can be corrected and the creation retried.
                InformationMessage = CreatingFileTableError;
                IsPageEnabled = true;
                ShowError(args);
                return;
            }

            // Success closes the dialog with a true result.
            dialogView.DialogResult = true;
        }

        private void NotifyPropertyChanged(string info)
        {
            // No event is raised while nothing is subscribed.
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
