// Does the RIA host's part for the calls the client makes when a user connects to an instance and
// opens a FileTable: each operation is called through DomainService.Invoke on the real service
// classes, and its result, or the error message the client would get, is printed.
using System;
using System.Collections;
using System.ServiceModel.DomainServices.Server;
using MySemanticSearch.Web.DataAccess;
using MySemanticSearch.Web.Model;

if (args.Length < 3)
{
    Console.WriteLine("usage: <sqlInstance> <database> <fileTable> [query]");
    return 1;
}

string sqlInstance = args[0], database = args[1], fileTable = args[2];
var sqlServerManagement = new SqlServerManagement();
var documentsService = new DocumentsService();

Call(sqlServerManagement, "CheckServerConnection", sqlInstance);
Call(sqlServerManagement, "GetDatabaseNameList", sqlInstance, true);
Call(sqlServerManagement, "GetFileTableList", sqlInstance, database);
// A fourth argument switches from listing every document to searching with it as the query.
if (args.Length > 3)
{
    Call(documentsService, "GetSearchResults", sqlInstance, database, fileTable, args[3]);
}
else
{
    Call(documentsService, "GetDocuments", sqlInstance, database, fileTable);
}

Call(documentsService, "GetTags", sqlInstance, database, fileTable, 10);
return 0;

static void Call(DomainService service, string operationName, params object[] parameters)
{
    Console.WriteLine(operationName + ":");
    try
    {
        object result = service.Invoke(operationName, parameters);
        // A string is itself IEnumerable of chars, so a string result is wrapped in a one-item
        // array to print it whole instead of one character per line.
        IEnumerable items = result is string ? new[] { result } : (IEnumerable)result;
        foreach (object item in items)
        {
            // Documents print as name, type and score; any other item prints through its ToString.
            var document = item as Document;
            Console.WriteLine("  " + (document == null ? item : document.FileName + " " + document.FileType + " " + document.Score));
        }
    }
    catch (DomainException e)
    {
        // The services build their messages with Environment.NewLine, so splitting on CR and LF
        // and joining with spaces keeps each error on one output line.
        Console.WriteLine("  error: " + string.Join(" ", e.Message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)));
    }
}
