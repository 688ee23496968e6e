/*
 * Implements IDomainService over in-memory collections so code that depends on the service can run
 * without a database. The constructor either seeds fixed sample documents, names, search
 * properties and tag weights, or assigns empty collections. Every method then answers by invoking
 * its callback synchronously, before returning, and always with a null exception. The SQL
 * instance, database and file table arguments are never consulted. Upload and delete change the
 * shared Documents collection, so later calls to the document, search, download and delete methods
 * see those changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using MySemanticSearch.Service;
using MySemanticSearch.Web.Model;
using System.IO;
using System.Windows;
using MySemanticSearch.View;
using MySemanticSearch.TagCloud;
using System.Text.RegularExpressions;

namespace MySemanticSearch.Tests
{
    public class MockDomainService : IDomainService
    {
        public List<string> SqlInstances { get; set; }

        public List<string> DatabaseList { get; set; }

        public List<string> FileTableList { get; set; }

        public ObservableCollection<Document> Documents { get; set; }

        public Dictionary<string, double> DatabaseTags { get; set; }

        public List<string> SearchProperties { get; set; }

        public MockDomainService(bool fillProperties)
        {
            if (fillProperties)
            {
                ObservableCollection<Document> documents = new ObservableCollection<Document>();
                documents.Add(new Document { FileName = "Document 1", Guid = "785FDB78-548D-41B2-89C8-E16019C1D051" });
                documents.Add(new Document { FileName = "Document 2", Guid = "766GDB78-535D-41B2-89C8-E16019C1D052" });
                this.Documents = documents;

                List<string> sqlInstances = new List<string>();
                sqlInstances.Add("SQL Instance 1");
                sqlInstances.Add("SQL Instance 2");
                sqlInstances.Add("SQL Instance 3");
                sqlInstances.Add("SQL Instance 4");
                sqlInstances.Add("SQL Instance 5");
                this.SqlInstances = sqlInstances;

                List<string> databaseList = new List<string>();
                databaseList.Add("Database 1");
                databaseList.Add("Database 2");
                databaseList.Add("Database 3");
                databaseList.Add("Database 4");
                databaseList.Add("Database 5");
                this.DatabaseList = databaseList;

                List<string> fileTableList = new List<string>();
                fileTableList.Add("FileTable 1");
                fileTableList.Add("FileTable 2");
                fileTableList.Add("FileTable 3");
                fileTableList.Add("FileTable 4");
                fileTableList.Add("FileTable 5");
                this.FileTableList = fileTableList;

                List<string> searchProperties = new List<string>();
                searchProperties.Add("Title");
                searchProperties.Add("Author");
                searchProperties.Add("Description");
                this.SearchProperties = searchProperties;

                // Weights fall from 0.9 to 0.5 in steps of 0.1; GetTags and GetTagsForDocuments
                // hand back this same dictionary unchanged.
                Dictionary<string, double> databaseTags = new Dictionary<string, double>();
                databaseTags.Add("Tag 1", Double.Parse("0.9"));
                databaseTags.Add("Tag 2", Double.Parse("0.8"));
                databaseTags.Add("Tag 3", Double.Parse("0.7"));
                databaseTags.Add("Tag 4", Double.Parse("0.6"));
                databaseTags.Add("Tag 5", Double.Parse("0.5"));
                this.DatabaseTags = databaseTags;
            }
            else
            {
                // Documents, DatabaseList, FileTableList, SearchProperties and DatabaseTags start
                // empty, so the lookups below return empty results instead of sample data.
                this.Documents = new ObservableCollection<Document>();
                this.DatabaseList = new List<string>();
                this.FileTableList = new List<string>();
                this.SearchProperties = new List<string>();
                this.DatabaseTags = new Dictionary<string, double>();
            }
        }

        // ---------------------------------------------------------------
        // Document related methods
        // ---------------------------------------------------------------

        public void GetDocuments(Action<ObservableCollection<Document>, Exception> callback,
            string selectedSqlInstance, string selectedDatabase, string selectedFileTable)
        {
            callback(Documents, null);
        }

        public void GetRelatedDocuments(Action<ObservableCollection<Document>, Exception> callback,
            string selectedSqlInstance, string selectedDatabase, string selectedFileTable, string documentsSelectedItem)
        {
            // Builds a new collection of every document whose Guid differs from the selected one:
            // with seeded data, passing the first document's Guid returns only Document 2, and an
            // unknown value returns both.
            callback(new ObservableCollection<Document>(Documents.Where(document => document.Guid != documentsSelectedItem)), null);
        }

        public void GetDocumentsByTag(Action<ObservableCollection<Document>, Exception> viewModelCallbackMethod,
            string selectedSqlInstance, string selectedDatabase, string selectedFileTable, string tag)
        {
            // Any tag present as a key in DatabaseTags returns the whole Documents collection
            // itself, not a filtered copy; other tags get a new empty collection. A null tag makes
            // ContainsKey throw ArgumentNullException.
            viewModelCallbackMethod(DatabaseTags.ContainsKey(tag) ? Documents : new ObservableCollection<Document>(), null);
        }

        // ---------------------------------------------------------------
        // Search related methods
        // ---------------------------------------------------------------

        public void GetSearchResults(
            Action<ObservableCollection<Document>, Exception> viewModelCallback,
            string selectedSqlInstance, string selectedDatabase, 
            string selectedFileTable, string query)
        {
            // A null or empty query returns every document, as the same collection instance.
            if (string.IsNullOrEmpty(query))
            {
                viewModelCallback(Documents, null);
            }
            else
            {
                // Each ';'-separated segment must match one of the three forms checked below, and
                // one bad segment makes the whole query invalid. Segments are not trimmed, so
                // "FullText(a); Tag(b)" fails on the leading space, and a trailing ';' leaves an
                // empty segment that falls to the final else branch.
                string[] queries = query.Split(';');
                bool queriesAllValid = true;
                foreach (string q in queries)
                {
                    if (q.StartsWith("FullText"))
                    {
                        // Accepts FullText followed by parentheses holding one or more characters
                        // other than ';' and ')', e.g. FullText(annual report).
                        Regex queryCheck = new Regex(@"^FullText\([^;\)]+\)$", RegexOptions.Multiline);
                        if (!queryCheck.Match(q).Success)
                        {
                            queriesAllValid = false;
                        }
                    }
                    else if (q.StartsWith("Tag"))
                    {
                        // Requires a comma-separated list of non-empty items, none containing ';',
                        // ',' or ')': Tag(a,b) passes, while Tag(a,,b) and Tag() fail.
                        Regex queryCheck = new Regex(@"^Tag\([^;\,)]+(?:,[^;\,)]+)*\)$", RegexOptions.Multiline);
                        if (!queryCheck.Match(q).Success)
                        {
                            queriesAllValid = false;
                        }
                    }
                    else if (q.StartsWith("DocProp"))
                    {
                        // Same shape as the FullText check, so DocProp(Title) passes while
                        // DocProp() fails.
                        Regex queryCheck = new Regex(@"^DocProp\([^;\)]+\)$", RegexOptions.Multiline);
                        if (!queryCheck.Match(q).Success)
                        {
                            queriesAllValid = false;
                        }
                    }
                    else
                    {
                        queriesAllValid = false;
                    }

                }
                // A valid query yields a single placeholder document named Valid Query; an invalid
                // one yields an empty collection, still with no exception.
                if(queriesAllValid)
                {
                    viewModelCallback(new ObservableCollection<Document>(){new Document(){FileName="Valid Query"}}, null);
                }
                else
                {
                    viewModelCallback(new ObservableCollection<Document>(), null);
                }
            }
        }

        // ---------------------------------------------------------------
        // File system navigation related methods
        // ---------------------------------------------------------------

        public void GetDatabaseNameList(Action<IEnumerable<string>, Exception> viewModelCallbackMethod, string sqlInstance, bool hasFileTable)
        {
            // Returns the stored list itself whatever instance or hasFileTable value is passed.
            viewModelCallbackMethod(DatabaseList, null);
        }

        public void GetFileTableList(Action<IEnumerable<string>, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase)
        {
            viewModelCallbackMethod(FileTableList, null);
        }

        public void GetSearchProperties(Action<IEnumerable<string>, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable)
        {
            viewModelCallbackMethod(SearchProperties, null);
        }

        // ---------------------------------------------------------------
        // Tag related methods
        // ---------------------------------------------------------------

        public void GetTags(Action<Dictionary<string, double>, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, int sliderTopMaxValue)
        {
            // sliderTopMaxValue does not limit the result: all stored tags come back, five when
            // seeded.
            viewModelCallbackMethod(DatabaseTags, null);
        }

        public void GetTagsForDocuments(Action<Dictionary<string, double>, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, List<string> selectedDocuments, int sliderTopMaxValue)
        {
            // selectedDocuments is ignored, so every selection gets the same tags as GetTags.
            viewModelCallbackMethod(DatabaseTags, null);
        }

        // ---------------------------------------------------------------
        // Write related methods
        // ---------------------------------------------------------------

        public void DownloadDocument(Action<byte[], Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, string documentGuid)
        {
            // Only the Guid is compared; the first match yields a new 100-byte array of zeros, and
            // no match yields null data with no exception.
            foreach (Document document in Documents)
            {
                if (document.Guid == documentGuid)
                {
                    viewModelCallbackMethod(new byte[100], null);
                    return;
                }
            }
            viewModelCallbackMethod(null, null);
        }

        public void DeleteDocument(Action<bool, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, string documentGuid)
        {
            Document documentToDelete = null;
            // The callback gets true once per matching document, and documentToDelete ends up as
            // the last match, so duplicate Guids give several true callbacks but one removal.
            foreach (Document document in Documents.Where(document => document.Guid == documentGuid))
            {
                documentToDelete = document;
                viewModelCallbackMethod(true, null);                
            }
            // Removal waits until the loop ends because changing the collection during the Where
            // enumeration would invalidate the enumerator. With no match, Remove gets null, leaves
            // the collection unchanged, and the check below reports false.
            Documents.Remove(documentToDelete);
            if (documentToDelete == null)
            {
                viewModelCallbackMethod(false, null);
            }
        }

        public void UploadDocument(Action<bool, Exception> viewModelCallbackMethod, string selectedSqlInstance, string selectedDatabase, string selectedFileTable, byte[] document, string fileName)
        {
            // The byte content is discarded; only the name and a fresh Guid are kept, and because
            // Documents is an ObservableCollection its CollectionChanged subscribers are notified
            // before the callback reports success.
            Documents.Add(new Document { FileName = fileName, Guid = Guid.NewGuid().ToString() });
            viewModelCallbackMethod(true, null);
        }
    }
}
