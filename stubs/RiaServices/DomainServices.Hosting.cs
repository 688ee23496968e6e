// Stand-in for WCF RIA Services V1.0 SP2 (System.ServiceModel.DomainServices.Hosting), which no
// package registry serves: the attribute that exposes a domain service to the Silverlight client.
namespace System.ServiceModel.DomainServices.Hosting
{
    /// <summary>
    /// Marks a domain service as reachable from the client.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EnableClientAccessAttribute : Attribute
    {
    }
}
