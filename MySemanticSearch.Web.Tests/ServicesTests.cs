/*
 * Calls DocumentsService, SqlServerManagement and RelatedDocumentsService with arguments they
 * refuse, and makes one failing call through DomainService.Invoke. Unreachable names port 1 on the
 * local host, in SQL Server's host,port form. A call that tried to connect would fail instead of
 * returning an empty result, so each empty result here comes from the argument checks alone.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.ServiceModel.DomainServices.Server;
using MySemanticSearch.Web.DataAccess;
using Xunit;

namespace MySemanticSearch.Web.Tests
{
    /// <summary>
    /// The services up to the SQL Server boundary: each returns its empty result for missing or
    /// refused arguments without connecting (no SQL Server listens on <see cref="Unreachable"/>),
    /// and a failed operation reaches the caller through the service's OnError.
    /// </summary>
    public class ServicesTests
    {
        private const string Unreachable = "localhost,1";

        [Fact]
        public void DocumentsServiceReturnsEmptyResultsForMissingArguments()
        {
            var service = new DocumentsService();

            // A top count of 0 and an empty database name each count as missing, as do a null or
            // an empty id list below.
            Assert.Empty(service.GetTags(Unreachable, "Docs", "Files", 0));
            Assert.Empty(service.GetTags(Unreachable, string.Empty, "Files", 10));
            Assert.Empty(service.GetTagsForDocuments(Unreachable, "Docs", "Files", new List<string> { "a" }, 0));
            Assert.Empty(service.GetTagsForDocuments(Unreachable, "Docs", "Files", null, 10));
            Assert.Empty(service.GetTagsForDocuments(Unreachable, "Docs", "Files", new List<string>(), 10));
            Assert.Empty(service.GetDocuments(Unreachable, "Docs", null));
            Assert.Empty(service.GetDocumentsByTag(Unreachable, "Docs", "Files", string.Empty));
            Assert.Empty(service.DownloadDocument(Unreachable, "Docs", "Files", null));
            // Upload and delete report a refused argument as false instead of an empty collection.
            Assert.False(service.UploadDocument(Unreachable, "Docs", "Files", null, "a.docx"));
            Assert.False(service.DeleteDocument(Unreachable, "Docs", "Files", string.Empty));
        }

        [Fact]
        public void SqlServerManagementReturnsEmptyResultsForMissingArguments()
        {
            var service = new SqlServerManagement();

            Assert.Empty(service.GetDatabaseNameList(string.Empty, true));
            Assert.Empty(service.GetFileTableList(Unreachable, null));
            Assert.False(service.CreateFileTable(Unreachable, "Docs", string.Empty, true));
            Assert.Empty(service.GetSearchProperties(Unreachable, "Docs", null));
        }

        [Fact]
        public void RelatedDocumentsServiceRefusesMissingArgumentsBadIdsAndUnsafeTableNames()
        {
            var service = new RelatedDocumentsService();
            const string Id = "5B652AB9-B79F-4265-B17A-046C1783ED5E";

            Assert.Empty(service.GetRelatedDocuments(Unreachable, "Docs", "Files", null));
            // An id that is not a GUID is refused with an empty result. Id below is a well-formed
            // GUID, so in the loop the table name is the only refused argument.
            Assert.Empty(service.GetRelatedDocuments(Unreachable, "Docs", "Files", "1' OR '1'='1"));
            foreach (var fileTable in new[] { "Files'", "Files[", "Files]", "Files;", "Files--" })
            {
                Assert.Empty(service.GetRelatedDocuments(Unreachable, "Docs", fileTable, Id));
            }
        }

        [Fact]
        public void AnOperationThatFailsReachesTheCallerThroughOnError()
        {
            var service = new SqlServerManagement();
            // Reads the template from the service assembly's ExceptionMessages resources, so the
            // expectation follows the resource text instead of a copy of it.
            var messages = new ResourceManager("MySemanticSearch.Web.App_Data.ExceptionMessages", typeof(SqlServerManagement).Assembly);

            // Goes through Invoke rather than a direct call, so that the exception raised inside
            // the operation passes through the service's OnError and reaches the caller as a
            // DomainException.
            var error = Assert.Throws<DomainException>(() => service.Invoke("CheckServerConnection", Unreachable));

            Assert.Contains(string.Format(CultureInfo.CurrentCulture, messages.GetString("ConnectServerInstanceError"), Unreachable), error.Message);
            Assert.Contains(Unreachable, error.Message);
        }
    }
}
