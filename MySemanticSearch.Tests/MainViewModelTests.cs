/*
 * Unit tests for MainPageViewModel, run inside the Silverlight test host, that drive it through
 * MockView and a MockDomainService whose constructor flag picks a populated or an empty data set.
 * Each test builds a fresh view model, sets selection properties such as database, file table and
 * search text, calls one operation, and checks the collections or selection state it leaves
 * behind. Several tests also add format strings to Application.Current.Resources, so the view
 * model's output depends on resources that the tests register themselves.
 */
using System.Collections.Generic;
using System.Linq;
using MySemanticSearch.Model;
using MySemanticSearch.ViewModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MySemanticSearch.TagCloud;
using System.Windows;

namespace MySemanticSearch.Tests
{
    /// <summary>
    /// The assertions about document counts expect the populated mock to hold two documents: tests
    /// that load them expect 2, and deleting one leaves 1.
    /// </summary>
    [TestClass]
    public class MainViewModelTests
    {

        #region handlingData

        [TestMethod]
        public void OnTagFilterSelectionChangedFixture()
        {
            // The first and third phrases are selected and the second is not, so the test checks
            // that the first selected entry in list order becomes the selected tag.
            var fakeParameter = new List<KeyPhrase>{
                new KeyPhrase{
                IsSelected= true,
                Name="First KeyPhrase",
                Score=1},
                new KeyPhrase{
                IsSelected= false,
                Name="Second KeyPhrase",
                Score=1},
                new KeyPhrase{
                IsSelected= true,
                Name="Third KeyPhrase",
                Score=1}
            };

            // Passing null for both the view and the service shows that tag selection handling
            // needs neither of them.
            var vm = new MainPageViewModel(null, null);
            vm.OnTagFilterSelectionChanged(fakeParameter);
            // The expected value is "First KeyPhrase" rather than "Third KeyPhrase", which fixes
            // the rule that the earliest selected phrase wins.
            Assert.AreEqual(vm.TagListSelectedItem.Name, "First KeyPhrase");
        }
        [TestMethod]
        public void OnTagFilterSelectionChangedWithoutSelectingFixture()
        {
            var fakeParameter = new List<KeyPhrase>{
                new KeyPhrase{
                IsSelected= false,
                Name="First KeyPhrase",
                Score=1},
                new KeyPhrase{
                IsSelected= false,
                Name="Second KeyPhrase",
                Score=1},
                new KeyPhrase{
                IsSelected= false,
                Name="Third KeyPhrase",
                Score=1}
            };

            var vm = new MainPageViewModel(null, null);
            vm.OnTagFilterSelectionChanged(fakeParameter);
            // With no phrase marked as selected, the selected tag is expected to stay null rather
            // than fall back to the first item.
            Assert.IsNull(vm.TagListSelectedItem);
        }

        #endregion

        #region GetDatabaseNameListTestFixture

        [TestMethod]
        public void GetDatabaseNameListFixture()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            // A populated mock is used so the loop below can check that every database name the
            // service offers shows up in the view model.
            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.GetDatabaseNameList();

            // Only the names are compared, so the test ignores the order and any other fields of
            // the Database objects.
            var databaseCollection = (from db in vm.Databases
                                      select db.Name).ToList();
            foreach (string dbName in mockService.DatabaseList)
            {
                Assert.IsTrue(databaseCollection.Contains(dbName));
            }
        }

        [TestMethod]
        public void GetDatabaseNameListEmptyFixture()
        {
            //Mock the service
            var mockService = new MockDomainService(false);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.GetDatabaseNameList();

            var databaseCollection = (from db in vm.Databases
                                      select db.Name).ToList();
            // Built with false, the mock supplies no databases, and the view model is expected to
            // end with an empty list rather than a null one.
            Assert.IsTrue(databaseCollection.Count() == 0);
        }


        #endregion

        #region OnSelectionChangedTest

        /// <summary>
        /// A test for OnSelectionChanged
        /// </summary>
        [TestMethod()]
        public void OnSelectionChangedOneSelectionFixture()
        {
            var mockService = new MockDomainService(true);
            var vm = new MainPageViewModel(new MockView(), mockService);

            var fakeFirstParam = new List<MySemanticSearch.Web.Model.Document>{
                new MySemanticSearch.Web.Model.Document{
                FileName="DocName",
                Guid="5B652AB9-B79F-4265-B17A-046C1783ED5E"
                }
            };

            // A database is set before the selection change, since handling the selection may load
            // data for the current database.
            vm.SelectedDatabase = new Database { Name = "Database" };
            vm.OnSelectionChanged(fakeFirstParam);

            // A single selected document becomes DocumentsSelectedItem, matched here by its file
            // name.
            Assert.AreEqual("DocName", vm.DocumentsSelectedItem.FileName);
        }

        #endregion

        #region UpdateDocumentsTest

        /// <summary>
        /// A test for UpdateDocuments
        /// </summary>
        [TestMethod()]
        public void UpdateDocumentsWithNoDatabaseSelected()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            // The populated mock is used on purpose, so an empty result can only come from having
            // no database or file table selected.
            vm.UpdateDocuments();

            Assert.AreEqual(0, vm.Documents.Count);
        }

        /// <summary>
        /// A test for UpdateDocuments
        /// </summary>
        [TestMethod()]
        public void UpdateDocumentsWithDatabaseSelected()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedDatabase = new Database();
            vm.SelectedFileTable = "FileTable1";
            vm.UpdateDocuments();

            // With a database and file table set, the view model is expected to list exactly the
            // documents the mock returns.
            Assert.AreEqual(mockService.Documents.Count(), vm.Documents.Count);
        }

        #endregion

        #region SearchDocumentsTest

        /// <summary>
        /// A test for SearchDocuments
        /// </summary>
        [TestMethod()]
        public void SearchDocumentsWithNoSqlSourceSelectedFixture()
        {
            //Mock the service
            var mockService = new MockDomainService(false);

            var vm = new MainPageViewModel(new MockView(), mockService);
            // Neither a SQL instance nor a database nor a file table is set, so the search is
            // expected to leave Documents empty.
            vm.SearchDocuments();

            Assert.AreEqual(0, vm.Documents.Count);
        }

        /// <summary>
        /// A test for SearchDocuments
        /// </summary>
        [TestMethod()]
        public void SearchDocumentsWithTagsPropertiesAndFullTextFixture()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);

            // Full text, a property search on Title, and a SQL instance, database and file table
            // are all set so that every part of the search condition is built.
            vm.SearchText = "Full Text Search";
            vm.TxtSearch = "Property Search";
            vm.SelectedSqlInstance = "SQL Instance";
            vm.SelectedDatabase = new Database { Name = "Database" };
            vm.SelectedFileTable = "FileTable";
            vm.SelectedSearchDocumentProperty = "Title";

            // Tags 1 and 2 are selected and Tag 3 is not, so two tag conditions join the full-text
            // and property conditions.
            vm.OnTagFilterSelectionChanged(new List<KeyPhrase>{
                new KeyPhrase{
                Name="Tag 1",
                IsSelected= true,
                Score=float.Parse("0.5")
                },
                new KeyPhrase{
                Name="Tag 2",
                IsSelected= true,
                Score=float.Parse("0.6")
                },
                new KeyPhrase{
                Name="Tag 3",
                IsSelected= false,
                Score=float.Parse("0.7")
                }
            });

            // Adds the format templates and the AND delimiter under the resource keys the search
            // reads; with these templates, for example, a Title search for "Property Search" would
            // format as DocProp(Title,Property Search).
            System.Windows.Application.Current.Resources.Add("FullTextCondition", "FullText({0})");
            System.Windows.Application.Current.Resources.Add("TagCondition", "Tag({0})");
            System.Windows.Application.Current.Resources.Add("DocumentPropertyCondition", "DocProp({0},{1})");
            System.Windows.Application.Current.Resources.Add("AndDelimiter", ";");

            vm.SearchDocuments();

            // The populated mock is expected to return exactly one document for this combined
            // query.
            Assert.AreEqual(1, vm.Documents.Count);
        }

        #endregion

        #region GetTagsTest

        /// <summary>
        /// A test for GetTags
        /// </summary>
        [TestMethod()]
        public void GetTagsWithNoSqlSourceSelected()
        {
            //Mock the service
            var mockService = new MockDomainService(false);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.GetTags();

            // With the empty mock and no source selected, no tags are expected.
            Assert.AreEqual(0, vm.DatabaseTags.Count);
        }

        /// <summary>
        /// A test for GetTags
        /// </summary>
        [TestMethod()]
        public void GetTagsWithNoDocumentsSelected()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedSqlInstance = "SQL Instance";
            vm.SelectedDatabase = new Database { Name = "Database" };
            vm.SelectedFileTable = "FileTable";

            // No documents are selected, so the tags are expected to cover the whole file table
            // and match the mock's full tag list.
            vm.GetTags();

            Assert.AreEqual(mockService.DatabaseTags.Count, vm.DatabaseTags.Count);
        }

        /// <summary>
        /// A test for GetTags
        /// </summary>
        [TestMethod()]
        public void GetTagsWithOneDocumentSelected()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedSqlInstance = "SQL Instance";
            vm.SelectedDatabase = new Database { Name = "Database" };
            vm.SelectedFileTable = "FileTable";

            var fakeParam = new MySemanticSearch.Web.Model.Document
            {
                FileName = "Document 1",
                Guid = "785FDB78-548D-41B2-89C8-E16019C1D051"
            };

            // Selecting a document is expected to reload the tags as well, since GetTags is not
            // called directly in this test.
            vm.OnSelectionChanged(new System.Collections.ObjectModel.ObservableCollection<MySemanticSearch.Web.Model.Document> {                
                fakeParam
            });

            Assert.AreEqual(mockService.DatabaseTags.Count, vm.DatabaseTags.Count);
            Assert.AreEqual(fakeParam.Guid, vm.DocumentsSelectedItem.Guid);
            // With one document selected, the tag status text is expected to be that document's
            // file name.
            Assert.AreEqual(fakeParam.FileName, vm.TagTargetStatus);
        }

        /// <summary>
        /// A test for GetTags
        /// </summary>
        [TestMethod()]
        public void GetTagsWithManyDocumentSelected()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedSqlInstance = "SQL Instance";
            vm.SelectedDatabase = new Database { Name = "Database" };
            vm.SelectedFileTable = "FileTable";
            // The template's {0} receives the number of selected documents, so three documents
            // give "3 selected documents.".
            System.Windows.Application.Current.Resources.Add("MultipleDocumentsTagTargetStatus", "{0} selected documents.");

            vm.OnSelectionChanged(new System.Collections.ObjectModel.ObservableCollection<MySemanticSearch.Web.Model.Document> {                
                new MySemanticSearch.Web.Model.Document
                {
                    FileName = "Document 1",
                    Guid = "785FDB78-548D-41B2-89C8-E16019C1D051"
                },
                new MySemanticSearch.Web.Model.Document
                {
                    FileName = "Document 2",
                    Guid = "785FDB78-548D-41B3-89C8-E16019C1D051"
                },
                new MySemanticSearch.Web.Model.Document
                {
                    FileName = "Document 3",
                    Guid = "785FDB78-548D-41B4-89C8-E16019C1D051"
                }
            });

            Assert.AreEqual(mockService.DatabaseTags.Count, vm.DatabaseTags.Count);
            // With more than one document selected there is no single current document, so
            // DocumentsSelectedItem is expected to be null.
            Assert.AreEqual(null, vm.DocumentsSelectedItem);
            Assert.AreEqual("3 selected documents.", vm.TagTargetStatus);
        }

        #endregion

        #region UpdateDocumentListTest

        /// <summary>
        /// A test for UpdateDocumentList
        /// </summary>
        [TestMethod()]
        public void UpdateDocumentListWithNoDatabase()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            // Clearing both the database and the file table is expected to leave Documents empty
            // after the update.
            vm.SelectedDatabase = null;
            vm.SelectedFileTable = null;
            vm.UpdateDocumentList();

            Assert.AreEqual(0, vm.Documents.Count);
        }

        /// <summary>
        /// A test for UpdateDocumentList
        /// </summary>
        [TestMethod()]
        public void UpdateDocumentListWithDatabaseBase()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedDatabase = new Database();
            vm.SelectedFileTable = "FileTable";
            // No method is called after these assignments, so the assertion expects the property
            // setters themselves to refresh Documents with the mock's two documents.
            vm.SearchText = "Sql Server 2008";

            Assert.AreEqual(2, vm.Documents.Count);
        }

        /// <summary>
        /// A test for UpdateDocumentList
        /// </summary>
        [TestMethod()]
        public void UpdateDocumentListWithNoSearchQuery()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedDatabase = new Database();
            vm.SelectedFileTable = "FileTable";

            // Without search text, setting the database and file table alone is expected to load
            // all of the mock's documents.
            Assert.AreEqual(2, vm.Documents.Count);
        }
        #endregion

        #region DownloadDocumentTest

        [TestMethod()]
        public void DownloadDocumentWithNoDatabaseSelectedOrFiletable()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedDatabase = null;
            vm.SelectedFileTable = null;

            // With no database or file table selected, the download is expected to do nothing, and
            // the document list stays empty.
            vm.DownloadDocument();

            Assert.AreEqual(0, vm.Documents.Count);
        }

        [TestMethod()]
        public void DownloadDocumentWithNoDocumentSelected()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedDatabase = new Database();
            vm.SelectedFileTable = "FileTable1";
            vm.DocumentsSelectedItem = null;

            vm.DownloadDocument();

            // With no document selected, the download is expected to leave the two loaded
            // documents unchanged.
            Assert.AreEqual(2, vm.Documents.Count);
        }

        #endregion

        #region DeleteDocumentTest

        [TestMethod()]
        public void DeleteDocumentWithNoDocumentSelected()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedDatabase = new Database();
            vm.SelectedFileTable = "FileTable1";
            vm.DocumentsSelectedItem = null;

            vm.DeleteDocument();

            // Deleting with no selected document is expected to leave both of the mock's documents
            // in place.
            Assert.AreEqual(2, vm.Documents.Count);
        }

        [TestMethod()]
        public void DeleteDocumentWithDocumentSelected()
        {
            //Mock the service
            var mockService = new MockDomainService(true);

            var vm = new MainPageViewModel(new MockView(), mockService);
            vm.SelectedDatabase = new Database();
            vm.SelectedFileTable = "FileTable1";
            // The first mock document is selected so the delete has a concrete target.
            vm.DocumentsSelectedItem = mockService.Documents.First();

            vm.DeleteDocument();

            // One document is expected to remain after deleting one of the two.
            Assert.AreEqual(1, vm.Documents.Count);
        }

        #endregion
    }
}
