/*
 * Formats each SqlQueries resource the way the services do and parses the result with the
 * ScriptDom parser for SQL Server 2012. The test fails on the first query that has parse errors.
 * The search condition comes from a real QueryParser, so the quote doubling and the bracketed
 * table name are checked as SQL too.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using MySemanticSearch.Web.DataAccess;
using MySemanticSearch.Web.QueryBuilder;
using Xunit;

namespace MySemanticSearch.Web.Tests
{
    /// <summary>
    /// The T-SQL of the SqlQueries resources, as the services format it, is valid SQL Server 2012 T-SQL.
    /// </summary>
    public class SqlQueriesTests
    {
        [Fact]
        public void EveryQueryTheServicesRunParsesAsSqlServer2012TSql()
        {
            var queries = new ResourceManager("MySemanticSearch.Web.App_Data.SqlQueries", typeof(DocumentsService).Assembly);
            // o'brien puts a doubled quote into the parsed text.
            var condition = new QueryParser(new ConditionBuilder(), "Files").ParseQuery("FullText(annual report);Tag(budget,o'brien);DocProp(Title,plan)");
            var documentId = "5B652AB9-B79F-4265-B17A-046C1783ED5E";
            // string.Format throws FormatException when a template uses a placeholder beyond the
            // arguments given, so such a mismatch also fails the test. GetTagsFromDocuments takes
            // a comma-separated list of quoted GUIDs, and GetFiletableSearchProperties is parsed
            // as stored, unformatted.
            var texts = new Dictionary<string, string>
            {
                { "GetDocuments", Format(queries, "GetDocuments", "Files") },
                { "GetSearchResults", Format(queries, "GetSearchResults", "Files") + " " + condition },
                { "GetDocumentsByTag", Format(queries, "GetDocumentsByTag", "Files") },
                { "GetRelatedDocuments", Format(queries, "GetRelatedDocuments", "Files", documentId) },
                { "GetTags", Format(queries, "GetTags", "Files") },
                { "GetTagsFromDocuments", Format(queries, "GetTagsFromDocuments", "Files", "'" + documentId + "', '785FDB78-548D-41B2-89C8-E16019C1D051'") },
                { "UploadDocument", Format(queries, "UploadDocument", "Files") },
                { "GetDocument", Format(queries, "GetDocument", "Files") },
                { "DeleteDocument", Format(queries, "DeleteDocument", "Files") },
                { "ListFileTables", Format(queries, "ListFileTables") },
                { "CountFileTables", Format(queries, "CountFileTables") },
                { "GetFiletableSearchProperties", queries.GetString("GetFiletableSearchProperties") },
                { "SetupSqlServer", Format(queries, "SetupSqlServer") },
            };

            // true turns QUOTED_IDENTIFIER on, so double-quoted text parses as an identifier.
            var parser = new TSql110Parser(true);
            foreach (var text in texts)
            {
                IList<ParseError> errors;
                parser.Parse(new StringReader(text.Value), out errors);
                // The message carries the key, all parse errors and the full text, so the failing
                // query can be found.
                Assert.True(errors.Count == 0, text.Key + ": " + string.Join("; ", errors.Select(e => e.Message)) + "\n" + text.Value);
            }
        }

        private static string Format(ResourceManager queries, string key, params object[] args)
        {
            // InvariantCulture keeps the formatted text independent of the machine's culture.
            return string.Format(CultureInfo.InvariantCulture, queries.GetString(key), args);
        }
    }
}
