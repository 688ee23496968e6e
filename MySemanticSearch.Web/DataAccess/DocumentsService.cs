/*
 * Exposes SQL Server FileTable document operations to RIA Services clients: listing, searching,
 * tag lookups, upload, download and delete. Each public method first checks its inputs and returns
 * an empty result or false when one is null or empty. It then opens a connection through
 * SqlServerManagement, fills a SqlQueries template with the bracket-escaped table name, and binds
 * user values as parameters. The listing and search methods build a command with no connection and
 * hand it to one of two private readers, which map rows to Document objects by column position.
 * Database failures are rethrown as SqlExecutionException with the inputs listed in the message,
 * and OnError turns reported errors into DomainException.
 */
namespace MySemanticSearch.Web.DataAccess
 {
    using System;
    using System.Collections.Generic;
    using Microsoft.Data.SqlClient;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.ServiceModel.DomainServices.Hosting;
    using System.ServiceModel.DomainServices.Server;
    using System.Web.Management;
    using Microsoft.SqlServer.Management.Smo;

    using MySemanticSearch.Web.App_Data;
    using MySemanticSearch.Web.Model;
    using MySemanticSearch.Web.QueryBuilder;

    using System.Transactions;

    /// <summary>
    /// EnableClientAccess makes the public methods of this DomainService callable from the
    /// generated RIA Services client proxy, so each public signature is part of the client
    /// contract.
    /// </summary>
    [EnableClientAccess]
    public class DocumentsService : DomainService
    {
        /// <summary>
        /// Number of decimal digits kept by Math.Round on every tag and document score, so
        /// 0.1234567 becomes 0.12346; Math.Round's default midpoint rule rounds halves to even.
        /// </summary>
        private const int RoundScore = 5;

        /// <summary>
        /// File types accepted as they are. The readers compare FileType against this list with a
        /// case-sensitive, dotless match, so "docx" is kept but "DOCX" or ".pdf" is replaced by
        /// "empty".
        /// </summary>
        private static readonly IList<string> DocumentExtensions = new List<string> { "docx", "doc", "pdf" };

        /// <summary>
        /// Get a list of tags from the SQL Server. The Tags list is the list of all tags on a database.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database name.</param>
        /// <param name="fileTable">File table with documents.</param>
        /// <param name="tagCount">Number of tags.</param>
        /// <returns>List of common tags and their normed frequency.</returns>
        public IDictionary<string, double> GetTags(string sqlInstance, string database, string fileTable, int tagCount)
        {
           // Keyed by tag text and filled through the indexer, so if the query returns one tag
           // twice, the later row's score replaces the earlier one instead of throwing.
           var returnTagList = new Dictionary<string, double>();

            // Only a tag count of exactly zero short-circuits here; a negative count passes
            // through and is bound to the query unchanged.
            if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(fileTable) || tagCount == 0)
            {
                return returnTagList;
            }

            // The using block disposes the connection object when the block ends, both after the
            // return inside try and after the rethrow in catch.
            using (SqlConnection sqlConnection = SqlServerManagement.ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
            {
                try
                {
                    // A table name cannot be bound as a parameter, so it is placed into the text
                    // as format item 0 after its closing brackets are doubled; InvariantCulture
                    // keeps the formatting independent of the server's culture.
                    string commandText = string.Format(CultureInfo.InvariantCulture, SqlQueries.GetTags, EscapeSqlIdentifier(fileTable));

                    using (var command = new SqlCommand(commandText, sqlConnection))
                    {
                        // The count is bound as @TagCount rather than formatted into the text, so
                        // the template must refer to that parameter name.
                        command.Parameters.AddWithValue("@TagCount", tagCount);
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Column 0 must be the tag text and column 1 a SQL float, because
                                // GetDouble does not convert other types and throws instead, which
                                // lands in the catch below.
                                returnTagList[reader.GetString(0)] = Math.Round(reader.GetDouble(1), RoundScore);
                            }
                        }
                    }

                    return returnTagList;
                }
                catch
                {
                    // The bare catch handles any failure, including connection, cast and SQL
                    // errors, and builds a message that lists the database, table and tag count in
                    // the current culture.
                    string debug =
                        string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatDatabase,
                            database) + Environment.NewLine
                        + string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatFileTable,
                            fileTable) + Environment.NewLine
                        + string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatTagCount,
                            tagCount) + Environment.NewLine;

                    // Only the message text is carried forward; the caught exception is not
                    // attached, so callers see the listed inputs but not the server's own error.
                    throw new SqlExecutionException(
                        ExceptionMessages.GetTagsError
                        + Environment.NewLine
                        + debug);
                }
            }
        }

        /// <summary>
        /// Uploads a document to the sql server.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database name.</param>
        /// <param name="fileTable">File table with documents.</param>
        /// <param name="stream">File stream.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>True if file is uploaded.</returns>
        public bool UploadDocument(string sqlInstance, string database, string fileTable, byte[] stream, string fileName)
        { 
            // A null byte array is rejected, but an empty one passes and is uploaded as a
            // zero-length file.
            if(string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(fileTable) || string.IsNullOrEmpty(fileName) || stream == null)
            {
                return false;
            }

            // The scope wraps the insert so that work enlisted in the ambient transaction is
            // committed only when Complete is called before the scope is disposed.
            using (var sqlScope = new TransactionScope())
            {
                using (SqlConnection sqlConnection = SqlServerManagement.ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
                {
                    try
                    {
                        // Same table name escaping as the other methods; the file bytes and name
                        // are bound as parameters on the following lines, not formatted into the
                        // text.
                        string commandText = string.Format(CultureInfo.InvariantCulture, SqlQueries.UploadDocument, EscapeSqlIdentifier(fileTable)); 
                        using (var command = new SqlCommand(commandText, sqlConnection))
                        {
                            // AddWithValue infers the SQL type from the .NET value, so the byte
                            // array is sent as binary data and the file name as a Unicode string.
                            command.Parameters.AddWithValue("@filestream", stream);
                            command.Parameters.AddWithValue("@filename", fileName);

                            // throws database errors
                            command.ExecuteNonQuery();

                            // Complete runs only after ExecuteNonQuery succeeds. If the insert
                            // throws, this line is skipped, and disposing the scope rolls back the
                            // enlisted work before the catch rethrows.
                            sqlScope.Complete();
                        }
                    }
                    catch
                    {
                        // The file name is logged here rather than the file bytes, which keeps the
                        // error message small whatever the upload size.
                        string debug =
                            string.Format(CultureInfo.CurrentCulture,
                                ExceptionMessages.FormatDatabase,
                                database) + Environment.NewLine
                            + string.Format(CultureInfo.CurrentCulture,
                                ExceptionMessages.FormatFileTable,
                                fileTable) + Environment.NewLine
                            + string.Format(CultureInfo.CurrentCulture,
                                ExceptionMessages.FormatFilename,
                                fileName) + Environment.NewLine;

                        throw new SqlExecutionException(
                            ExceptionMessages.UploadDocumentError
                            + Environment.NewLine
                            + debug);
                    }
                }
            }

            // Reached only when no exception escaped; a database failure throws, so false means
            // only that an input was invalid.
            return true;
        }

        /// <summary>
        /// Download document from sql server.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database name.</param>
        /// <param name="fileTable">File table with documents.</param>
        /// <param name="docId">Guid from table_name_path_locator column in FileTable.</param>
        /// <returns>Stream of document with given id.</returns>
        public byte[] DownloadDocument(string sqlInstance, string database, string fileTable, string docId)
        {
            // Every argument must be non-empty; docId is not checked for format here, so a
            // malformed id reaches the server and fails there.
            if (string.IsNullOrEmpty(sqlInstance)
                || string.IsNullOrEmpty(database)
                || string.IsNullOrEmpty(fileTable)
                || string.IsNullOrEmpty(docId))
            {
                // Invalid input returns a zero-length array rather than null, so callers can tell
                // it apart from a missing row.
                return new byte[0];
            }

            using (SqlConnection sqlConnection = SqlServerManagement.ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
            {
                try
                {
                    string commandText = string.Format(CultureInfo.InvariantCulture, SqlQueries.GetDocument, EscapeSqlIdentifier(fileTable));

                    using (var command = new SqlCommand(commandText, sqlConnection))
                    {
                        // The id is bound as a string parameter, so any conversion to the locator
                        // column's type happens in the query on the server.
                        command.Parameters.AddWithValue("@DocId", docId);

                        // ExecuteScalar reads the first column of the first row. If no row
                        // matches, it yields null and the method returns null; a value that is not
                        // binary makes the cast throw, which is caught below.
                        return (byte[])command.ExecuteScalar();
                    }
                }
                catch
                {
                    // The document id is logged through the file name format, since this method
                    // has no file name.
                    string debug =
                        string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatDatabase,
                            database) + Environment.NewLine
                        + string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatFileTable,
                            fileTable) + Environment.NewLine
                        + string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatFilename,
                            docId) + Environment.NewLine;

                    throw new SqlExecutionException(
                        ExceptionMessages.DownloadDocumentError
                        + Environment.NewLine
                        + debug);
                }
            }
        }

        /// <summary>
        /// Gets a list of all documents.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database.</param>
        /// <param name="filetable">Filetable.</param>
        /// <returns>List of all documents.</returns>
        public IList<Document> GetDocuments(string sqlInstance, string database, string filetable)
        {
            // The three connection inputs are checked before any command is built; empty input
            // returns a new empty list, not null.
            if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(filetable))
            {
                return new List<Document>();
            }

            // Built with no parameters and no connection; GetDocumentsCommand attaches its own
            // connection before running it.
            string commandText = string.Format(CultureInfo.InvariantCulture, SqlQueries.GetDocuments, EscapeSqlIdentifier(filetable));
            // The caller's using disposes the command after the helper returns, while the helper
            // disposes the connection it opened.
            using (var command = new SqlCommand(commandText))
            {
                return GetDocumentsCommand(sqlInstance, database, command);
            }
        }

        /// <summary>
        /// Gets the search result for given query input.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database.</param>
        /// <param name="fileTable">FileTable.</param>
        /// <param name="input">Search input.</param>
        /// <returns>List of documents that have the searched properties.</returns>
        public IList<Document> GetSearchResults(string sqlInstance, string database, string fileTable, string input)
        {
            // Unlike the other public methods, nothing is checked up front here, and parsing runs
            // outside the try, so an exception from the parser reaches the caller unchanged.
            var queryParser = new QueryParser(new ConditionBuilder(), fileTable);

            // The full statement is the formatted template, one space, then whatever clause text
            // QueryParser produces from the user's input, joined as plain text.
            string commandText = string.Format(CultureInfo.InvariantCulture, SqlQueries.GetSearchResults, EscapeSqlIdentifier(fileTable))
                + " "
                + queryParser.ParseQuery(input);

            using (var command = new SqlCommand(commandText))
            {
                try
                {
                    // GetDocumentsCommand wraps every failure in a SqlExecutionException, so this
                    // catch sees all its errors and replaces that message, which held the command
                    // text, with one naming the database and table.
                    return GetDocumentsCommand(sqlInstance, database, command);
                }
                catch (SqlExecutionException)
                {
                    string debug =
                        string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatDatabase,
                            database) + Environment.NewLine
                        + string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatFileTable,
                            fileTable);

                    // This reuses the tag-documents error message rather than a search-specific
                    // one, so search failures show that text to the client.
                    throw new SqlExecutionException(
                        ExceptionMessages.GetTagsDocumentError
                        + Environment.NewLine
                        + debug);
                }
            }
        }

        /// <summary>
        /// Delete document on sql server with given guid.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database name.</param>
        /// <param name="fileTable">File table with documents.</param>
        /// <param name="docId">Guid from table_name_path_locator column in FileTable.</param>
        /// <returns>True if file is deleted.</returns>
        public bool DeleteDocument(string sqlInstance, string database, string fileTable, string docId)
        {
            // Invalid input returns false without touching the database; a failing delete throws
            // instead.
            if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(fileTable) || string.IsNullOrEmpty(docId))
            {
                return false;
            }

            // As in UploadDocument, the delete is committed only if Complete is reached, and
            // disposing the scope without it rolls the work back.
            using (var sqlScope = new TransactionScope())
            {
                using (SqlConnection sqlConnection = SqlServerManagement.ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
                {
                    try
                    {
                        string commandText = string.Format(CultureInfo.InvariantCulture, SqlQueries.DeleteDocument, EscapeSqlIdentifier(fileTable));
                        // The command is created without a connection, and the connection is
                        // assigned on the next line before it runs.
                        using (var command = new SqlCommand(commandText))
                        {
                            command.Connection = sqlConnection;
                            command.Parameters.AddWithValue("@DocId", docId);
                            command.ExecuteNonQuery();
                            // Complete is called whether or not a row matched, so deleting an id
                            // that does not exist still returns true.
                            sqlScope.Complete();
                        }
                    }
                    catch
                    {
                        // The document id is logged through the file name format, as in
                        // DownloadDocument.
                        string debug =
                            string.Format(CultureInfo.CurrentCulture,
                                ExceptionMessages.FormatDatabase,
                                database) + Environment.NewLine
                            + string.Format(CultureInfo.CurrentCulture,
                                ExceptionMessages.FormatFileTable,
                                fileTable) + Environment.NewLine
                            + string.Format(CultureInfo.CurrentCulture,
                                ExceptionMessages.FormatFilename,
                                docId) + Environment.NewLine;

                        throw new SqlExecutionException(
                            ExceptionMessages.DeleteDocumentError
                            + Environment.NewLine
                            + debug);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the list of documents containing the given tag.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database name.</param>
        /// <param name="filetable">Filetable in database.</param>
        /// <param name="tag">Input tag.</param>
        /// <returns>List of documents containing the Tag.</returns>
        /// <exception cref="SqlExecutionException">If command cannot be executed in SQL.</exception>
        public IList<Document> GetDocumentsByTag(string sqlInstance, string database, string filetable, string tag)
        {
            // The tag must be non-empty as well; any empty argument returns a new empty list.
            if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(filetable) || string.IsNullOrEmpty(tag))
            {
                return new List<Document>();
            }

            // No culture is passed here, but the only format argument is a string, so the result
            // is the same as with InvariantCulture.
            string commandText = string.Format(SqlQueries.GetDocumentsByTag, EscapeSqlIdentifier(filetable));
            using (var command = new SqlCommand(commandText))
            {
                try
                {
                    // The tag is bound as @tag, so its text never becomes part of the SQL
                    // statement.
                    command.Parameters.AddWithValue("@tag", tag);
                    return GetDocumentsByTagCommand(sqlInstance, database, command);
                }
                catch (Exception)
                {
                    string debug =
                        string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatDatabase,
                            database) + Environment.NewLine
                        + string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatTag,
                            tag) + Environment.NewLine
                        + string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatFileTable,
                            filetable);

                    throw new SqlExecutionException(
                        ExceptionMessages.GetTagsDocumentError
                        + Environment.NewLine
                        + debug);
                }
            }
        }

        /// <summary>
        /// Gets a list of tags that are present in the documents. The number of returned tags is defined 
        /// by the tag count parameter.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database name.</param>
        /// <param name="fileTable">Filetable in database.</param>
        /// <param name="docIds">List of document ids.</param>
        /// <param name="tagCount">Number of tags to return.</param>
        /// <returns>A list of tags that involves given document.</returns>
        public IDictionary<string, double> GetTagsForDocuments(string sqlInstance, string database, string fileTable, List<string> docIds, int tagCount)
        {
            // A null or empty id list and a zero tag count each return an empty dictionary before
            // any connection is opened.
            if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(fileTable) || docIds == null || docIds.Count == 0 || tagCount == 0)
            {
                return new Dictionary<string, double>();
            }

            var returnTagList = new Dictionary<string, double>();

            using (SqlConnection sqlConnection = SqlServerManagement.ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
            {
                // The ids are inlined into the statement as quoted literals, unlike the tag count,
                // because the template takes them as format item 1.
                string aggregatedDocIds = string.Empty;

                if (docIds.Count > 1)
                {
                    // Each id has its quotes doubled and is wrapped in quotes, then joined; for
                    // ["a", "b'c"] the result is 'a', 'b''c'.
                    aggregatedDocIds = string.Join(", ", docIds.Select(docId => "'" + EscapeSqlLiteral(docId) + "'"));
                }
                else if (docIds.Count() == 1)
                {
                    // A single id gives the same shape without a separator; for ["x"] the result
                    // is 'x'.
                    aggregatedDocIds = "'" + EscapeSqlLiteral(docIds.First()) + "'";
                }

                // Item 0 is the escaped table name and item 1 is the quoted id list built above.
                string commandText = string.Format(CultureInfo.InvariantCulture, SqlQueries.GetTagsFromDocuments, EscapeSqlIdentifier(fileTable), aggregatedDocIds);

                using (var command = new SqlCommand(commandText))
                {
                    try
                    {
                        command.Connection = sqlConnection;
                        // The tag count is still bound as a parameter, so the template must use
                        // @TagCount alongside the inlined ids.
                        command.Parameters.AddWithValue("@TagCount", tagCount);
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Same row mapping as GetTags: tag text in column 0, a SQL float
                                // score in column 1, rounded to five digits, with a repeated tag
                                // keeping the last score.
                                returnTagList[reader.GetString(0)] = Math.Round(reader.GetDouble(1), RoundScore);
                            }
                        }
                    }
                    catch
                    {
                        // The debug text includes the aggregated, already escaped id list, so the
                        // message shows the ids with doubled quotes.
                        string debug =
                            string.Format(CultureInfo.CurrentCulture,
                                ExceptionMessages.FormatDatabase,
                                database) + Environment.NewLine
                            + string.Format(CultureInfo.CurrentCulture,
                                ExceptionMessages.FormatFileTable,
                                fileTable) + Environment.NewLine
                            + string.Format(CultureInfo.CurrentCulture,
                                ExceptionMessages.FormatDocumentNames,
                                aggregatedDocIds);

                        throw new SqlExecutionException(
                            ExceptionMessages.GetDocumentTagsError
                            + Environment.NewLine
                            + debug);
                    }
                }
            }

            // Returned after the connection is disposed; an empty dictionary here means the query
            // matched no tags.
            return returnTagList;
        }

        /// <summary>
        /// Escapes single quotes so that a value can be placed inside a quoted SQL literal.
        /// </summary>
        /// <param name="value">Value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value cannot end the literal early, so O'Brien
            // becomes O''Brien; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Escapes closing brackets so that a name can be placed inside a bracketed SQL identifier.
        /// </summary>
        /// <param name="value">Name to escape.</param>
        /// <returns>The escaped name.</returns>
        private static string EscapeSqlIdentifier(string value)
        {
            // Doubles each closing bracket so the name cannot end a bracketed identifier early, so
            // Docs]x becomes Docs]]x; null passes through as null.
            return value == null ? null : value.Replace("]", "]]");
        }

        /// <summary>
        /// Executes a command and returns the documents.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database.</param>
        /// <param name="command">Command to be executed.</param>
        /// <returns>The list of documents returned by executed command.</returns>
        private static IList<Document> GetDocumentsCommand(string sqlInstance, string database, SqlCommand command)
        {
            // Filled row by row; if any row fails to map, the partial list is discarded and an
            // exception is thrown instead.
            var returnDocumentList = new List<Document>();

            // Each call opens and disposes its own connection, so the command passed in needs no
            // connection of its own.
            using (var sqlConnection = SqlServerManagement.ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
            {
                try
                {
                    Document returnDocument;

                    // This overwrites any connection already on the command, tying it to the
                    // connection this helper disposes.
                    command.Connection = sqlConnection;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Columns are read by position: 0 to 2 are the timestamps as strings,
                            // 3 is the locator guid, 4 and 5 are flags, and 6 and 7 are name and
                            // type. A NULL flag makes the Value property throw, which the catch
                            // below reports.
                            returnDocument = new Document
                            {
                                Created = reader.GetString(0),
                                Modified = reader.GetString(1),
                                Accessed = reader.GetString(2),
                                Guid = reader.GetSqlGuid(3).ToString(),
                                ReadOnly = reader.GetSqlBoolean(4).Value,
                                Hidden = reader.GetSqlBoolean(5).Value,
                                FileName = reader.GetString(6),
                                FileType = reader.GetString(7)
                            };

                            // Types outside DocumentExtensions are replaced by the literal
                            // "empty", so the client only ever sees one of the three listed types
                            // or that marker.
                            if (!DocumentExtensions.Contains(returnDocument.FileType))
                            {
                                returnDocument.FileType = "empty";
                            }

                            returnDocumentList.Add(returnDocument);
                        }
                    }
                }
                catch
                {
                    // The debug text includes the full command text with the inlined table name
                    // and any search clause, but not the bound parameter values.
                    string debug =
                        string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatDatabase,
                            database) + Environment.NewLine
                        + string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatSQLCommand,
                            command.CommandText);

                    throw new SqlExecutionException(
                        ExceptionMessages.GetDocumentsError
                        + Environment.NewLine
                        + debug);
                }
            }

            return returnDocumentList;
        }

        /// <summary>
        /// Gets the documents by tag with scores.
        /// </summary>
        /// <param name="sqlInstance">Sql instance.</param>
        /// <param name="database">Database.</param>
        /// <param name="command">Sql command.</param>
        /// <returns>The result set of documents with scores.</returns>
        /// <exception cref="SqlExecutionException">If command cannot be executed.</exception>
        private static IList<Document> GetDocumentsByTagCommand(string sqlInstance, string database, SqlCommand command)
        {
            // Follows GetDocumentsCommand, but expects a ninth column holding the score.
            var returnDocumentList = new List<Document>();

            using (var sqlConnection = SqlServerManagement.ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
            {
                try
                {
                    Document returnDocument;

                    // As in the other reader, the command takes this helper's connection, which is
                    // disposed when the using block ends.
                    command.Connection = sqlConnection;

                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Columns 0 to 7 match GetDocumentsCommand. Column 8 must be a SQL
                            // real, because GetFloat does not convert. Its single-precision value
                            // is widened to double before rounding, so 0.8333333f becomes
                            // 0.833333313… and then 0.83333.
                            returnDocument = new Document
                                                 {
                                                     Created = reader.GetString(0),
                                                     Modified = reader.GetString(1),
                                                     Accessed = reader.GetString(2),
                                                     Guid = reader.GetSqlGuid(3).ToString(),
                                                     ReadOnly = reader.GetSqlBoolean(4).Value,
                                                     Hidden = reader.GetSqlBoolean(5).Value,
                                                     FileName = reader.GetString(6),
                                                     FileType = reader.GetString(7),
                                                     Score = Math.Round(reader.GetFloat(8), RoundScore)
                                                 };
                            
                            // The same case-sensitive extension check as the other reader, so both
                            // lists label unknown types the same way.
                            if (!DocumentExtensions.Contains(returnDocument.FileType))
                            {
                                returnDocument.FileType = "empty";
                            }

                            returnDocumentList.Add(returnDocument);
                        }
                    }
                }
                catch
                {
                    // Same error shape as GetDocumentsCommand; GetDocumentsByTag replaces this
                    // message with its own tag-specific one.
                    string debug =
                        string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatDatabase,
                            database) + Environment.NewLine
                        + string.Format(CultureInfo.CurrentCulture,
                            ExceptionMessages.FormatSQLCommand,
                            command.CommandText);

                    throw new SqlExecutionException(
                        ExceptionMessages.GetDocumentsError
                        + Environment.NewLine
                        + debug);
                }
            }

            return returnDocumentList;
        }

        /// <summary>
        /// RIA Services calls this hook when an operation fails. It rethrows the error as a
        /// DomainException so that the client receives its message.
        /// </summary>
        protected override void OnError(DomainServiceErrorInfo errorInfo)
        {
            // No error info means there is nothing to translate, so the method returns and leaves
            // the framework's default handling in place.
            if (errorInfo == null)
            {
                return;
            }

            Exception error = errorInfo.Error;
            if (error != null)
            {
                // Only the message text is carried into the DomainException; the original
                // exception type, stack trace and inner exception are not passed on.
                throw new DomainException(error.Message);
            }
        }
    } 
}
