/*
 * Gives the shared WebContextBase.Current as this WebContext type by casting it. The cast throws
 * if the current context is of another type.
 */
#pragma warning disable 1591

namespace MySemanticSearch {
    public sealed partial class WebContext : global::System.ServiceModel.DomainServices.Client.ApplicationServices.WebContextBase {
        
        /// <summary>
        /// Gets the current <see cref="WebContext"/> instance.
        /// </summary>
        public static new WebContext Current {
            get {
                return ((WebContext)(global::System.ServiceModel.DomainServices.Client.ApplicationServices.WebContextBase.Current));
            }
        }
    }
}

#pragma warning restore 1591
