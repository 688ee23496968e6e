/*
 * Looks up the documents related to one document in a SQL Server file table and returns them as
 * Document objects. The arguments are checked first, then a connection is taken from
 * SqlServerManagement, the SqlQueries.GetRelatedDocuments template is filled in with the table
 * name and document id, and each row read becomes one Document. Any failure while running the
 * query is turned into a SqlExecutionException naming the database and file table. OnError passes
 * the message of an unhandled error on to the client as a DomainException.
 */
using MySemanticSearch.Web.App_Data;
using MySemanticSearch.Web.Model;
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Globalization;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using System.Web.Management;

namespace MySemanticSearch.Web.DataAccess
{
    /// <summary>
    /// Domain service for related documents feature.
    /// </summary>
    [EnableClientAccess()]
    public class RelatedDocumentsService : DomainService
    {
        //  Value to round scores.
        private const int RoundScore = 5;

        /// <summary>
        /// Get related documents for selected file.
        /// </summary>
        /// <param name="sqlInstance">SQL Server instance name.</param>
        /// <param name="database">SQL Server database.</param>
        /// <param name="fileTable">Selected filetable.</param>
        /// <param name="docId">Selected document id.</param>
        /// <returns>List of related documents.</returns>
        public IList<Document> GetRelatedDocuments(string sqlInstance, string database, string fileTable, string docId)
        {
            List<Document> result = new List<Document>();

            // An empty or null argument returns an empty list rather than throwing, so the caller
            // cannot tell missing input from having no related documents.
            if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(database) || 
                string.IsNullOrEmpty(fileTable) || string.IsNullOrEmpty(docId))
            {
                return result;
            }

            //  Only a document id and a plain table name may go into the query.
            Guid documentGuid;
            // The table name and id are placed into the SQL text by string.Format, not as
            // parameters. So docId must parse as a Guid, and a table name holding a quote, a
            // bracket, a semicolon or "--" is refused with an empty list.
            if (!Guid.TryParse(docId, out documentGuid) ||
                fileTable.IndexOfAny(new[] { '\'', '[', ']', ';' }) >= 0 || fileTable.Contains("--"))
            {
                return result;
            }

            using (SqlConnection conn = SqlServerManagement.ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
            {
                // Following the argument order, placeholder {0} receives the table name and {1}
                // the document id.
                string sql = string.Format(CultureInfo.InvariantCulture, SqlQueries.GetRelatedDocuments, fileTable, docId);
                using (SqlCommand cmdSql = new SqlCommand(sql))
                {
                    try
                    {
                        cmdSql.Connection = conn;

                        using (SqlDataReader dataReader = cmdSql.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                // The query must return columns in this fixed order: three date
                                // strings, the guid, two bit flags, the name and type, then a
                                // float score. The score is rounded to five decimals, so 0.1234567
                                // becomes 0.12346.
                                Document doc = new Document
                                {
                                    Created = dataReader.GetString(0),
                                    Modified = dataReader.GetString(1),
                                    Accessed = dataReader.GetString(2),
                                    Guid = dataReader.GetSqlGuid(3).ToString(),
                                    ReadOnly = dataReader.GetSqlBoolean(4).Value,
                                    Hidden = dataReader.GetSqlBoolean(5).Value,
                                    FileName = dataReader.GetString(6),
                                    FileType = dataReader.GetString(7),
                                    Score = Math.Round(dataReader.GetFloat(8), RoundScore)
                                };

                                //  Add to list.
                                result.Add(doc);
                            }
                        }
                    }
                    catch
                    {
                        // The new exception carries only this text and not the original exception,
                        // so the database error's own details are not passed on.
                        string err = string.Format(CultureInfo.CurrentCulture, ExceptionMessages.FormatDatabase, database) + Environment.NewLine +
                                     string.Format(CultureInfo.CurrentCulture, ExceptionMessages.FormatFileTable, fileTable) + Environment.NewLine;
                        throw new SqlExecutionException(ExceptionMessages.GetDocumentTagsError + Environment.NewLine + err);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Supports handling for unhandled exceptions.
        /// </summary>
        /// <param name="errorInfo">The error information.</param>
        protected override void OnError(DomainServiceErrorInfo errorInfo)
        {
            // A null error info or a null error ends here without rethrowing.
            if (errorInfo == null)
            {
                return;
            }

            Exception exception = errorInfo.Error;
            if (exception == null)
            {
                return;
            }
                
            // Only the message is kept, so that text is all the client receives.
            throw new DomainException(exception.Message);
        }
    }
}
