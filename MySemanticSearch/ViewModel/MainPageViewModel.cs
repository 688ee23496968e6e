using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MySemanticSearch.Commands;
using MySemanticSearch.Model;
using MySemanticSearch.Service;
using MySemanticSearch.TagCloud;
using MySemanticSearch.View;
using MySemanticSearch.Web.Model;

namespace MySemanticSearch.ViewModel
{
    /// <summary>
    /// The view model for the main page: browsing, searching and managing
    /// the documents of a FileTable, and its key phrases.
    /// </summary>
    public class MainPageViewModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// The number of key phrases shown before the slider is moved.
        /// </summary>
        private const double DefaultTagCount = 20;

        #endregion

        #region Fields

        /// <summary>
        /// Reference to the main view.
        /// </summary>
        private readonly IView view;

        /// <summary>
        /// The service through which the view model talks to the server.
        /// </summary>
        private readonly IDomainService domainService;

        /// <summary>
        /// Backing field for the databases.
        /// </summary>
        private ObservableCollection<Database> databases;

        /// <summary>
        /// Backing field for the FileTables of the selected database.
        /// </summary>
        private ObservableCollection<string> fileTables;

        /// <summary>
        /// Backing field for the search properties of the selected FileTable.
        /// </summary>
        private ObservableCollection<string> searchProperties;

        /// <summary>
        /// Backing field for the documents.
        /// </summary>
        private ObservableCollection<Document> documents;

        /// <summary>
        /// Backing field for the related documents.
        /// </summary>
        private ObservableCollection<Document> relatedDocuments;

        /// <summary>
        /// Backing field for the key phrases.
        /// </summary>
        private ObservableCollection<KeyPhrase> databaseTags;

        /// <summary>
        /// Backing field for the selected SQL instance.
        /// </summary>
        private string selectedSqlInstance;

        /// <summary>
        /// Backing field for the selected database.
        /// </summary>
        private Database selectedDatabase;

        /// <summary>
        /// Backing field for the selected FileTable.
        /// </summary>
        private string selectedFileTable;

        /// <summary>
        /// Backing field for the document property to search by.
        /// </summary>
        private string selectedSearchDocumentProperty;

        /// <summary>
        /// Backing field for the full text search input.
        /// </summary>
        private string searchText;

        /// <summary>
        /// Backing field for the document property value to search for.
        /// </summary>
        private string txtSearch;

        /// <summary>
        /// Backing field for the one selected document.
        /// </summary>
        private Document documentsSelectedItem;

        /// <summary>
        /// Backing field for the selected related document.
        /// </summary>
        private Document relatedDocumentsSelectedItem;

        /// <summary>
        /// Backing field for the first checked key phrase.
        /// </summary>
        private KeyPhrase tagListSelectedItem;

        /// <summary>
        /// Backing field for the description of what the key phrases belong to.
        /// </summary>
        private string tagTargetStatus;

        /// <summary>
        /// Backing field for the number of key phrases to show.
        /// </summary>
        private double sliderTopMaxValue = DefaultTagCount;

        /// <summary>
        /// The documents selected in the document list.
        /// </summary>
        private List<Document> selectedDocuments = new List<Document>();

        /// <summary>
        /// The checked key phrases of the tag list.
        /// </summary>
        private List<KeyPhrase> checkedTags = new List<KeyPhrase>();

        /// <summary>
        /// Whether the related documents grid has the focus.
        /// </summary>
        private bool isRelatedDocumentGridFocused;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MainPageViewModel"/> class
        /// that talks to the server through the RIA domain services.
        /// </summary>
        /// <param name="view">The main view.</param>
        public MainPageViewModel(IView view)
            : this(view, new DomainService())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainPageViewModel"/> class.
        /// </summary>
        /// <param name="view">The main view.</param>
        /// <param name="service">The service to talk to the server.</param>
        public MainPageViewModel(IView view, IDomainService service)
        {
            this.view = view;
            domainService = service;

            // Every list starts empty, never null, so bindings and Documents.FirstOrDefault work
            // before the first load.
            Databases = new ObservableCollection<Database>();
            FileTables = new ObservableCollection<string>();
            SearchProperties = new ObservableCollection<string>();
            Documents = new ObservableCollection<Document>();
            RelatedDocuments = new ObservableCollection<Document>();
            DatabaseTags = new ObservableCollection<KeyPhrase>();
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the databases that hold FileTables.
        /// </summary>
        public ObservableCollection<Database> Databases
        {
            get
            {
                return databases;
            }
            private set
            {
                databases = value;
                NotifyPropertyChanged("Databases");
            }
        }

        /// <summary>
        /// Gets the FileTables of the selected database.
        /// </summary>
        public ObservableCollection<string> FileTables
        {
            get
            {
                return fileTables;
            }
            private set
            {
                fileTables = value;
                NotifyPropertyChanged("FileTables");
            }
        }

        /// <summary>
        /// Gets the search properties of the selected FileTable.
        /// </summary>
        public ObservableCollection<string> SearchProperties
        {
            get
            {
                return searchProperties;
            }
            private set
            {
                searchProperties = value;
                NotifyPropertyChanged("SearchProperties");
            }
        }

        /// <summary>
        /// Gets the documents shown in the document list.
        /// </summary>
        public ObservableCollection<Document> Documents
        {
            get
            {
                return documents;
            }
            private set
            {
                documents = value;
                NotifyPropertyChanged("Documents");
            }
        }

        /// <summary>
        /// Gets the documents related to the selected document.
        /// </summary>
        public ObservableCollection<Document> RelatedDocuments
        {
            get
            {
                return relatedDocuments;
            }
            private set
            {
                relatedDocuments = value;
                NotifyPropertyChanged("RelatedDocuments");
            }
        }

        /// <summary>
        /// Gets the key phrases of the FileTable or of the selected documents.
        /// </summary>
        public ObservableCollection<KeyPhrase> DatabaseTags
        {
            get
            {
                return databaseTags;
            }
            private set
            {
                databaseTags = value;
                NotifyPropertyChanged("DatabaseTags");
            }
        }

        /// <summary>
        /// Gets or sets the SQL instance; setting it loads its databases.
        /// </summary>
        public string SelectedSqlInstance
        {
            get
            {
                return selectedSqlInstance;
            }
            set
            {
                selectedSqlInstance = value;
                NotifyPropertyChanged("SelectedSqlInstance");

                // Every set reloads the databases, even when the name is unchanged. The selected
                // database and the lists below it are not reset here.
                GetDatabaseNameList();
            }
        }

        /// <summary>
        /// Gets or sets the database; setting it loads its FileTables.
        /// </summary>
        public Database SelectedDatabase
        {
            get
            {
                return selectedDatabase;
            }
            set
            {
                selectedDatabase = value;
                NotifyPropertyChanged("SelectedDatabase");

                if (selectedDatabase == null)
                {
                    // Without a database, the FileTable list is emptied locally and no request is
                    // made.
                    FileTables = new ObservableCollection<string>();
                    return;
                }

                // The request uses SelectedSqlInstance, so the instance must already be set.
                domainService.GetFileTableList(OnGetFileTableListCompleted, SelectedSqlInstance, selectedDatabase.Name);
            }
        }

        /// <summary>
        /// Gets or sets the FileTable; setting it loads its documents, key phrases and search properties.
        /// </summary>
        public string SelectedFileTable
        {
            get
            {
                return selectedFileTable;
            }
            set
            {
                selectedFileTable = value;
                NotifyPropertyChanged("SelectedFileTable");

                // no document of the new FileTable is selected yet
                selectedDocuments.Clear();
                // The selection is cleared first so GetTags asks for the new FileTable's key
                // phrases, not for ids of documents from the previous one.
                UpdateDocuments();

                // Without a database or a FileTable name, nothing is requested, and the lists keep
                // their last content.
                if (HasFileTable())
                {
                    domainService.GetSearchProperties(OnGetSearchPropertiesCompleted, SelectedSqlInstance, SelectedDatabase.Name, SelectedFileTable);
                }
            }
        }

        /// <summary>
        /// Gets or sets the document property to search by.
        /// </summary>
        public string SelectedSearchDocumentProperty
        {
            get
            {
                return selectedSearchDocumentProperty;
            }
            set
            {
                selectedSearchDocumentProperty = value;
                NotifyPropertyChanged("SelectedSearchDocumentProperty");
            }
        }

        /// <summary>
        /// Gets or sets the full text search input.
        /// </summary>
        public string SearchText
        {
            get
            {
                return searchText;
            }
            set
            {
                searchText = value;
                NotifyPropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// Gets or sets the document property value to search for.
        /// </summary>
        public string TxtSearch
        {
            get
            {
                return txtSearch;
            }
            set
            {
                txtSearch = value;
                NotifyPropertyChanged("TxtSearch");
            }
        }

        /// <summary>
        /// Gets or sets the document selected alone in the document list.
        /// </summary>
        public Document DocumentsSelectedItem
        {
            get
            {
                return documentsSelectedItem;
            }
            set
            {
                documentsSelectedItem = value;
                NotifyPropertyChanged("DocumentsSelectedItem");
            }
        }

        /// <summary>
        /// Gets or sets the selected related document; picked while the related
        /// documents grid has the focus, it is selected in the document list.
        /// </summary>
        public Document RelatedDocumentsSelectedItem
        {
            get
            {
                return relatedDocumentsSelectedItem;
            }
            set
            {
                relatedDocumentsSelectedItem = value;
                NotifyPropertyChanged("RelatedDocumentsSelectedItem");

                // Only a pick made while the grid has the focus moves the document list. Changes
                // that arrive otherwise, such as when RelatedDocuments is replaced after a new
                // selection, leave the document list alone.
                if (isRelatedDocumentGridFocused)
                {
                    SelectInDocumentList(relatedDocumentsSelectedItem);
                }
            }
        }

        /// <summary>
        /// Gets or sets the first checked key phrase.
        /// </summary>
        public KeyPhrase TagListSelectedItem
        {
            get
            {
                return tagListSelectedItem;
            }
            set
            {
                tagListSelectedItem = value;
                NotifyPropertyChanged("TagListSelectedItem");
            }
        }

        /// <summary>
        /// Gets or sets what the shown key phrases belong to.
        /// </summary>
        public string TagTargetStatus
        {
            get
            {
                return tagTargetStatus;
            }
            set
            {
                tagTargetStatus = value;
                NotifyPropertyChanged("TagTargetStatus");
            }
        }

        /// <summary>
        /// Gets or sets the number of key phrases to show; a change reloads them.
        /// </summary>
        public double SliderTopMaxValue
        {
            get
            {
                return sliderTopMaxValue;
            }
            set
            {
                // the slider moves in fractions, the tag count in whole steps
                if (Math.Round(value) == sliderTopMaxValue)
                {
                    // A change that rounds to the current count reloads nothing. With 20 shown,
                    // 20.4 rounds to 20 and returns here, while 20.6 rounds to 21 and reloads.
                    // Math.Round rounds halves to even, so 20.5 also gives 20.
                    return;
                }

                // Stored rounded, so the int casts in GetTags drop nothing.
                sliderTopMaxValue = Math.Round(value);
                NotifyPropertyChanged("SliderTopMaxValue");

                GetTags();
            }
        }

        /// <summary>
        /// Gets a relay command for the search button.
        /// </summary>
        public ICommand SearchCommand
        {
            get
            {
                return new RelayCommand(SearchDocuments);
            }
        }

        /// <summary>
        /// Gets a relay command for a click on a key phrase of the tag list.
        /// </summary>
        public ICommand TagFilterSelectionChangedCommand
        {
            get
            {
                return new RelayParameterizedCommand(OnTagFilterSelectionChanged);
            }
        }

        /// <summary>
        /// Gets a relay command that opens the dialog to connect to an instance.
        /// </summary>
        public ICommand ConfigureInstanceCommand
        {
            get
            {
                return new RelayCommand(ConfigureInstance);
            }
        }

        /// <summary>
        /// Gets a relay command that opens the dialog to create a FileTable.
        /// </summary>
        public ICommand CreateFileTableCommand
        {
            get
            {
                return new RelayCommand(CreateFileTable);
            }
        }

        /// <summary>
        /// Gets a relay command for the upload button.
        /// </summary>
        public ICommand UploadDocumentCommand
        {
            get
            {
                return new RelayCommand(UploadDocument);
            }
        }

        /// <summary>
        /// Gets a relay command for the download button.
        /// </summary>
        public ICommand DownloadDocumentCommand
        {
            get
            {
                return new RelayCommand(DownloadDocument);
            }
        }

        /// <summary>
        /// Gets a relay command for the delete button.
        /// </summary>
        public ICommand DeleteDocumentCommand
        {
            get
            {
                return new RelayCommand(DeleteDocument);
            }
        }

        /// <summary>
        /// Gets a relay command for the file information button.
        /// </summary>
        public ICommand FileInformationCommand
        {
            get
            {
                return new RelayCommand(ShowFileInformation);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Opens the dialog to connect to an instance when the main view is loaded.
        /// </summary>
        /// <param name="sender">The main view.</param>
        /// <param name="e">The event data.</param>
        public void MainViewLoaded(object sender, RoutedEventArgs e)
        {
            ConfigureInstance();
        }

        /// <summary>
        /// Opens the dialog to connect to an instance; on success the
        /// instance it hands back becomes the selected instance.
        /// </summary>
        public void ConfigureInstance()
        {
            ConfigureInstancePage dialog = new ConfigureInstancePage();
            dialog.CloseDialogHandler += OnConfigureInstanceClosed;
            // Each call opens a new dialog with its own handler; MainViewLoaded calls it once when
            // the view is loaded.
            dialog.Show();
        }

        /// <summary>
        /// Loads the databases of the selected instance that hold FileTables.
        /// </summary>
        public void GetDatabaseNameList()
        {
            domainService.GetDatabaseNameList(OnGetDatabaseNameListCompleted, SelectedSqlInstance, true);
        }

        /// <summary>
        /// Loads the documents of the selected FileTable.
        /// </summary>
        public void UpdateDocumentList()
        {
            if (!HasFileTable())
            {
                return;
            }

            domainService.GetDocuments(OnGetDocumentsCompleted, SelectedSqlInstance, SelectedDatabase.Name, SelectedFileTable);
        }

        /// <summary>
        /// Loads the documents and the key phrases of the selected FileTable.
        /// </summary>
        public void UpdateDocuments()
        {
            UpdateDocumentList();
            GetTags();
        }

        /// <summary>
        /// Loads the key phrases of the selected documents, or of the
        /// FileTable when no document is selected.
        /// </summary>
        public void GetTags()
        {
            if (!HasFileTable())
            {
                return;
            }

            if (selectedDocuments.Count == 0)
            {
                TagTargetStatus = SelectedFileTable;
                // SliderTopMaxValue is kept whole by its setter, so the cast loses nothing. It
                // starts at DefaultTagCount, 20.
                domainService.GetTags(OnGetTagsCompleted, SelectedSqlInstance, SelectedDatabase.Name, SelectedFileTable, (int)SliderTopMaxValue);
            }
            else
            {
                // Documents are identified to the service by their Guid.
                List<string> documentIds = selectedDocuments.Select(document => document.Guid).ToList();
                domainService.GetTagsForDocuments(OnGetTagsCompleted, SelectedSqlInstance, SelectedDatabase.Name, SelectedFileTable, documentIds, (int)SliderTopMaxValue);
            }
        }

        /// <summary>
        /// Searches the documents by full text, checked key phrases and one
        /// document property, each where it is given; with none, lists all documents.
        /// </summary>
        public void SearchDocuments()
        {
            if (!HasFileTable())
            {
                return;
            }

            List<string> conditions = new List<string>();

            if (!string.IsNullOrEmpty(SearchText))
            {
                conditions.Add(string.Format(Application.Current.Resources["FullTextCondition"].ToString(), SearchText));
            }

            if (checkedTags.Count > 0)
            {
                // Tag names are joined with commas: checked tags named alpha and beta give
                // "alpha,beta".
                string tags = string.Join(",", checkedTags.Select(tag => tag.Name).ToArray());
                conditions.Add(string.Format(Application.Current.Resources["TagCondition"].ToString(), tags));
            }

            // A property condition needs both the property and the value; either one alone is
            // ignored.
            if (!string.IsNullOrEmpty(SelectedSearchDocumentProperty) && !string.IsNullOrEmpty(TxtSearch))
            {
                conditions.Add(string.Format(Application.Current.Resources["DocumentPropertyCondition"].ToString(), SelectedSearchDocumentProperty, TxtSearch));
            }

            if (conditions.Count == 0)
            {
                // With no condition, the search falls back to the full unfiltered list instead of
                // querying.
                UpdateDocumentList();
                return;
            }

            // The conditions are joined with the AndDelimiter resource. With full text and checked
            // tags, the query is the full text condition, the delimiter, then the tag condition.
            string query = string.Join(Application.Current.Resources["AndDelimiter"].ToString(), conditions.ToArray());
            domainService.GetSearchResults(OnGetDocumentsCompleted, SelectedSqlInstance, SelectedDatabase.Name, SelectedFileTable, query);
        }

        /// <summary>
        /// Asks where to save the selected document, then downloads it there.
        /// </summary>
        public void DownloadDocument()
        {
            // Exactly one selected document and a FileTable are needed before the dialog opens, so
            // the user is never asked where to save for nothing.
            if (!HasFileTable() || DocumentsSelectedItem == null)
            {
                return;
            }

            // the dialog must open inside the user's click
            SaveFileDialog dialog = new SaveFileDialog { DefaultFileName = DocumentsSelectedItem.FileName };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The callback captures the dialog, because the file chosen inside the click is
            // written only when the download completes.
            domainService.DownloadDocument(
                (content, error) => OnDownloadDocumentCompleted(dialog, content, error),
                SelectedSqlInstance,
                SelectedDatabase.Name,
                SelectedFileTable,
                DocumentsSelectedItem.Guid);
        }

        /// <summary>
        /// Asks for a file, then uploads it into the selected FileTable.
        /// </summary>
        public void UploadDocument()
        {
            if (!HasFileTable())
            {
                return;
            }

            // the dialog must open inside the user's click
            OpenFileDialog dialog = new OpenFileDialog { Multiselect = false };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            byte[] content;
            using (FileStream stream = dialog.File.OpenRead())
            {
                content = new byte[stream.Length];
                int read = 0;
                // Read may return fewer bytes than asked, so the loop keeps reading until the
                // buffer sized to the file's length is full.
                while (read < content.Length)
                {
                    read += stream.Read(content, read, content.Length - read);
                }
            }

            // The file's name, without its folder, is sent along with its bytes.
            domainService.UploadDocument(OnDocumentsChanged, SelectedSqlInstance, SelectedDatabase.Name, SelectedFileTable, content, dialog.File.Name);
        }

        /// <summary>
        /// Deletes the selected document.
        /// </summary>
        public void DeleteDocument()
        {
            if (!HasFileTable() || DocumentsSelectedItem == null)
            {
                return;
            }

            // Acts only on the single selected document. On success, OnDocumentsChanged reloads
            // the list and clears the selection.
            domainService.DeleteDocument(OnDocumentsChanged, SelectedSqlInstance, SelectedDatabase.Name, SelectedFileTable, DocumentsSelectedItem.Guid);
        }

        /// <summary>
        /// Shows the information of the selected document.
        /// </summary>
        public void ShowFileInformation()
        {
            // Needs no FileTable, only a single selected document.
            if (DocumentsSelectedItem == null)
            {
                return;
            }

            FileInformationPage dialog = new FileInformationPage(DocumentsSelectedItem);
            dialog.Show();
        }

        /// <summary>
        /// Opens the dialog to create a FileTable; the database list is refreshed after.
        /// </summary>
        public void CreateFileTable()
        {
            // A connected instance is needed; FileTablePage is given only its name.
            if (string.IsNullOrEmpty(SelectedSqlInstance))
            {
                return;
            }

            FileTablePage dialog = new FileTablePage(SelectedSqlInstance);
            dialog.Closed += (sender, e) =>
                {
                    // The database list is reloaded only when the dialog reports success
                    // (DialogResult true), so that it reflects the new FileTable.
                    if (dialog.DialogResult == true)
                    {
                        GetDatabaseNameList();
                    }
                };
            dialog.Show();
        }

        /// <summary>
        /// Keeps the checked key phrases of the given tag list.
        /// </summary>
        /// <param name="parameter">The key phrases of the tag list.</param>
        public void OnTagFilterSelectionChanged(object parameter)
        {
            // A parameter that is not a sequence of KeyPhrase, null included, counts as no checked
            // key phrase.
            IEnumerable<KeyPhrase> keyPhrases = parameter as IEnumerable<KeyPhrase> ?? new List<KeyPhrase>();

            checkedTags = keyPhrases.Where(keyPhrase => keyPhrase.IsSelected).ToList();
            // Null when nothing is checked.
            TagListSelectedItem = checkedTags.FirstOrDefault();
        }

        /// <summary>
        /// Takes the selected documents of the document list: one is shown with its
        /// key phrases and related documents, several with their key phrases, none
        /// with the FileTable's key phrases.
        /// </summary>
        /// <param name="parameter">The selected items of the document list.</param>
        public void OnSelectionChanged(object parameter)
        {
            // The parameter must be a non-null sequence whose items are all Document; anything
            // else throws here.
            selectedDocuments = ((IEnumerable)parameter).Cast<Document>().ToList();
            // Emptied first so the related documents of the previous selection are not shown while
            // new ones load. It stays empty when zero or several documents are selected.
            RelatedDocuments = new ObservableCollection<Document>();

            if (selectedDocuments.Count == 1)
            {
                DocumentsSelectedItem = selectedDocuments[0];
                TagTargetStatus = DocumentsSelectedItem.FileName;
                GetRelatedDocuments();
            }
            else
            {
                // DocumentsSelectedItem is set only for a single selection. With several selected,
                // download, delete, related documents and file information act on nothing.
                DocumentsSelectedItem = null;

                if (selectedDocuments.Count > 1)
                {
                    TagTargetStatus = string.Format(Application.Current.Resources["MultipleDocumentsTagTargetStatus"].ToString(), selectedDocuments.Count);
                }
            }

            // With no selection, GetTags sets TagTargetStatus to the FileTable name.
            GetTags();
        }

        /// <summary>
        /// Searches when the Enter key is pressed in the search inputs.
        /// </summary>
        /// <param name="sender">The search inputs.</param>
        /// <param name="e">The key event data.</param>
        public void SearchButtonShortCutPressed(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                SearchDocuments();
            }
        }

        /// <summary>
        /// Notes that the related documents grid has the focus, and selects its selected document in the
        /// document list: Silverlight raises GotFocus after the click that changed the selection.
        /// </summary>
        /// <param name="sender">The related documents grid.</param>
        /// <param name="e">The event data.</param>
        public void RelatedDocumentGridGotFocus(object sender, RoutedEventArgs e)
        {
            isRelatedDocumentGridFocused = true;
            SelectInDocumentList(relatedDocumentsSelectedItem);
        }

        /// <summary>
        /// Notes that the related documents grid lost the focus.
        /// </summary>
        /// <param name="sender">The related documents grid.</param>
        /// <param name="e">The event data.</param>
        public void RelatedDocumentGridLostFocus(object sender, RoutedEventArgs e)
        {
            isRelatedDocumentGridFocused = false;
        }

        /// <summary>
        /// Lists the documents that hold the clicked key phrase of the tag cloud.
        /// </summary>
        /// <param name="sender">The key phrase of the cloud.</param>
        /// <param name="e">The <see cref="SelectedTagEventArgs"/> of the click.</param>
        public void FilterDocumentsByTag(object sender, RoutedEventArgs e)
        {
            SelectedTagEventArgs selectedTag = e as SelectedTagEventArgs;
            if (!HasFileTable() || selectedTag == null)
            {
                return;
            }

            // The results replace Documents, just like a search.
            domainService.GetDocumentsByTag(OnGetDocumentsCompleted, SelectedSqlInstance, SelectedDatabase.Name, SelectedFileTable, selectedTag.Tag);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shows a service error to the user.
        /// </summary>
        /// <param name="error">The error.</param>
        private static void ShowError(Exception error)
        {
            ErrorDialogPage errorDialog = new ErrorDialogPage(error.Message);
            errorDialog.Show();
        }

        /// <summary>
        /// Gets a value indicating whether a database and a FileTable are selected.
        /// </summary>
        /// <returns>True if a database and a FileTable are selected.</returns>
        private bool HasFileTable()
        {
            // Every call guarded by this also reads SelectedDatabase.Name, so both a database and
            // a FileTable name must be set.
            return SelectedDatabase != null && !string.IsNullOrEmpty(SelectedFileTable);
        }

        /// <summary>
        /// Selects a related document in the document list.
        /// </summary>
        /// <param name="relatedDocument">The related document, or null when none is selected.</param>
        private void SelectInDocumentList(Document relatedDocument)
        {
            if (relatedDocument != null)
            {
                // Matched by Guid, not by reference, because the two grids are filled by separate
                // loads. When the document is not in the current list, the view receives null.
                view.UpdateDocumentListFocus(Documents.FirstOrDefault(document => document.Guid == relatedDocument.Guid));
            }
        }

        /// <summary>
        /// Loads the documents related to the selected document.
        /// </summary>
        private void GetRelatedDocuments()
        {
            if (!HasFileTable() || DocumentsSelectedItem == null)
            {
                return;
            }

            domainService.GetRelatedDocuments(OnGetRelatedDocumentsCompleted, SelectedSqlInstance, SelectedDatabase.Name, SelectedFileTable, DocumentsSelectedItem.Guid);
        }

        /// <summary>
        /// Takes the instance that the connection dialog hands back.
        /// </summary>
        /// <param name="sender">The connection dialog.</param>
        /// <param name="e">The <see cref="SqlInstanceSettingsEventArgs"/> of the connected instance.</param>
        private void OnConfigureInstanceClosed(object sender, EventArgs e)
        {
            SqlInstanceSettingsEventArgs settings = e as SqlInstanceSettingsEventArgs;
            // Any other event data leaves the selected instance as it is.
            if (settings != null)
            {
                // Setting the instance reloads its databases.
                SelectedSqlInstance = settings.SqlInstanceName;
            }
        }

        private void OnGetDatabaseNameListCompleted(IEnumerable<string> databaseNames, Exception error)
        {
            // On a service error the current list stays as it is and the user sees the message.
            // The other load callbacks below follow the same rule.
            if (error != null)
            {
                ShowError(error);
                return;
            }

            // A new Database object is made for each name, so the previously selected object is
            // not an item of the new list.
            Databases = new ObservableCollection<Database>(databaseNames.Select(name => new Database { Name = name }));
        }

        private void OnGetFileTableListCompleted(IEnumerable<string> fileTableNames, Exception error)
        {
            if (error != null)
            {
                ShowError(error);
                return;
            }

            FileTables = new ObservableCollection<string>(fileTableNames);
        }

        private void OnGetSearchPropertiesCompleted(IEnumerable<string> propertyNames, Exception error)
        {
            if (error != null)
            {
                ShowError(error);
                return;
            }

            SearchProperties = new ObservableCollection<string>(propertyNames);
        }

        private void OnGetDocumentsCompleted(ObservableCollection<Document> loadedDocuments, Exception error)
        {
            if (error != null)
            {
                ShowError(error);
                return;
            }

            // Search, tag filter and full listing all end here, so the request that completes last
            // decides what the list shows.
            Documents = loadedDocuments;
        }

        private void OnGetRelatedDocumentsCompleted(ObservableCollection<Document> loadedDocuments, Exception error)
        {
            if (error != null)
            {
                ShowError(error);
                return;
            }

            RelatedDocuments = loadedDocuments;
        }

        private void OnGetTagsCompleted(Dictionary<string, double> tags, Exception error)
        {
            if (error != null)
            {
                ShowError(error);
                return;
            }

            // Scores arrive as double and are narrowed to float.
            DatabaseTags = new ObservableCollection<KeyPhrase>(tags.Select(tag => new KeyPhrase { Name = tag.Key, Score = (float)tag.Value }));

            // the new tag list starts with no key phrase checked
            OnTagFilterSelectionChanged(DatabaseTags);

            // The cloud is redrawn after the checked list is reset, from the same collection the
            // tag list binds to.
            view.RedrawTagCloud(DatabaseTags);
        }

        private void OnDownloadDocumentCompleted(SaveFileDialog dialog, byte[] content, Exception error)
        {
            if (error != null)
            {
                ShowError(error);
                return;
            }

            // OpenFile opens the file the user chose earlier, and the whole downloaded content is
            // written in one call.
            using (Stream stream = dialog.OpenFile())
            {
                stream.Write(content, 0, content.Length);
            }
        }

        /// <summary>
        /// Reloads the documents and the FileTable's key phrases after an upload or a delete.
        /// </summary>
        /// <param name="succeeded">Whether the document was uploaded or deleted.</param>
        /// <param name="error">The service error, if any.</param>
        private void OnDocumentsChanged(bool succeeded, Exception error)
        {
            if (error != null)
            {
                ShowError(error);
                return;
            }

            if (succeeded)
            {
                UpdateDocumentList();
                // An empty selection clears the selected document, the related documents and the
                // document ids. The GetTags it ends with then loads the FileTable's key phrases,
                // so a deleted document is never left as the tag target.
                OnSelectionChanged(new List<Document>());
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
