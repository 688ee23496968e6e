/*
 * Exposes SQL Server administration to clients as a domain service, using SMO for server, database
 * and object management and ADO.NET commands, whose SQL text is held in resources, over the SMO
 * connection. The public operations that reach the server open their connection through
 * ConnectServerInstance with integrated login, so a failed connection always surfaces as an
 * SmoException naming the instance. Database listing keeps user databases with full-text enabled
 * and a FILESTREAM directory name, and can also count filetables per database over a fresh
 * connection for each one. CreateFileTable runs a fixed sequence: setup script, database creation
 * or lookup, full-text catalog, filetable, unique index, search property list and semantic
 * full-text index. Each step maps its failure to its own resource message, and OnError rethrows
 * any reported error as a DomainException carrying only its message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel.DomainServices.Hosting;
using System.ServiceModel.DomainServices.Server;
using System.Web.Management;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Database = Microsoft.SqlServer.Management.Smo.Database;
using Index = Microsoft.SqlServer.Management.Smo.Index;
using Table = Microsoft.SqlServer.Management.Smo.Table;

namespace MySemanticSearch.Web.DataAccess
{
    /// <summary>
    /// Provides sql server management methods.
    /// </summary>
    [EnableClientAccess()]
    public class SqlServerManagement : DomainService
    {
        #region Methods

        /// <summary>
        /// Connects to the SQL server instance.
        /// </summary>
        /// <param name="sqlInstance">The sql instance name to connect to.</param>
        /// <param name="database">The database to connect to.</param>
        /// <returns>Returns an SQL Server object.</returns>
        public static Server ConnectServerInstance(string sqlInstance = "", string database = "")
        {
            // Any failure while building or connecting the Server ends in the catch, which throws
            // an SmoException instead; the original exception is not attached, so its details
            // appear only as far as the two resource messages convey them.
            try
            {
                // LoginSecure set to true selects Windows integrated authentication. The default
                // empty arguments are passed through to SMO unchanged.
                Server server = new Server(sqlInstance) { ConnectionContext = { LoginSecure = true, DatabaseName = database } };
                // The connection is opened here, inside the try, so an unreachable instance fails
                // now rather than at the caller's first use. The caller receives an open
                // connection and must disconnect it, as each method in this class does.
                server.ConnectionContext.Connect();
                return server;
            }
            catch
            {
                // The thrown text puts the main error on the first line and the instance line
                // under it, both formatted with sqlInstance.
                var instanceMessage = string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatSqlServerInstance, sqlInstance);
                var mainMessage = string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.ConnectServerInstanceError, sqlInstance);
                throw new SmoException(mainMessage + Environment.NewLine + instanceMessage);
            }
        }

        /// <summary>
        /// Checks the server connection.
        /// </summary>
        /// <param name="sqlInstance">The SQL server instance.</param>
        /// <returns>Returns the connected instance on success, otherwise exception.</returns>
        public string CheckServerConnection(string sqlInstance = "")
        {
            // A null or empty name falls back to the local machine name, so the returned string is
            // the instance that was actually tested; for example, "" is returned as the computer's
            // name.
            if (string.IsNullOrEmpty(sqlInstance))
            {
                sqlInstance = Environment.MachineName;
            }

            // This connects and disconnects at once. Success is signalled only by returning,
            // because any failure leaves as the SmoException from ConnectServerInstance.
            ConnectServerInstance(sqlInstance).ConnectionContext.Disconnect();
            return sqlInstance;
        }

        /// <summary>
        /// Gets the database name list.
        /// </summary>
        /// <param name="sqlInstance">The SQL server instance.</param>
        /// <param name="hasFileTable">if set to <c>true</c> only return databases with at least one Filetable. </param>
        /// <returns>Returns a list of databases. </returns>
        public List<string> GetDatabaseNameList(string sqlInstance, bool hasFileTable)
        {
            // If there is no instance just return an empty list
            if (string.IsNullOrEmpty(sqlInstance))
            {
                // Returns before any connection is made, so a missing instance yields an empty
                // list rather than an exception.
                return new List<string>();
            }

            // Connects outside the try, so a connection failure keeps its own SmoException message
            // instead of being replaced by the generic list error below.
            var server = ConnectServerInstance(sqlInstance);

            // Get list of databases from SQL Server
            try
            {
                List<string> databaseList = new List<string>();

                // Keeps only non-system databases that have full-text enabled and a non-empty
                // FILESTREAM directory name; CreateDatabase sets that directory name on the
                // databases it creates.
                var query = from database in server.Databases.Cast<Database>()
                            where !database.IsSystemObject && database.IsFullTextEnabled && !string.IsNullOrEmpty(database.FilestreamDirectoryName)
                            select database;

                foreach (Database db in query)
                {
                    if (!hasFileTable)
                    {
                        databaseList.Add(db.Name);
                    }
                    else
                    {
                        // Each candidate database opens a second connection through
                        // CountFiletables while the outer server connection is still open. Any
                        // SqlExecutionException raised there is replaced by the generic list error
                        // in the catch below.
                        if (this.CountFiletables(sqlInstance, db.Name) > 0)
                        {
                            databaseList.Add(db.Name);
                        }
                    }
                }

                return databaseList;
            }
            catch
            {
                // Every failure during enumeration or counting becomes this single SmoException,
                // which names no database.
                throw new SmoException(App_Data.ExceptionMessages.GetDatabaseNameListError);
            }
            finally
            {
                // Runs on both success and failure, so the connection opened above is closed in
                // every case.
                server.ConnectionContext.Disconnect();
            }
        }

        /// <summary>
        /// Gets the file table list.
        /// </summary>
        /// <param name="sqlInstance">The SQL server instance.</param>
        /// <param name="database">The database name.</param>
        /// <returns>Returns the list of filetables in the selected database.</returns>
        public IEnumerable<string> GetFileTableList(string sqlInstance, string database)
        {
            // Created first so that both the early return and the normal path yield a list and
            // never null.
            var filetableNames = new List<string>();

            // Only the database is checked here; an empty sqlInstance still goes on to
            // ConnectServerInstance.
            if (string.IsNullOrEmpty(database))
            {
                return filetableNames;
            }

            // Uses the SqlConnection that lies under the SMO connection, already opened on the
            // given database. The using block disposes it once reading ends or fails.
            using (SqlConnection connection = ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
            {
                string commandText = string.Format(CultureInfo.InvariantCulture, App_Data.SqlQueries.ListFileTables);
                using (var command = new SqlCommand(commandText))
                {
                    try
                    {
                        command.Connection = connection;
                        // Runs the filetable listing query from resources against the selected
                        // database.
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Reads the first column of each row as a string. A NULL in that
                                // column would throw and be reported as the filetable list error.
                                filetableNames.Add(reader.GetString(0));
                            }
                        }
                    }
                    catch
                    {
                        var databaseMessage = string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatDatabase, database);
                        var mainMessage = App_Data.ExceptionMessages.GetFiletableListError;
                        // The message carries the generic error on its first line and the
                        // formatted database name on its second.
                        throw new SqlExecutionException(mainMessage + Environment.NewLine + databaseMessage);
                    }
                }
            }

            return filetableNames;
        }

        /// <summary>
        /// Count filetables in the given database.
        /// </summary>
        /// <param name="sqlInstance">The SQL server instance.</param>
        /// <param name="database">The database name.</param>
        /// <returns>Returns the number of available filetables.</returns>
        public int CountFiletables(string sqlInstance, string database)
        {
            // Opens a new SMO connection on every call, so GetDatabaseNameList spends one extra
            // connection for each candidate database.
            using (SqlConnection connection =
                 ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
            {
                string commandText = string.Format(CultureInfo.InvariantCulture, App_Data.SqlQueries.CountFileTables);
                using (var command = new SqlCommand(commandText))
                {
                    try
                    {
                        command.Connection = connection;
                        // ExecuteScalar returns the first column of the first row. The cast
                        // expects an int, so a null or a value of another type throws and is
                        // reported through the catch below.
                        return (int)command.ExecuteScalar();
                    }
                    catch (Exception)
                    {
                        var databaseMessage = string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatDatabase, database);
                        var mainMessage = string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.CountFiletablesError);
                        // The count error is followed by the database line, with the same layout
                        // as the other SQL errors in this class.
                        throw new SqlExecutionException(mainMessage + Environment.NewLine + databaseMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the file table.
        /// </summary>
        /// <param name="sqlInstance">The SQL server instance.</param>
        /// <param name="database">The database name.</param>
        /// <param name="fileTableName">The Filetable name.</param>
        /// <param name="createDatabase">if set to <c>true</c> create the database.</param>
        /// <returns>Returns true on succeed, otherwise false.</returns>
        public bool CreateFileTable(string sqlInstance, string database, string fileTableName, bool createDatabase)
        {
            // If one of parameters is not defined, do not start executing anything.
            if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(fileTableName))
            {
                // False is returned only for missing arguments. Every other failure is thrown, so
                // a run that completes always returns true.
                return false;
            }

            // if SQL Server connection can not be made, do not continue.
            Server server = ConnectServerInstance(sqlInstance, string.Empty);

            // The try/finally disconnects the SMO connection whichever later step fails.
            // Connecting with an empty database name lets this run before the target database
            // exists.
            try
            {
                SqlConnection sqlConnection = server.ConnectionContext.SqlConnectionObject;

                // Connect with asynchronous processing enabled for async execution
                using (SqlConnection asyncConnection = new SqlConnection(sqlConnection.ConnectionString))
                {
                    asyncConnection.Open();

                    string commandText = string.Format(CultureInfo.InvariantCulture, App_Data.SqlQueries.SetupSqlServer);

                    using (var command = new SqlCommand(commandText, asyncConnection))
                    {
                        try
                        {
                            // BeginExecuteNonQuery starts the script and EndExecuteNonQuery blocks
                            // until it finishes, so server setup is complete before any database
                            // or table work starts.
                            command.EndExecuteNonQuery(command.BeginExecuteNonQuery());
                        }
                        catch
                        {
                            // Builds a detail block of three lines naming the instance, the
                            // database and the filetable, each followed by a newline.
                            var exceptionMessage = new[]
                                {
                                    string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatSqlServerInstance, sqlInstance),
                                    Environment.NewLine,
                                    string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatDatabase, database),
                                    Environment.NewLine,
                                    string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatFileTable, fileTableName),
                                    Environment.NewLine
                                };

                            var databaseMessage = string.Concat(exceptionMessage);

                            var mainMessage = App_Data.ExceptionMessages.SetupSqlServerError;
                            throw new SqlExecutionException(mainMessage + Environment.NewLine + databaseMessage);
                        }
                    }
                }

                Database databaseNew;

                // If specified create database for file storage.
                if (createDatabase)
                {
                    // For a new database, CreateDatabase sets up the filegroups, files and
                    // FILESTREAM options, and it throws its own SmoException on failure.
                    databaseNew = CreateDatabase(database, server);
                }
                else
                {
                    // On existing database, just retrieve it to use in FT catalog and Filetable configuration
                    databaseNew = server.Databases[database];
                    // A database missing from the server is reported here by name rather than
                    // failing later in the catalog step.
                    if (databaseNew == null)
                    {
                        var databaseMessage = string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatDatabase, database);
                        var mainMessage = App_Data.ExceptionMessages.DatabaseNotFoundError;
                        throw new SmoException(mainMessage + Environment.NewLine + databaseMessage);
                    }
                }

                // 2. FT catalog creation
                FullTextCatalog fullTextCatalog;
                // An existing catalog with the resource name is reused, so several filetables in
                // one database share a single full-text catalog.
                if (databaseNew.FullTextCatalogs.Contains(App_Data.FileTableElements.FullTextCatalogName))
                {
                    fullTextCatalog = databaseNew.FullTextCatalogs[App_Data.FileTableElements.FullTextCatalogName];
                }
                else
                {
                    try
                    {
                        fullTextCatalog = new FullTextCatalog(databaseNew, App_Data.FileTableElements.FullTextCatalogName);
                        fullTextCatalog.Create();
                    }
                    catch
                    {
                        var exceptionMessage = new[]
                              {
                                  string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatDatabase, database),
                                  Environment.NewLine,
                                  string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatFileTable, fileTableName)
                              };

                        var databaseMessage = string.Concat(exceptionMessage);
                        var mainMessage = App_Data.ExceptionMessages.FullTextCatalogCreationError;
                        // Catalog creation failures name the database and filetable but not the
                        // instance.
                        throw new SmoException(mainMessage + Environment.NewLine + databaseMessage);
                    }
                }

                // 2. Filetable creation
                Table fileTable;
                try
                {
                    // IsFileTable makes SMO create a filetable. SQL Server fixes the column set of
                    // a filetable, which is why no columns are added here.
                    fileTable = new Table(databaseNew, fileTableName) { IsFileTable = true };
                    // If a table with this name already exists, creation fails and the call ends
                    // with the filetable error. No earlier step is undone, so a database or
                    // catalog created above remains on the server.
                    fileTable.Create();
                }
                catch
                {
                    var exceptionMessage = new[]
                              {
                                  string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatDatabase, database),
                                  Environment.NewLine,
                                  string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatFileTable, fileTableName)
                              };

                    var databaseMessage = string.Concat(exceptionMessage);
                    var mainMessage = App_Data.ExceptionMessages.FileTableCreationError;
                    throw new SmoException(mainMessage + Environment.NewLine + databaseMessage);
                }

                // 3. Filetable has to have an associated unique index
                Index index;
                try
                {
                    // The index is named with the resource prefix followed by the table name; for
                    // a table named Docs, that is the prefix plus "Docs". This keeps index names
                    // distinct for each filetable in a database.
                    index = new Index(fileTable, App_Data.FileTableElements.FileTableIndexPrefix + fileTableName) { IsUnique = true };

                    // Indexes the resource-named column in ascending order, because the third
                    // argument false means not descending.
                    var indexedColumn = new IndexedColumn(index, App_Data.FileTableElements.FileTableIndexedColumn, false);
                    index.IndexedColumns.Add(indexedColumn);

                    // The full-text index below must be keyed on a unique index, so this index
                    // must exist before that step.
                    index.Create();
                }
                catch (Exception)
                {
                    var message = App_Data.ExceptionMessages.FileTableIndexCreationError;
                    throw new SmoException(message);
                }

                // 4. FT index 

                // if this is the first Filetable, don't have a search property list
                SearchPropertyList searchPropertyList = databaseNew.SearchPropertyLists[App_Data.FileTableElements.SearchPropertyListName] ?? CreateSearchPropertyList(databaseNew);

                // By this point the catalog, the unique index and the search property list all
                // exist, which the full-text index needs. The first filetable in a database gets a
                // newly created property list, and later filetables reuse that list.
                try
                {
                    // Binds the filetable to the catalog from the catalog step, keys it on the
                    // unique index and attaches the property list. This is why the full-text index
                    // is created last.
                    FullTextIndex fullTextIndex = new FullTextIndex(fileTable)
                    {
                        CatalogName = fullTextCatalog.Name,
                        UniqueIndexName = index.Name,
                        SearchPropertyListName = searchPropertyList.Name
                    };

                    // StatisticalSemantics set to 1 enables semantic indexing on the column.
                    // TypeColumnName names the column that holds each file's type, which full-text
                    // uses to choose a filter for binary content.
                    FullTextIndexColumn fullTextIndexColumn = new FullTextIndexColumn(fullTextIndex, App_Data.FileTableElements.FullTextIndexColumn)
                    {
                        Language = App_Data.FileTableElements.FullTextIndexColumnLanguage,
                        StatisticalSemantics = 1,
                        TypeColumnName = App_Data.FileTableElements.FullTextIndexColumnType
                    };

                    fullTextIndex.IndexedColumns.Add(fullTextIndexColumn);
                    fullTextIndex.Create();
                }
                catch
                {
                    var message = App_Data.ExceptionMessages.FullTextIndexCreationError;
                    throw new SmoException(message);
                }

                // Reached only after every step has succeeded.
                return true;
            }
            finally
            {
                // Disconnects the SMO server connection; the setup connection was already disposed
                // by its using block.
                server.ConnectionContext.Disconnect();
            }
        }

        /// <summary>
        /// Gets the search properties from a certain filetable.
        /// </summary>
        /// <param name="sqlInstance">The sql instance.</param>
        /// <param name="database">The database.</param>
        /// <param name="fileTable">The file table.</param>
        /// <returns>Returns the search properties from a certain filetable.</returns>
        public IEnumerable<string> GetSearchProperties(string sqlInstance, string database, string fileTable)
        {
            var docpropertyNames = new List<string>();

            // If any argument is missing, returns an empty list without connecting.
            if (string.IsNullOrEmpty(sqlInstance) || string.IsNullOrEmpty(database) || string.IsNullOrEmpty(fileTable))
            {
                return docpropertyNames;
            }

            using (SqlConnection connection = ConnectServerInstance(sqlInstance, database).ConnectionContext.SqlConnectionObject)
            {
                using (var command = new SqlCommand(App_Data.SqlQueries.GetFiletableSearchProperties))
                {
                    try
                    {
                        // The filetable name is sent as the @Filetable parameter rather than being
                        // written into the query text.
                        command.Parameters.AddWithValue("@Filetable", fileTable);
                        command.Connection = connection;
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Collects the first column of each row as a property name.
                                docpropertyNames.Add(reader.GetString(0));
                            }
                        }
                    }
                    catch
                    {
                        var exceptionMessage = new[]
                          {
                              string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatDatabase, database),
                              Environment.NewLine,
                              string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatFileTable, fileTable)
                          };

                        var databaseMessage = string.Concat(exceptionMessage);
                        var mainMessage = App_Data.ExceptionMessages.GetSearchPropertiesError;
                        // The thrown message names both the database and the filetable under the
                        // main error.
                        throw new SqlExecutionException(mainMessage + Environment.NewLine + databaseMessage);
                    }
                }
            }

            return docpropertyNames;
        }
        #endregion

        /// <summary>
        /// Handles the error.
        /// </summary>
        /// <param name="errorInfo">The error info.</param>
        protected override void OnError(DomainServiceErrorInfo errorInfo)
        {
            // With no error info or no exception, OnError returns without throwing.
            if (errorInfo == null)
            {
                return;
            }

            Exception innerException = errorInfo.Error;

            if (innerException == null)
            {
                return;
            }

            // The new exception carries only the message text, so the original type, stack trace
            // and inner exceptions are not passed on.
            throw new DomainException(innerException.Message);
        }

        #region Helper Functions

        /// <summary>
        /// Creates the database.
        /// </summary>
        /// <param name="database">The database name.</param>
        /// <param name="server">The SQL server.</param>
        /// <returns>Returns the database object.</returns>
        private static Database CreateDatabase(string database, Server server)
        {
            try
            {

                // Places files in the DATA folder under the instance's install data directory. For
                // database Docs, the data file is that folder plus "Docs" plus the mdf suffix from
                // resources.
                var dataDirectory = server.InstallDataDirectory + "\\DATA\\";
                var mdfFile = dataDirectory + database + App_Data.DatabaseElements.mdfFileSuffix;
                var ldfFile = dataDirectory + database + App_Data.DatabaseElements.ldfFileSuffix;
                // The same path without a suffix becomes the FILESTREAM container folder, named
                // after the database.
                var fileGroup = dataDirectory + database;

                Database createdDatabase = new Database(server, database);

                // Primary filegroup requirement
                FileGroup fileGroupPrimary = new FileGroup(createdDatabase, App_Data.DatabaseElements.PrimaryFileGroupName);
                createdDatabase.FileGroups.Add(fileGroupPrimary);

                // Filestream Filegroup for filetable storage
                FileGroup fileGroupFileStream = new FileGroup(createdDatabase, string.Concat(App_Data.DatabaseElements.FilestreamFileGroupPrefix, createdDatabase), true);
                // The true argument makes this a FILESTREAM filegroup. Its name joins the prefix
                // with the Database object itself, and the lookups below build the same
                // expression, so all three must stay identical.
                createdDatabase.FileGroups.Add(fileGroupFileStream);

                // Primary filegroup layout
                DataFile primaryFileGroupData = new DataFile(createdDatabase.FileGroups[App_Data.DatabaseElements.PrimaryFileGroupName], App_Data.DatabaseElements.PrimaryFileGroupDatafile, mdfFile)
                    {
                        Size = double.Parse(App_Data.DatabaseElements.PrimaryFileGroupDatafileSize),
                        GrowthType = FileGrowthType.KB,
                        Growth = double.Parse(App_Data.DatabaseElements.PrimaryFileGroupDatafileGrowth)
                    };

                // Filestream data will be stored in a folder with the name of the database.
                DataFile filegroupData = new DataFile(createdDatabase.FileGroups[string.Concat(App_Data.DatabaseElements.FilestreamFileGroupPrefix, createdDatabase)], string.Concat(App_Data.DatabaseElements.FileStreamDataFilePrefix, createdDatabase), fileGroup);

                // Files are added to groups fetched back by name. Sizes and growth come from
                // resource strings parsed with the current culture; the data file grows in KB and
                // the log file by percent.
                createdDatabase.FileGroups[App_Data.DatabaseElements.PrimaryFileGroupName].Files.Add(primaryFileGroupData);
                createdDatabase.FileGroups[string.Concat(App_Data.DatabaseElements.FilestreamFileGroupPrefix, createdDatabase)].Files.Add(filegroupData);

                // Filestream logging
                LogFile logFile = new LogFile(createdDatabase, App_Data.DatabaseElements.LogFileName, ldfFile)
                    {
                        Size = double.Parse(App_Data.DatabaseElements.LogFileSize),
                        GrowthType = FileGrowthType.Percent,
                        Growth =
                        double.Parse(App_Data.DatabaseElements.LogFileGrowth)
                    };

                // Adds the log file defined above to the database.
                createdDatabase.LogFiles.Add(logFile);

                // 4. FT Filetable requirements
                createdDatabase.FilestreamNonTransactedAccess = FilestreamNonTransactedAccessType.Full;
                // A random file name serves as the database's FILESTREAM directory, giving each
                // new database its own name. GetDatabaseNameList depends on this value being
                // non-empty.
                createdDatabase.FilestreamDirectoryName = Path.GetRandomFileName();
                // Everything configured above takes effect when Create runs on the server.
                createdDatabase.Create();
                return createdDatabase;
            }
            catch
            {
                var exceptionMessage = string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatDatabase, database);

                var mainMessage = App_Data.ExceptionMessages.CreateDatabaseError;
                // Any failure while building or creating the database is reported as this single
                // error with the database name.
                throw new SmoException(mainMessage + Environment.NewLine + exceptionMessage);
            }
        }

        /// <summary>
        /// Creates the search property list with all the properties defined in the SearchProperties resources.
        /// </summary>
        /// <param name="database">The database.</param>
        /// <returns>Returns the created SearchPropertyList object.</returns>
        private static SearchPropertyList CreateSearchPropertyList(Database database)
        {
            try
            {
                // The list is created empty on the server before any property is added, because
                // each SearchProperty is created inside an existing list.
                SearchPropertyList searchPropertyList = new SearchPropertyList(database, App_Data.FileTableElements.SearchPropertyListName);
                searchPropertyList.Create();

                // Loads the SearchProperties resource table for the current UI culture, creating
                // it if needed and falling back to parent cultures. Each entry's key is the
                // property name and its value is the description.
                var recordSet = App_Data.SearchProperties.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);

                foreach (var key in recordSet)
                {
                    var docpropertyKey = (string)((System.Collections.DictionaryEntry)key).Key;
                    var docpropertyValue = (string)((System.Collections.DictionaryEntry)key).Value;

                    // The GUID and integer id are read from a second resource table by suffixed
                    // keys; for example, key Title reads Title_GUID and Title_ID. A missing _ID
                    // entry makes int.Parse throw, which ends in the catch below.
                    var propertyGUID = App_Data.SearchPropertiesValues.ResourceManager.GetString(docpropertyKey + "_GUID");
                    var propertyID = int.Parse(App_Data.SearchPropertiesValues.ResourceManager.GetString(docpropertyKey + "_ID"), CultureInfo.InvariantCulture);

                    SearchProperty searchProperty = new SearchProperty(searchPropertyList, docpropertyKey, propertyGUID, propertyID, docpropertyValue);
                    searchProperty.Create();
                }

                // Alter is called once, after all properties have been created.
                searchPropertyList.Alter();
                return searchPropertyList;
            }
            catch
            {
                // Here database is a Database object, so the message uses its string form.
                var exceptionMessage = string.Format(CultureInfo.CurrentCulture, App_Data.ExceptionMessages.FormatDatabase, database);
                var mainMessage = App_Data.ExceptionMessages.CreateSearchPropertyListError;
                throw new SmoException(mainMessage + Environment.NewLine + exceptionMessage);
            }
        }
        #endregion
    }
}
