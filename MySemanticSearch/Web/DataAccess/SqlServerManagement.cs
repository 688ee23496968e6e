using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.DomainServices.Client.ApplicationServices;
using MySemanticSearch.Web.Model;

namespace MySemanticSearch.Web.DataAccess
{
    /// <summary>
    /// Client-side context for the SqlServerManagement domain service. It only invokes operations,
    /// so every call goes to the server and no entities are loaded, tracked or submitted.
    /// </summary>
    public sealed class SqlServerManagement : DomainContext
    {
        /// <summary>
        /// Registers no entity sets, because this context has no entity types to load or cache.
        /// </summary>
        internal sealed class SqlServerManagementEntityContainer : EntityContainer
        {
            public SqlServerManagementEntityContainer()
            {
  
            }
        }
        /// <summary>
        /// The relative address is resolved against the location the application was served from,
        /// so the .svc endpoint must be reachable beside it.
        /// </summary>
        public SqlServerManagement() : 
                this(new WebDomainClient<ISqlServerManagementContract>(new Uri("MySemanticSearch-Web-DataAccess-SqlServerManagement.svc", System.UriKind.Relative)))
        {
        }
        /// <summary>
        /// Use this for a service at another address; calls still go through the same contract
        /// below.
        /// </summary>
        public SqlServerManagement(Uri serviceUri) : 
                this(new WebDomainClient<ISqlServerManagementContract>(serviceUri))
        {
        }
        /// <summary>
        /// Every other constructor ends here; the supplied client carries all operation calls.
        /// </summary>
        public SqlServerManagement(DomainClient domainClient) : 
                base(domainClient)
        {
        }
        /// <summary>
        /// Asynchronous WCF contract used by WebDomainClient. Each operation is a Begin/End pair,
        /// and renaming either half or changing its parameters breaks the pairing. Action and
        /// ReplyAction strings must match what the service declares, or messages are not
        /// dispatched.
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface ISqlServerManagementContract
        {

            /// <summary>
            /// The fault contract lets a server-side error arrive as a typed DomainServiceFault
            /// instead of a bare communication failure.
            /// </summary>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SqlServerManagement/CheckServerConnection", ReplyAction="http://tempuri.org/SqlServerManagement/CheckServerConnectionResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/SqlServerManagement/CheckServerConnectionDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginCheckServerConnection(string sqlInstance, System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// The End return type must match the typeof argument that the client methods pass to
            /// InvokeOperation for the same operation.
            /// </summary>
            string EndCheckServerConnection(System.IAsyncResult result);

            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SqlServerManagement/CountFiletables", ReplyAction="http://tempuri.org/SqlServerManagement/CountFiletablesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/SqlServerManagement/CountFiletablesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginCountFiletables(string sqlInstance, string database, System.AsyncCallback callback, object asyncState);

            int EndCountFiletables(System.IAsyncResult result);

            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SqlServerManagement/CreateFileTable", ReplyAction="http://tempuri.org/SqlServerManagement/CreateFileTableResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/SqlServerManagement/CreateFileTableDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginCreateFileTable(string sqlInstance, string database, string fileTableName, bool createDatabase, System.AsyncCallback callback, object asyncState);

            bool EndCreateFileTable(System.IAsyncResult result);

            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SqlServerManagement/GetDatabaseNameList", ReplyAction="http://tempuri.org/SqlServerManagement/GetDatabaseNameListResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/SqlServerManagement/GetDatabaseNameListDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetDatabaseNameList(string sqlInstance, bool hasFileTable, System.AsyncCallback callback, object asyncState);

            /// <summary>
            /// Declared as IEnumerable&lt;string&gt;, the same type the client requests; changing
            /// it to a list or array on one side only breaks deserialization.
            /// </summary>
            System.Collections.Generic.IEnumerable<string> EndGetDatabaseNameList(System.IAsyncResult result);

            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SqlServerManagement/GetFileTableList", ReplyAction="http://tempuri.org/SqlServerManagement/GetFileTableListResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/SqlServerManagement/GetFileTableListDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetFileTableList(string sqlInstance, string database, System.AsyncCallback callback, object asyncState);

            System.Collections.Generic.IEnumerable<string> EndGetFileTableList(System.IAsyncResult result);

            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SqlServerManagement/GetSearchProperties", ReplyAction="http://tempuri.org/SqlServerManagement/GetSearchPropertiesResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/SqlServerManagement/GetSearchPropertiesDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetSearchProperties(string sqlInstance, string database, string fileTable, System.AsyncCallback callback, object asyncState);

            System.Collections.Generic.IEnumerable<string> EndGetSearchProperties(System.IAsyncResult result);
        }
        
        /// <summary>
        /// Invokes the CheckServerConnection operation asynchronously.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="callback">The action to invoke when the operation completes.</param>
        /// <param name="userState">An optional user-defined state object that is passed to
        /// the <paramref name="callback"/> delegate when the operation completes.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<string> CheckServerConnection(string sqlInstance, Action<InvokeOperation<string>> callback, object userState)
        {
            // A new dictionary per call. The keys must equal the service's parameter names,
            // because values are matched by name, not by position.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            // Runs before the request is built, so an invalid parameter throws here and nothing is
            // sent.
            this.ValidateMethod("CheckServerConnection", parameters);
            // The true argument flags the operation as having side effects, which RIA Services
            // sends as a POST rather than a GET. The callback runs on completion, including on
            // error. It must check HasError and call MarkErrorAsHandled, or the error is rethrown.
            return this.InvokeOperation<string>("CheckServerConnection", typeof(string), parameters, true, callback, userState);
        }
        
        /// <summary>
        /// Invokes the CheckServerConnection operation.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<string> CheckServerConnection(string sqlInstance)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            this.ValidateMethod("CheckServerConnection", parameters);
            // Despite having no callback, this overload is just as asynchronous. The caller must
            // watch the returned operation's Completed event or IsComplete before reading Value.
            // The cast to the generic type relies on the operation being created for the typeof
            // result type.
            return ((InvokeOperation<string>)(this.InvokeOperation("CheckServerConnection", typeof(string), parameters, true, null, null)));
        }
        
        /// <summary>
        /// Invokes the CountFiletables operation asynchronously.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="database">The Database value.</param>
        /// <param name="callback">The action to invoke when the operation completes.</param>
        /// <param name="userState">An optional user-defined state object that is passed to
        /// the <paramref name="callback"/> delegate when the operation completes.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<int> CountFiletables(string sqlInstance, string database, Action<InvokeOperation<int>> callback, object userState)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            // The operation name is case-sensitive and must match the contract's spelling exactly.
            this.ValidateMethod("CountFiletables", parameters);
            return this.InvokeOperation<int>("CountFiletables", typeof(int), parameters, true, callback, userState);
        }
        
        /// <summary>
        /// Invokes the CountFiletables operation.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="database">The Database value.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<int> CountFiletables(string sqlInstance, string database)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            this.ValidateMethod("CountFiletables", parameters);
            // Value holds the count only after completion.
            return ((InvokeOperation<int>)(this.InvokeOperation("CountFiletables", typeof(int), parameters, true, null, null)));
        }
        
        /// <summary>
        /// Invokes the CreateFileTable operation asynchronously.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="database">The Database value.</param>
        /// <param name="fileTableName">The FileTableName value.</param>
        /// <param name="createDatabase">The CreateDatabase value.</param>
        /// <param name="callback">The action to invoke when the operation completes.</param>
        /// <param name="userState">An optional user-defined state object that is passed to
        /// the <paramref name="callback"/> delegate when the operation completes.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<bool> CreateFileTable(string sqlInstance, string database, string fileTableName, bool createDatabase, Action<InvokeOperation<bool>> callback, object userState)
        {
            // Each key is added once; adding a name twice would make Dictionary.Add throw
            // ArgumentException before validation runs.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTableName", fileTableName);
            // The flag is always sent, whether true or false, so the service always receives all
            // four parameters.
            parameters.Add("createDatabase", createDatabase);
            this.ValidateMethod("CreateFileTable", parameters);
            return this.InvokeOperation<bool>("CreateFileTable", typeof(bool), parameters, true, callback, userState);
        }
        
        /// <summary>
        /// Invokes the CreateFileTable operation.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="database">The Database value.</param>
        /// <param name="fileTableName">The FileTableName value.</param>
        /// <param name="createDatabase">The CreateDatabase value.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<bool> CreateFileTable(string sqlInstance, string database, string fileTableName, bool createDatabase)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTableName", fileTableName);
            parameters.Add("createDatabase", createDatabase);
            this.ValidateMethod("CreateFileTable", parameters);
            // Completion must be observed on the returned operation; its bool result is only
            // meaningful once IsComplete is true and HasError is false.
            return ((InvokeOperation<bool>)(this.InvokeOperation("CreateFileTable", typeof(bool), parameters, true, null, null)));
        }
        
        /// <summary>
        /// Invokes the GetDatabaseNameList operation asynchronously.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="hasFileTable">The HasFileTable value.</param>
        /// <param name="callback">The action to invoke when the operation completes.</param>
        /// <param name="userState">An optional user-defined state object that is passed to
        /// the <paramref name="callback"/> delegate when the operation completes.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<System.Collections.Generic.IEnumerable<string>> GetDatabaseNameList(string sqlInstance, bool hasFileTable, Action<InvokeOperation<System.Collections.Generic.IEnumerable<string>>> callback, object userState)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            // hasFileTable travels as a plain bool under the key the service expects.
            parameters.Add("hasFileTable", hasFileTable);
            this.ValidateMethod("GetDatabaseNameList", parameters);
            // The list arrives as IEnumerable<string>; enumerate it only after the callback fires.
            return this.InvokeOperation<System.Collections.Generic.IEnumerable<string>>("GetDatabaseNameList", typeof(System.Collections.Generic.IEnumerable<string>), parameters, true, callback, userState);
        }
        
        /// <summary>
        /// Invokes the GetDatabaseNameList operation.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="hasFileTable">The HasFileTable value.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<System.Collections.Generic.IEnumerable<string>> GetDatabaseNameList(string sqlInstance, bool hasFileTable)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("hasFileTable", hasFileTable);
            this.ValidateMethod("GetDatabaseNameList", parameters);
            // Nothing is requested here beyond what the callback overload sends; only completion
            // handling differs.
            return ((InvokeOperation<System.Collections.Generic.IEnumerable<string>>)(this.InvokeOperation("GetDatabaseNameList", typeof(System.Collections.Generic.IEnumerable<string>), parameters, true, null, null)));
        }
        
        /// <summary>
        /// Invokes the GetFileTableList operation asynchronously.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="database">The Database value.</param>
        /// <param name="callback">The action to invoke when the operation completes.</param>
        /// <param name="userState">An optional user-defined state object that is passed to
        /// the <paramref name="callback"/> delegate when the operation completes.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<System.Collections.Generic.IEnumerable<string>> GetFileTableList(string sqlInstance, string database, Action<InvokeOperation<System.Collections.Generic.IEnumerable<string>>> callback, object userState)
        {
            // The instance and database names are passed exactly as given, with no trimming or
            // null check on the client.
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            this.ValidateMethod("GetFileTableList", parameters);
            return this.InvokeOperation<System.Collections.Generic.IEnumerable<string>>("GetFileTableList", typeof(System.Collections.Generic.IEnumerable<string>), parameters, true, callback, userState);
        }
        
        /// <summary>
        /// Invokes the GetFileTableList operation.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="database">The Database value.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<System.Collections.Generic.IEnumerable<string>> GetFileTableList(string sqlInstance, string database)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            this.ValidateMethod("GetFileTableList", parameters);
            return ((InvokeOperation<System.Collections.Generic.IEnumerable<string>>)(this.InvokeOperation("GetFileTableList", typeof(System.Collections.Generic.IEnumerable<string>), parameters, true, null, null)));
        }
        
        /// <summary>
        /// Invokes the GetSearchProperties operation asynchronously.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="database">The Database value.</param>
        /// <param name="fileTable">The FileTable value.</param>
        /// <param name="callback">The action to invoke when the operation completes.</param>
        /// <param name="userState">An optional user-defined state object that is passed to
        /// the <paramref name="callback"/> delegate when the operation completes.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<System.Collections.Generic.IEnumerable<string>> GetSearchProperties(string sqlInstance, string database, string fileTable, Action<InvokeOperation<System.Collections.Generic.IEnumerable<string>>> callback, object userState)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            // Third key for this operation; the order of Add calls does not matter because
            // parameters are matched by name.
            parameters.Add("fileTable", fileTable);
            this.ValidateMethod("GetSearchProperties", parameters);
            return this.InvokeOperation<System.Collections.Generic.IEnumerable<string>>("GetSearchProperties", typeof(System.Collections.Generic.IEnumerable<string>), parameters, true, callback, userState);
        }
        
        /// <summary>
        /// Invokes the GetSearchProperties operation.
        /// </summary>
        /// <param name="sqlInstance">The SqlInstance value.</param>
        /// <param name="database">The Database value.</param>
        /// <param name="fileTable">The FileTable value.</param>
        /// <returns>An operation instance that can be used to manage the request.</returns>
        public InvokeOperation<System.Collections.Generic.IEnumerable<string>> GetSearchProperties(string sqlInstance, string database, string fileTable)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            this.ValidateMethod("GetSearchProperties", parameters);
            // The caller reads the property names from Value after completion; an empty sequence
            // and an error are told apart by HasError.
            return ((InvokeOperation<System.Collections.Generic.IEnumerable<string>>)(this.InvokeOperation("GetSearchProperties", typeof(System.Collections.Generic.IEnumerable<string>), parameters, true, null, null)));
        }
        
        /// <summary>
        /// Creates a new instance of the <see cref="EntityContainer"/> class.
        /// </summary>
        protected override EntityContainer CreateEntityContainer()
        {
            // Called by the DomainContext base when it needs a container. Returning this empty one
            // means there are no entity sets to load into or submit from.
            return new SqlServerManagementEntityContainer();
        }
    }
}
