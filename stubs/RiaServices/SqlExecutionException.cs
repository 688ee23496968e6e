// Stand-in for ASP.NET's System.Web.Management.SqlExecutionException (System.Web.dll of the
// .NET Framework), which .NET 10 does not have: the server throws it when a SQL command fails.
namespace System.Web.Management
{
    /// <summary>
    /// The exception thrown when a SQL command fails.
    /// </summary>
    public class SqlExecutionException : SystemException
    {
        public SqlExecutionException(string message)
            : base(message)
        {
        }
    }
}
