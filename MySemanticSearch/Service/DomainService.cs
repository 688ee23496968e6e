using MySemanticSearch.Web.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.DomainServices.Client.ApplicationServices;
using MySemanticSearch.Web.DataAccess;
using System;

namespace MySemanticSearch.Service
{
    /// <summary>
    /// Contains the domain service methods that are called
    ///     from the domain services on the client using RIA.
    /// </summary>
    public class DomainService : IDomainService
    {
        #region Fields and Constructors

        /// <summary>
        /// A strongly typed domain context for the RelatedDocuments query.
        /// </summary>
        private readonly RelatedDocumentsContext relatedDocumentsDomainContext = new RelatedDocumentsContext();

        /// <summary>
        /// A strongly typed domain context for the documents query.
        /// </summary>
        private readonly DocumentsContext documentsDomainContext = new DocumentsContext();

        /// <summary>
        /// A strongly typed sql server direct data access class.
        /// </summary>
        private readonly SqlServerManagement sqlServerManagement = new SqlServerManagement();

        #endregion Fields and Constructors

        #region IDomainService Methods

        /// <summary>
        /// Gets all of the documents in a selected table.
        /// </summary>
        /// <param name="callback">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.GetDocuments"/>
        public void GetDocuments(
            Action<ObservableCollection<Document>, Exception> callback,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable)
        {
            // The main Documents set is shared with GetSearchResults and GetDocumentsByTag.
            // Clearing the client cache makes reloaded documents take this load's values instead
            // of keeping cached copies.
            documentsDomainContext.Documents.Clear();

            // The view model callback is captured by the lambda, so no user state is passed.
            // Errors are routed through DocumentObservableCollectionCallback.
            documentsDomainContext.Load(
                documentsDomainContext.GetDocumentsQuery(
                    selectedSqlInstance,
                    selectedDatabase,
                    selectedFileTable),
            lo =>
                DocumentObservableCollectionCallback(lo, callback),
            null);
        }

        /// <summary>
        /// Gets all the related documents in a specified table.
        /// </summary>
        /// <param name="callback">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.GetRelatedDocuments"/>
        public void GetRelatedDocuments(
            Action<ObservableCollection<Document>, Exception> callback,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable,
            string documentsSelectedItem)
        {
            // Related documents use their own context, so clearing and loading them leaves the
            // main document list untouched.
            relatedDocumentsDomainContext.Documents.Clear();

            relatedDocumentsDomainContext.Load(
                relatedDocumentsDomainContext.GetRelatedDocumentsQuery(
                    selectedSqlInstance,
                    selectedDatabase,
                    selectedFileTable,
                    documentsSelectedItem),
            lo =>
                DocumentObservableCollectionCallback(lo, callback),
            null);
        }


        /// <summary>
        /// Gets all the search results from the selected table.
        /// </summary>
        /// <param name="viewModelCallback">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.GetSearchResults"/>
        public void GetSearchResults(
            Action<ObservableCollection<Document>, Exception> viewModelCallback,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable,
            string query)
        {
            // This clears the same cache as GetDocuments. Only the most recent of these loads
            // decides what the context holds.
            documentsDomainContext.Documents.Clear();

            documentsDomainContext.Load(
                documentsDomainContext.GetSearchResultsQuery(
                    selectedSqlInstance,
                    selectedDatabase,
                    selectedFileTable,
                    query),
            lo =>
                DocumentObservableCollectionCallback(lo, viewModelCallback),
            null);
        }

        /// <summary>
        /// Gets all the database names from the selected instance.
        /// </summary>
        /// <param name="viewModelCallbackMethod">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.GetDatabaseNameList"/>
        public void GetDatabaseNameList(Action<IEnumerable<string>, Exception> viewModelCallbackMethod, string sqlInstance, bool hasFileTable)
        {
            // The view model callback is passed as user state. StringIEnumerableCallback casts it
            // back, so its type must match exactly.
            sqlServerManagement.GetDatabaseNameList(sqlInstance, hasFileTable, StringIEnumerableCallback, viewModelCallbackMethod);
        }

        /// <summary>
        /// Gets all the FileTable names from the selected SQL instance and database.
        /// </summary>
        /// <param name="viewModelCallbackMethod">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.GetFileTableList"/>
        public void GetFileTableList(
            Action<IEnumerable<string>, Exception> viewModelCallbackMethod,
            string selectedSqlInstance,
            string selectedDatabase)
        {
            sqlServerManagement.GetFileTableList(selectedSqlInstance, selectedDatabase, StringIEnumerableCallback, viewModelCallbackMethod);
        }

        /// <summary>
        /// Gets all the property names from the selected table.
        /// </summary>
        /// <param name="viewModelCallbackMethod">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.GetSearchProperties"/>
        public void GetSearchProperties(
            Action<IEnumerable<string>, Exception> viewModelCallbackMethod,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable)
        {
            sqlServerManagement.GetSearchProperties(selectedSqlInstance, selectedDatabase, selectedFileTable, StringIEnumerableCallback, viewModelCallbackMethod);
        }

        /// <summary>
        /// Gets the tags with weights and counts.
        /// </summary>
        /// <param name="viewModelCallbackMethod">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.GetTags"/>
        public void GetTags(
            Action<Dictionary<string, double>, Exception> viewModelCallbackMethod,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable,
            int sliderTopMaxValue)
        {
            // The tag call passes the view model callback as user state.
            // StringDoubleDictionaryCallback casts it back to the dictionary callback type.
            documentsDomainContext.GetTags(
                selectedSqlInstance,
                selectedDatabase,
                selectedFileTable,
                sliderTopMaxValue,
                StringDoubleDictionaryCallback,
                viewModelCallbackMethod);
        }

        /// <summary>
        /// Gets the tags for a list of documents.
        /// </summary>
        /// <param name="viewModelCallbackMethod">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <param name="selectedSqlInstance">
        /// The selected SQL instance.
        /// </param>
        /// <param name="selectedDatabase">
        /// The selected SQL database.
        /// </param>
        /// <param name="selectedFileTable">
        /// The selected FileTable or document library.
        /// </param>
        /// <param name="selectedDocuments">
        /// The selected documents.
        /// </param>
        /// <param name="sliderTopMaxValue">
        /// The top number of tags to retrieve.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.GetTagsForDocuments"/>
        public void GetTagsForDocuments(Action<Dictionary<string, double>, Exception> viewModelCallbackMethod,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable,
            List<string> selectedDocuments,
            int sliderTopMaxValue)
        {
            // This follows the same pattern as GetTags. The callback type passed here must match
            // what StringDoubleDictionaryCallback casts to.
            documentsDomainContext.GetTagsForDocuments(
                selectedSqlInstance,
                selectedDatabase,
                selectedFileTable,
                selectedDocuments,
                sliderTopMaxValue,
                StringDoubleDictionaryCallback,
                viewModelCallbackMethod);
        }

        /// <summary>
        /// Download a document.
        /// </summary>
        /// <param name="viewModelCallbackMethod">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.DownloadDocument"/>
        public void DownloadDocument(
            Action<byte[], Exception> viewModelCallbackMethod,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable,
            string documentGuid)
        {
            // The user state must be an Action<byte[], Exception>, or the cast in
            // ByteArrayCallback throws.
            documentsDomainContext.DownloadDocument(
                selectedSqlInstance,
                selectedDatabase,
                selectedFileTable,
                documentGuid,
                    ByteArrayCallback,
                viewModelCallbackMethod);
        }

        /// <summary>
        /// Delete the specified document.
        /// </summary>
        /// <param name="viewModelCallbackMethod">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.DeleteDocument"/>
        public void DeleteDocument(
            Action<bool, Exception> viewModelCallbackMethod,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable,
            string documentGuid)
        {
            // Delete and upload share BooleanCallback, so both must pass an Action<bool,
            // Exception> as user state.
            documentsDomainContext.DeleteDocument(
                selectedSqlInstance,
                selectedDatabase,
                selectedFileTable,
                documentGuid,
                BooleanCallback,
                viewModelCallbackMethod);
        }

        /// <summary>
        /// Upload a document.
        /// </summary>
        /// <param name="viewModelCallbackMethod">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.UploadDocument"/>
        public void UploadDocument(
            Action<bool, Exception> viewModelCallbackMethod,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable,
            byte[] document,
            string fileName)
        {
            documentsDomainContext.UploadDocument(
                selectedSqlInstance,
                selectedDatabase,
                selectedFileTable,
                document,
                fileName,
                BooleanCallback,
                viewModelCallbackMethod);
        }

        /// <summary>
        /// Gets all the documents tagged with a tag.
        /// </summary>
        /// <param name="viewModelCallbackMethod">
        /// The callback for the async method that was called from a view model.
        /// </param>
        /// <seealso cref="MySemanticSearch.Service.IDomainService.GetDocumentsByTag"/>
        public void GetDocumentsByTag(
            Action<ObservableCollection<Document>, Exception> viewModelCallbackMethod,
            string selectedSqlInstance,
            string selectedDatabase,
            string selectedFileTable,
            string tag)
        {
            // This clears the same cache as GetDocuments before loading the tag-filtered list.
            documentsDomainContext.Documents.Clear();

            documentsDomainContext.Load(
                documentsDomainContext.GetDocumentsByTagQuery(
                    selectedSqlInstance,
                    selectedDatabase,
                    selectedFileTable,
                    tag),
            lo =>
                DocumentObservableCollectionCallback(lo, viewModelCallbackMethod),
            null);
        }

        #endregion IDomainService Methods

        #region Callbacks

        /// <summary>
        /// Callback to invoke the view model's boolean callback method.
        /// </summary>
        /// <param name="args">The invoke operation.</param>
        private static void BooleanCallback(InvokeOperation<bool> args)
        {
            // The cast throws InvalidCastException if a caller passed any other user state.
            Action<bool, Exception> viewModelCallback =
                (Action<bool, Exception>)args.UserState;

            if (args.HasError)
            {
                // An error not marked as handled is raised as an exception by the domain context.
                // Marking it here lets the view model receive the error as an argument instead.
                args.MarkErrorAsHandled();
            }

            // The view model is always called, even on failure, and must check the error before
            // using the value.
            viewModelCallback(args.Value, args.Error);
        }

        /// <summary>
        /// Callback to invoke the view model's byte array callback method.
        /// </summary>
        /// <param name="args">The invoke operation.</param>
        private static void ByteArrayCallback(InvokeOperation<byte[]> args)
        {
            Action<byte[], Exception> viewModelCallback =
                (Action<byte[], Exception>)args.UserState;

            if (args.HasError)
            {
                // As with the boolean callback, the failure is reported to the view model instead
                // of being thrown.
                args.MarkErrorAsHandled();
            }

            viewModelCallback(args.Value, args.Error);
        }

        /// <summary>
        /// Callback to invoke the view model's string-to-double callback method.
        /// </summary>
        /// <param name="args">The invoke operation.</param>
        private static void StringDoubleDictionaryCallback(InvokeOperation<Dictionary<string, double>> args)
        {
            Action<Dictionary<string, double>, Exception> viewModelCallback =
                (Action<Dictionary<string, double>, Exception>)args.UserState;

            if (args.HasError)
            {
                // As with the other callbacks, the failure is reported to the view model instead
                // of being thrown.
                args.MarkErrorAsHandled();
            }

            viewModelCallback(args.Value, args.Error);
        }

        /// <summary>
        /// Callback to invoke the view model's Document ObservableCollection callback method.
        /// </summary>
        /// <param name="loadOperation">LoadOperation that performed the query and returned a list of documents;</param>
        /// <param name="callback">The VM method that will be invoked with the results;</param>
        private static void DocumentObservableCollectionCallback(LoadOperation<Document> loadOperation, Action<ObservableCollection<Document>, Exception> callback)
        {
            // Load operations get the same handling: the failure is marked handled and then passed
            // to the view model.
            if (loadOperation.HasError)
            {
                loadOperation.MarkErrorAsHandled();
            }

            // The entities are copied into a new collection, so a later Clear on the context does
            // not empty the list the view model already holds.
            callback.Invoke(new ObservableCollection<Document>(
                loadOperation.Entities), loadOperation.Error);
        }

        /// <summary>
        /// Callback to invoke the view model's callback method that returns IEnumerable<string>.
        /// </summary>
        /// <param name="args">The invoke operation.</param>
        private static void StringIEnumerableCallback(InvokeOperation<IEnumerable<string>> args)
        {
            Action<IEnumerable<string>, Exception> viewModelCallback =
                (Action<IEnumerable<string>, Exception>)args.UserState;

            // As with the other callbacks, the failure is reported to the view model instead of
            // being thrown.
            if (args.HasError)
            {
                args.MarkErrorAsHandled();
            }

            viewModelCallback(args.Value, args.Error);
        }

        #endregion Callbacks
    }
}
