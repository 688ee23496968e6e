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
    /// Client context for the related-documents service. It has its own container, separate from
    /// DocumentsContext's, so a Document loaded through both exists as two unrelated instances. The
    /// parameterless constructor resolves the relative .svc name against the location the
    /// application was loaded from.
    /// </summary>
    public sealed class RelatedDocumentsContext : DomainContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedDocumentsContext"/> class.
        /// </summary>
        public RelatedDocumentsContext() : 
                this(new WebDomainClient<IRelatedDocumentsServiceContract>(new System.Uri("MySemanticSearch-Web-DataAccess-RelatedDocumentsService.svc", System.UriKind.Relative)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedDocumentsContext"/> class with
        /// the specified service URI.
        /// </summary>
        /// <param name="serviceUri">URI of the domain service.</param>
        public RelatedDocumentsContext(System.Uri serviceUri) : 
                this(new WebDomainClient<IRelatedDocumentsServiceContract>(serviceUri))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RelatedDocumentsContext"/> class with the
        /// specified <see cref="DomainClient"/> instance.
        /// </summary>
        /// <param name="domainClient">
        /// The <see cref="DomainClient"/> instance used for communication with the server.
        /// </param>
        public RelatedDocumentsContext(DomainClient domainClient) : 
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
                // This returns the same set on every get. Successive loads add to it unless Load
                // is told otherwise.
                return this.EntityContainer.GetEntitySet<Document>();
            }
        }

        /// <summary>
        /// Gets the <see cref="EntityQuery{TEntity}"/> instance that represents a query for
        /// <see cref="Document"/> entities using the 'GetRelatedDocuments' query.
        /// </summary>
        /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetRelatedDocuments' query.</param>
        /// <param name="database">The 'database' parameter of the 'GetRelatedDocuments' query.</param>
        /// <param name="fileTable">The 'fileTable' parameter of the 'GetRelatedDocuments' query.</param>
        /// <param name="docId">The 'docId' parameter of the 'GetRelatedDocuments' query.</param>
        public EntityQuery<Document> GetRelatedDocumentsQuery(string sqlInstance, string database, string fileTable, string docId)
        {
            System.Collections.Generic.Dictionary<string, object> parameters = new System.Collections.Generic.Dictionary<string, object>();
            parameters.Add("sqlInstance", sqlInstance);
            parameters.Add("database", database);
            // The capital-T "fileTable" matches BeginGetRelatedDocuments; keys must equal the
            // contract parameter names.
            parameters.Add("fileTable", fileTable);
            parameters.Add("docId", docId);
            // ValidateMethod takes this method's name, "GetRelatedDocumentsQuery", while
            // CreateQuery takes the server query name "GetRelatedDocuments". The two change
            // independently.
            this.ValidateMethod("GetRelatedDocumentsQuery", parameters);
            // This is not a side-effect query, so it goes out as a GET matching the WebGet
            // attribute. Because it is composable, filtering and paging added by the caller run on
            // the server.
            return base.CreateQuery<Document>("GetRelatedDocuments", parameters, false, true);
        }

        protected override EntityContainer CreateEntityContainer()
        {
            return new RelatedDocumentsContextEntityContainer();
        }

        /// <summary>
        /// Contains the service operation contract for the RelatedDocumentsServiceContract domain service.
        /// </summary>
        [System.ServiceModel.ServiceContractAttribute()]
        public interface IRelatedDocumentsServiceContract
        {
            /// <summary>
            /// Begins an asynchronous operation to return query results.
            /// </summary>
            /// <param name="sqlInstance">The 'sqlInstance' parameter of the 'GetRelatedDocuments' query.</param>
            /// <param name="database">The 'database' parameter of the 'GetRelatedDocuments' query.</param>
            /// <param name="fileTable">The 'fileTable' parameter of the 'GetRelatedDocuments' query.</param>
            /// <param name="docId">The 'docId' parameter of the 'GetRelatedDocuments' query.</param>
            /// <param name="callback">Callback method to invoke on operation completion.</param>
            /// <param name="asyncState">State to be passed back to the callback method. </param>
            /// <returns>An <see cref="IAsyncResult"/> object that can be used to track the asynchronous operation.</returns>
            [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/RelatedDocumentsService/GetRelatedDocuments", ReplyAction="http://tempuri.org/RelatedDocumentsService/GetRelatedDocumentsResponse")]
            [System.ServiceModel.FaultContractAttribute(typeof(System.ServiceModel.DomainServices.Client.DomainServiceFault), Action="http://tempuri.org/RelatedDocumentsService/GetRelatedDocumentsDomainServiceFault", Name="DomainServiceFault", Namespace="DomainServices")]
            [System.ServiceModel.Web.WebGetAttribute()]
            System.IAsyncResult BeginGetRelatedDocuments(string sqlInstance, string database, string fileTable, string docId, System.AsyncCallback callback, object asyncState);
            
            /// <summary>
            /// Completes an asynchronous query operation.
            /// </summary>
            /// <param name="result">The <see cref="IAsyncResult"/> instance returned by the call to BeginGetRelatedDocuments.</param>
            System.ServiceModel.DomainServices.Client.QueryResult<MySemanticSearch.Web.Model.Document> EndGetRelatedDocuments(System.IAsyncResult result);
        }
        
        /// <summary>
        /// Implements the EntityContainer for this DomainContext.
        /// </summary>
        internal sealed class RelatedDocumentsContextEntityContainer : EntityContainer
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="RelatedDocumentsContextEntityContainer"/> class.
            /// </summary>
            public RelatedDocumentsContextEntityContainer()
            {
                // With EntitySetOperations.None, Documents here can only be filled by loading
                // GetRelatedDocumentsQuery; adds, removals and edits are rejected.
                this.CreateEntitySet<Document>(EntitySetOperations.None);
            }
        }
    }
}
