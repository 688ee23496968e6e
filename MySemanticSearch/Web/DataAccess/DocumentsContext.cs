namespace MySemanticSearch.Web.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ServiceModel;
    using System.ServiceModel.DomainServices.Client;
    using System.ServiceModel.DomainServices.Client.ApplicationServices;
    using System.ServiceModel.Web;
    using System.Windows;
    using System.Windows.Browser;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using MySemanticSearch.Web.Model;


    /// <summary>
    /// Client context for the documents domain service. Every call carries sqlInstance, database
    /// and fileTable, so the context keeps no current store and one instance can address several.
    /// The parameterless constructor resolves the relative .svc name against the location the
    /// application was loaded from, so that name must match the service's endpoint path. Queries
    /// fill Documents; invoke operations return plain values and leave Documents alone. All
    /// operations complete asynchronously.
    /// </summary>
    public sealed class DocumentsContext : DomainContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsContext"/> class.
        /// </summary>
        public DocumentsContext() : 
                this(new WebDomainClient<IDocumentsServiceContract>(new System.Uri("MySemanticSearch-Web-DataAccess-DocumentsService.svc", System.UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsContext"/> class with the
        /// specified service URI.
        /// </summary>
        /// <param name="serviceUri">URI of the domain service.</param>
        public DocumentsContext(System.Uri serviceUri) : 
                this(new WebDomainClient<IDocumentsServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentsContext"/> class with the
        /// specified <see cref="DomainClient"/> instance.
        /// </summary>
        /// <param name="domainClient">
        /// The <see cref="DomainClient"/> instance used for communication with the server.
        /// </param>
        public DocumentsContext(DomainClient domainClient) : 
                base(domainClient)
        {
        }

        /// <summary>
        /// Gets the set of <see cref="Document"/> entities.
        /// </summary>
        public EntitySet<Document> Documents
        {
            get
            {
                // This returns the same set instance on every get, taken from the container built
                // in CreateEntityContainer.
                return this.EntityContainer.GetEntitySet<Document>();
            }
        }

        /// <summary>
        /// Gets the <see cref="EntityQuery{TEntity}"/> instance that represents a query for
        /// <see cref="Document"/> entities using the 'GetDocuments' query.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetDocuments' query.</param>
        /// <param name="database">The 'database' parameter of the 'GetDocuments' query.</param>
        /// <param name="filetable">The 'filetable' parameter of the 'GetDocuments' query.</param>
        public EntityQuery<Document> GetDocumentsQuery(string sqlInstance, string database, string filetable)
        {
            // Keys are the contract's parameter names, and values are sent as given.
            // Dictionary.Add throws on a repeated key, so each parameter appears exactly once.
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            // The key is spelled "filetable" in lower case because it must equal the parameter
            // name on BeginGetDocuments. GetSearchResults and the invoke operations use
            // "fileTable" instead, so keys copied between methods must keep each contract's own
            // spelling.
            parameters.Add("filetable", filetable);
            // ValidateMethod is given this client method's name, "GetDocumentsQuery", while
            // CreateQuery below is given the server query name "GetDocuments". The two strings are
            // independent, so renaming this method or the service query means updating each one
            // separately. Validation runs on the client before anything is sent and throws if a
            // parameter breaks a validation rule, so invalid input never produces a request.
            this.ValidateMethod("GetDocumentsQuery", parameters);
            // hasSideEffects is false, which lets the query go out as an HTTP GET, matching the
            // WebGet attribute on BeginGetDocuments. isComposable is true, so callers may add
            // Where, OrderBy, Skip or Take to the returned query and have them applied on the
            // server. Nothing is sent until the query is handed to Load.
            return base.CreateQuery<Document>("GetDocuments", parameters, false, true);
        }

        /// <summary>
        /// Gets the <see cref="EntityQuery{TEntity}"/> instance that represents a query for
        /// <see cref="Document"/> entities using the 'GetDocumentsByTag' query.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetDocumentsByTag' query.</param>
        /// <param name="database">The 'database' parameter of the 'GetDocumentsByTag' query.</param>
        /// <param name="filetable">The 'filetable' parameter of the 'GetDocumentsByTag' query.</param>
        /// <param name="tag">The 'tag' parameter of the 'GetDocumentsByTag' query.</param>
        public EntityQuery<Document> GetDocumentsByTagQuery(string sqlInstance, string database, string filetable, string tag)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            // The lower-case "filetable" matches the parameter name on BeginGetDocumentsByTag.
            parameters.Add("filetable", filetable);
            parameters.Add("tag", tag);
            this.ValidateMethod("GetDocumentsByTagQuery", parameters);
            // The flags are the same as for GetDocuments: a GET with no side effects, composable
            // on the server. The tag string is passed through unchanged; nothing here checks it
            // for null or emptiness.
            return base.CreateQuery<Document>("GetDocumentsByTag", parameters, false, true);
        }

        /// <summary>
        /// Gets the <see cref="EntityQuery{TEntity}"/> instance that represents a query for
        /// <see cref="Document"/> entities using the 'GetSearchResults' query.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetSearchResults' query.</param>
        /// <param name="database">The 'database' parameter of the 'GetSearchResults' query.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'GetSearchResults' query.</param>
        /// <param name="input">The 'input' parameter of the 'GetSearchResults' query.</param>
        public EntityQuery<Document> GetSearchResultsQuery(string sqlInstance, string database, string fileTable, string input)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            // Unlike GetDocuments and GetDocumentsByTag, this key is "fileTable" with a capital T,
            // as on BeginGetSearchResults.
            parameters.Add("fileTable", fileTable);
            parameters.Add("input", input);
            this.ValidateMethod("GetSearchResultsQuery", parameters);
            // Entities from this query land in the same Documents set as those from the other two
            // queries. By default, Load adds to what is already there instead of clearing it, so
            // stale results stay visible unless the caller asks otherwise.
            return base.CreateQuery<Document>("GetSearchResults", parameters, false, true);
        }

        /// <summary>
        /// Invokes the DeleteDocument operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'DeleteDocument' operation.</param>
        /// <param name="database">The 'database' parameter of the 'DeleteDocument' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'DeleteDocument' operation.</param>
        /// <param name="docId">The 'docId' parameter of the 'DeleteDocument' operation.</param>
        /// <param name="callback">Callback method to invoke on operation completion.</param>
        /// <param name="userState">State to be passed back to the callback method. </param>
        public InvokeOperation<bool> DeleteDocument(string sqlInstance, string database, string fileTable, string docId, Action<InvokeOperation<bool>> callback, object userState)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            parameters.Add("docId", docId);
            this.ValidateMethod("DeleteDocument", parameters);
            // hasSideEffects is true, so this goes out as a POST; BeginDeleteDocument carries no
            // WebGet attribute. The Boolean result arrives later through the callback or the
            // Completed event, not on return. A delete on the server leaves the local Documents
            // set unchanged; load a query again to drop the removed entity.
            return this.InvokeOperation<bool>("DeleteDocument", typeof(bool), parameters, true, callback, userState);
        }

        /// <summary>
        /// Invokes the DeleteDocument operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'DeleteDocument' operation.</param>
        /// <param name="database">The 'database' parameter of the 'DeleteDocument' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'DeleteDocument' operation.</param>
        /// <param name="docId">The 'docId' parameter of the 'DeleteDocument' operation.</param>
        public InvokeOperation<bool> DeleteDocument(string sqlInstance, string database, string fileTable, string docId)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            parameters.Add("docId", docId);
            this.ValidateMethod("DeleteDocument", parameters);
            // The cast relies on the base building the operation from the typeof(bool) argument.
            // The declared return type, the typeof and the bool returned by EndDeleteDocument must
            // all agree, or the cast fails at run time. With no callback, completion is observed
            // through the returned operation's Completed event.
            return ((InvokeOperation<bool>)(this.InvokeOperation("DeleteDocument", typeof(bool), parameters, true, null, null)));
        }

        /// <summary>
        /// Invokes the DownloadDocument operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'DownloadDocument' operation.</param>
        /// <param name="database">The 'database' parameter of the 'DownloadDocument' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'DownloadDocument' operation.</param>
        /// <param name="docId">The 'docId' parameter of the 'DownloadDocument' operation.</param>
        /// <param name="callback">Callback method to invoke on operation completion.</param>
        /// <param name="userState">State to be passed back to the callback method. </param>
        public InvokeOperation<byte[]> DownloadDocument(string sqlInstance, string database, string fileTable, string docId, Action<InvokeOperation<byte[]>> callback, object userState)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            parameters.Add("docId", docId);
            this.ValidateMethod("DownloadDocument", parameters);
            // The file contents come back as one byte array in the reply, so the whole document is
            // held in memory once the operation completes. This is sent as a POST even though it
            // only reads data, because hasSideEffects is true.
            return this.InvokeOperation<byte[]>("DownloadDocument", typeof(byte[]), parameters, true, callback, userState);
        }

        /// <summary>
        /// Invokes the DownloadDocument operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'DownloadDocument' operation.</param>
        /// <param name="database">The 'database' parameter of the 'DownloadDocument' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'DownloadDocument' operation.</param>
        /// <param name="docId">The 'docId' parameter of the 'DownloadDocument' operation.</param>
        public InvokeOperation<byte[]> DownloadDocument(string sqlInstance, string database, string fileTable, string docId)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            parameters.Add("docId", docId);
            this.ValidateMethod("DownloadDocument", parameters);
            // The same cast rule applies here: typeof(byte[]), InvokeOperation<byte[]> and
            // EndDownloadDocument must name the same type.
            return ((InvokeOperation<byte[]>)(this.InvokeOperation("DownloadDocument", typeof(byte[]), parameters, true, null, null)));
        }

        /// <summary>
        /// Invokes the GetTags operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetTags' operation.</param>
        /// <param name="database">The 'database' parameter of the 'GetTags' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'GetTags' operation.</param>
        /// <param name="tagCount">The 'tagCount' parameter of the 'GetTags' operation.</param>
        /// <param name="callback">Callback method to invoke on operation completion.</param>
        /// <param name="userState">State to be passed back to the callback method. </param>
        public InvokeOperation<System.Collections.Generic.Dictionary<string, double>> GetTags(string sqlInstance, string database, string fileTable, int tagCount, Action<InvokeOperation<System.Collections.Generic.Dictionary<string, double>>> callback, object userState)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            // tagCount is boxed into the object-valued dictionary. Nothing in this class limits
            // its range, so zero or negative values reach the service as given.
            parameters.Add("tagCount", tagCount);
            this.ValidateMethod("GetTags", parameters);
            // The type named in typeof must stay identical to the return type of EndGetTags and to
            // the declared InvokeOperation type.
            return this.InvokeOperation<System.Collections.Generic.Dictionary<string, double>>("GetTags", typeof(System.Collections.Generic.Dictionary<string, double>), parameters, true, callback, userState);
        }

        /// <summary>
        /// Invokes the GetTags operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetTags' operation.</param>
        /// <param name="database">The 'database' parameter of the 'GetTags' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'GetTags' operation.</param>
        /// <param name="tagCount">The 'tagCount' parameter of the 'GetTags' operation.</param>
        public InvokeOperation<System.Collections.Generic.Dictionary<string, double>> GetTags(string sqlInstance, string database, string fileTable, int tagCount)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            parameters.Add("tagCount", tagCount);
            this.ValidateMethod("GetTags", parameters);
            // The cast depends on the typeof argument naming Dictionary<string, double>, the same
            // type EndGetTags returns.
            return ((InvokeOperation<System.Collections.Generic.Dictionary<string, double>>)(this.InvokeOperation("GetTags", typeof(System.Collections.Generic.Dictionary<string, double>), parameters, true, null, null)));
        }

        /// <summary>
        /// Invokes the GetTagsForDocuments operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetTagsForDocuments' operation.</param>
        /// <param name="database">The 'database' parameter of the 'GetTagsForDocuments' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'GetTagsForDocuments' operation.</param>
        /// <param name="docIds">The 'docIds' parameter of the 'GetTagsForDocuments' operation.</param>
        /// <param name="tagCount">The 'tagCount' parameter of the 'GetTagsForDocuments' operation.</param>
        /// <param name="callback">Callback method to invoke on operation completion.</param>
        /// <param name="userState">State to be passed back to the callback method. </param>
        public InvokeOperation<System.Collections.Generic.Dictionary<string, double>> GetTagsForDocuments(string sqlInstance, string database, string fileTable, System.Collections.Generic.IEnumerable<string> docIds, int tagCount, Action<InvokeOperation<System.Collections.Generic.Dictionary<string, double>>> callback, object userState)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            // docIds is stored as the IEnumerable the caller passed. Nothing here checks it for
            // null or emptiness before validation and sending.
            parameters.Add("docIds", docIds);
            parameters.Add("tagCount", tagCount);
            this.ValidateMethod("GetTagsForDocuments", parameters);
            // GetTagsForDocuments returns the same dictionary shape as GetTags, so both can feed
            // the same consumer. It is also sent as a POST.
            return this.InvokeOperation<System.Collections.Generic.Dictionary<string, double>>("GetTagsForDocuments", typeof(System.Collections.Generic.Dictionary<string, double>), parameters, true, callback, userState);
        }

        /// <summary>
        /// Invokes the GetTagsForDocuments operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetTagsForDocuments' operation.</param>
        /// <param name="database">The 'database' parameter of the 'GetTagsForDocuments' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'GetTagsForDocuments' operation.</param>
        /// <param name="docIds">The 'docIds' parameter of the 'GetTagsForDocuments' operation.</param>
        /// <param name="tagCount">The 'tagCount' parameter of the 'GetTagsForDocuments' operation.</param>
        public InvokeOperation<System.Collections.Generic.Dictionary<string, double>> GetTagsForDocuments(string sqlInstance, string database, string fileTable, System.Collections.Generic.IEnumerable<string> docIds, int tagCount)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            parameters.Add("docIds", docIds);
            parameters.Add("tagCount", tagCount);
            this.ValidateMethod("GetTagsForDocuments", parameters);
            return ((InvokeOperation<System.Collections.Generic.Dictionary<string, double>>)(this.InvokeOperation("GetTagsForDocuments", typeof(System.Collections.Generic.Dictionary<string, double>), parameters, true, null, null)));
        }

        /// <summary>
        /// Invokes the UploadDocument operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'UploadDocument' operation.</param>
        /// <param name="database">The 'database' parameter of the 'UploadDocument' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'UploadDocument' operation.</param>
        /// <param name="stream">The 'stream' parameter of the 'UploadDocument' operation.</param>
        /// <param name="fileName">The 'fileName' parameter of the 'UploadDocument' operation.</param>
        /// <param name="callback">Callback method to invoke on operation completion.</param>
        /// <param name="userState">State to be passed back to the callback method. </param>
        public InvokeOperation<bool> UploadDocument(string sqlInstance, string database, string fileTable, byte[] stream, string fileName, Action<InvokeOperation<bool>> callback, object userState)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            // The whole file travels as one byte array in a single request. Its size is therefore
            // bounded by the service's message limits, not by anything in this class.
            parameters.Add("stream", stream);
            parameters.Add("fileName", fileName);
            this.ValidateMethod("UploadDocument", parameters);
            // A successful upload does not add an entity to Documents; load a query again to see
            // the new document.
            return this.InvokeOperation<bool>("UploadDocument", typeof(bool), parameters, true, callback, userState);
        }

        /// <summary>
        /// Invokes the UploadDocument operation.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'UploadDocument' operation.</param>
        /// <param name="database">The 'database' parameter of the 'UploadDocument' operation.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'UploadDocument' operation.</param>
        /// <param name="stream">The 'stream' parameter of the 'UploadDocument' operation.</param>
        /// <param name="fileName">The 'fileName' parameter of the 'UploadDocument' operation.</param>
        public InvokeOperation<bool> UploadDocument(string sqlInstance, string database, string fileTable, byte[] stream, string fileName)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            parameters.Add("fileTable", fileTable);
            parameters.Add("stream", stream);
            parameters.Add("fileName", fileName);
            this.ValidateMethod("UploadDocument", parameters);
            // As with the other invoke overloads without a callback, the cast relies on
            // typeof(bool) matching InvokeOperation<bool>.
            return ((InvokeOperation<bool>)(this.InvokeOperation("UploadDocument", typeof(bool), parameters, true, null, null)));
        }
        
        /// <summary>
        /// The base calls this to build the context's container. The sets created there are the
        /// only ones the context can hold, and GetEntitySet for any other entity type throws.
        /// </summary>
        protected override EntityContainer CreateEntityContainer()
        {
            return new DocumentsContextEntityContainer();
        }

        /// <summary>
        /// Contains the service operation contract for the DocumentsServiceContract domain service.
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface IDocumentsServiceContract
        {
            /// <summary>
            /// Begins an invocation of the DeleteDocument operation.
            /// </summary>
            /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'DeleteDocument' operation.</param>
            /// <param name="database">The 'database' parameter of the 'DeleteDocument' operation.</param>
            /// <param name="fileTable">The 'fileTable' parameter of the 'DeleteDocument' operation.</param>
            /// <param name="docId">The 'docId' parameter of the 'DeleteDocument' operation.</param>
            /// <param name="callback">Callback method to invoke on completion.</param>
            /// <param name="asyncState">Callback state parameter.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> that represents the initiation of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DocumentsService/DeleteDocument", ReplyAction="http://tempuri.org/DocumentsService/DeleteDocumentResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/DocumentsService/DeleteDocumentDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginDeleteDocument(string sqlInstance, string database, string fileTable, string docId, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous DeleteDocument invocation.
            /// </summary>
            /// <param name="result">The <see cref="System.IAsyncResult"/> instance returned by the call to BeginDeleteDocument.</param>
            bool EndDeleteDocument(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an invocation of the DownloadDocument operation.
            /// </summary>
            /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'DownloadDocument' operation.</param>
            /// <param name="database">The 'database' parameter of the 'DownloadDocument' operation.</param>
            /// <param name="fileTable">The 'fileTable' parameter of the 'DownloadDocument' operation.</param>
            /// <param name="docId">The 'docId' parameter of the 'DownloadDocument' operation.</param>
            /// <param name="callback">Callback method to invoke on completion.</param>
            /// <param name="asyncState">Callback state parameter.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> that represents the initiation of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DocumentsService/DownloadDocument", ReplyAction="http://tempuri.org/DocumentsService/DownloadDocumentResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/DocumentsService/DownloadDocumentDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginDownloadDocument(string sqlInstance, string database, string fileTable, string docId, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous DownloadDocument invocation.
            /// </summary>
            /// <param name="result">The <see cref="System.IAsyncResult"/> instance returned by the call to BeginDownloadDocument.</param>
            byte[] EndDownloadDocument(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous operation to return query results.
            /// </summary>
            /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetDocuments' query.</param>
            /// <param name="database">The 'database' parameter of the 'GetDocuments' query.</param>
            /// <param name="filetable">The 'filetable' parameter of the 'GetDocuments' query.</param>
            /// <param name="callback">Callback method to invoke on operation completion.</param>
            /// <param name="asyncState">State to be passed back to the callback method. </param>
            /// <returns>An <see cref="IAsyncResult"/> object that can be used to track the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DocumentsService/GetDocuments", ReplyAction="http://tempuri.org/DocumentsService/GetDocumentsResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/DocumentsService/GetDocumentsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetDocuments(string sqlInstance, string database, string filetable, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes an asynchronous query operation.
            /// </summary>
            /// <param name="result">The <see cref="IAsyncResult"/> instance returned by the call to BeginGetDocuments.</param>
            System.ServiceModel.DomainServices.Client.QueryResult<MySemanticSearch.Web.Model.Document> EndGetDocuments(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous operation to return query results.
            /// </summary>
            /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetDocumentsByTag' query.</param>
            /// <param name="database">The 'database' parameter of the 'GetDocumentsByTag' query.</param>
            /// <param name="filetable">The 'filetable' parameter of the 'GetDocumentsByTag' query.</param>
            /// <param name="tag">The 'tag' parameter of the 'GetDocumentsByTag' query.</param>
            /// <param name="callback">Callback method to invoke on operation completion.</param>
            /// <param name="asyncState">State to be passed back to the callback method. </param>
            /// <returns>An <see cref="IAsyncResult"/> object that can be used to track the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DocumentsService/GetDocumentsByTag", ReplyAction="http://tempuri.org/DocumentsService/GetDocumentsByTagResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/DocumentsService/GetDocumentsByTagDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetDocumentsByTag(string sqlInstance, string database, string filetable, string tag, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes an asynchronous query operation.
            /// </summary>
            /// <param name="result">The <see cref="IAsyncResult"/> instance returned by the call to BeginGetDocumentsByTag.</param>
            System.ServiceModel.DomainServices.Client.QueryResult<MySemanticSearch.Web.Model.Document> EndGetDocumentsByTag(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an asynchronous operation to return query results.
            /// </summary>
            /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetSearchResults' query.</param>
            /// <param name="database">The 'database' parameter of the 'GetSearchResults' query.</param>
            /// <param name="fileTable">The 'fileTable' parameter of the 'GetSearchResults' query.</param>
            /// <param name="input">The 'input' parameter of the 'GetSearchResults' query.</param>
            /// <param name="callback">Callback method to invoke on operation completion.</param>
            /// <param name="asyncState">State to be passed back to the callback method. </param>
            /// <returns>An <see cref="IAsyncResult"/> object that can be used to track the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DocumentsService/GetSearchResults", ReplyAction="http://tempuri.org/DocumentsService/GetSearchResultsResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/DocumentsService/GetSearchResultsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetSearchResults(string sqlInstance, string database, string fileTable, string input, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes an asynchronous query operation.
            /// </summary>
            /// <param name="result">The <see cref="IAsyncResult"/> instance returned by the call to BeginGetSearchResults.</param>
            System.ServiceModel.DomainServices.Client.QueryResult<MySemanticSearch.Web.Model.Document> EndGetSearchResults(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an invocation of the GetTags operation.
            /// </summary>
            /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetTags' operation.</param>
            /// <param name="database">The 'database' parameter of the 'GetTags' operation.</param>
            /// <param name="fileTable">The 'fileTable' parameter of the 'GetTags' operation.</param>
            /// <param name="tagCount">The 'tagCount' parameter of the 'GetTags' operation.</param>
            /// <param name="callback">Callback method to invoke on completion.</param>
            /// <param name="asyncState">Callback state parameter.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> that represents the initiation of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DocumentsService/GetTags", ReplyAction="http://tempuri.org/DocumentsService/GetTagsResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/DocumentsService/GetTagsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetTags(string sqlInstance, string database, string fileTable, int tagCount, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous GetTags invocation.
            /// </summary>
            /// <param name="result">The <see cref="System.IAsyncResult"/> instance returned by the call to BeginGetTags.</param>
            System.Collections.Generic.Dictionary<string, double> EndGetTags(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an invocation of the GetTagsForDocuments operation.
            /// </summary>
            /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetTagsForDocuments' operation.</param>
            /// <param name="database">The 'database' parameter of the 'GetTagsForDocuments' operation.</param>
            /// <param name="fileTable">The 'fileTable' parameter of the 'GetTagsForDocuments' operation.</param>
            /// <param name="docIds">The 'docIds' parameter of the 'GetTagsForDocuments' operation.</param>
            /// <param name="tagCount">The 'tagCount' parameter of the 'GetTagsForDocuments' operation.</param>
            /// <param name="callback">Callback method to invoke on completion.</param>
            /// <param name="asyncState">Callback state parameter.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> that represents the initiation of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DocumentsService/GetTagsForDocuments", ReplyAction="http://tempuri.org/DocumentsService/GetTagsForDocumentsResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/DocumentsService/GetTagsForDocumentsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginGetTagsForDocuments(string sqlInstance, string database, string fileTable, System.Collections.Generic.IEnumerable<string> docIds, int tagCount, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous GetTagsForDocuments invocation.
            /// </summary>
            /// <param name="result">The <see cref="System.IAsyncResult"/> instance returned by the call to BeginGetTagsForDocuments.</param>
            System.Collections.Generic.Dictionary<string, double> EndGetTagsForDocuments(System.IAsyncResult result);
            
            /// <summary>
            /// Begins an invocation of the UploadDocument operation.
            /// </summary>
            /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'UploadDocument' operation.</param>
            /// <param name="database">The 'database' parameter of the 'UploadDocument' operation.</param>
            /// <param name="fileTable">The 'fileTable' parameter of the 'UploadDocument' operation.</param>
            /// <param name="stream">The 'stream' parameter of the 'UploadDocument' operation.</param>
            /// <param name="fileName">The 'fileName' parameter of the 'UploadDocument' operation.</param>
            /// <param name="callback">Callback method to invoke on completion.</param>
            /// <param name="asyncState">Callback state parameter.</param>
            /// <returns>An <see cref="System.IAsyncResult"/> that represents the initiation of the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/DocumentsService/UploadDocument", ReplyAction="http://tempuri.org/DocumentsService/UploadDocumentResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/DocumentsService/UploadDocumentDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            System.IAsyncResult BeginUploadDocument(string sqlInstance, string database, string fileTable, byte[] stream, string fileName, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Ends an asynchronous UploadDocument invocation.
            /// </summary>
            /// <param name="result">The <see cref="System.IAsyncResult"/> instance returned by the call to BeginUploadDocument.</param>
            bool EndUploadDocument(System.IAsyncResult result);
        }
        
        /// <summary>
        /// Implements the EntityContainer for this DomainContext.
        /// </summary>
        internal sealed class DocumentsContextEntityContainer : EntityContainer
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="DocumentsContextEntityContainer"/> class.
            /// </summary>
            public DocumentsContextEntityContainer()
            {
                // EntitySetOperations.None makes this set read-only on the client. Adding,
                // removing or editing a Document through it is rejected, so changes to stored
                // documents go only through the DeleteDocument and UploadDocument invoke
                // operations.
                this.CreateEntitySet<Document>(EntitySetOperations.None);
            }
        }
    }
}
