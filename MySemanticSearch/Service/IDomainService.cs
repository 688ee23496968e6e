/*
 * Declares the data operations a view model can request: listing, searching, tagging, downloading,
 * uploading and deleting documents, and listing databases, file tables and search properties.
 * Every method returns void and hands its outcome to a callback, which receives the result and an
 * Exception as its second argument. Most calls address their target by SQL instance, database and
 * file table strings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using MySemanticSearch.Web.Model;

namespace MySemanticSearch.Service
{
    public interface IDomainService
    {
        /// <summary>
        /// Document lists arrive as an ObservableCollection, so a caller can bind the result
        /// directly.
        /// </summary>
        void GetDocuments(Action<ObservableCollection<Document>, Exception> callback,
            string selectedSqlInstance, string selectedDatabase, string selectedFileTable);

        void GetRelatedDocuments(Action<ObservableCollection<Document>, Exception> callback,
            string selectedSqlInstance, string selectedDatabase, string selectedFileTable, string documentsSelectedItem);

        void GetSearchResults(Action<ObservableCollection<Document>, Exception> viewModelCallback,
            string selectedSqlInstance, string selectedDatabase, string selectedFileTable, string query);

        /// <summary>
        /// Takes only the instance name plus hasFileTable, the same parameters as
        /// SqlServerManagement.GetDatabaseNameList.
        /// </summary>
        void GetDatabaseNameList(Action<IEnumerable<string>, Exception> viewModelCallbackMethod, string sqlInstance, bool hasFileTable);

        void GetFileTableList(Action<IEnumerable<string>, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase);

        void GetSearchProperties(Action<IEnumerable<string>, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable);

        /// <summary>
        /// Tag results come as a dictionary from tag string to a double value, with
        /// sliderTopMaxValue passed alongside the target.
        /// </summary>
        void GetTags(Action<Dictionary<string, double>, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, int sliderTopMaxValue);

        void GetTagsForDocuments(Action<Dictionary<string, double>, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, List<string> selectedDocuments, int sliderTopMaxValue);

        /// <summary>
        /// documentGuid is a string, the same type as Document.Guid, the entity's key.
        /// </summary>
        void DownloadDocument(Action<byte[], Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, string documentGuid);

        /// <summary>
        /// Delete and upload report only a bool result plus any Exception.
        /// </summary>
        void DeleteDocument(Action<bool, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, string documentGuid);

        void UploadDocument(Action<bool, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, byte[] document, string fileName);

        void GetDocumentsByTag(Action<ObservableCollection<Document>, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, string tag);
    }
}
