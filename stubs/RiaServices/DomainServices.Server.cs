// Stand-in for WCF RIA Services V1.0 SP2 (System.ServiceModel.DomainServices.Server), which no
// package registry serves and which runs only on .NET Framework under IIS. It holds only what the
// server's domain services use, plus Invoke: the part of the RIA host that calls an operation by
// name and hands its exception to the service's OnError, so that the server runs here.
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace System.ServiceModel.DomainServices.Server
{
    /// <summary>
    /// Base class of the domain services.
    /// </summary>
    public abstract class DomainService
    {
        /// <summary>
        /// Calls the named public operation as the RIA host does: an exception thrown by the operation
        /// goes to <see cref="OnError"/>; what OnError throws reaches the caller, otherwise the
        /// operation's own exception is rethrown.
        /// </summary>
        /// <param name="operationName">The name of the operation.</param>
        /// <param name="parameters">The operation's arguments.</param>
        /// <returns>The operation's result.</returns>
        public object Invoke(string operationName, params object[] parameters)
        {
            MethodInfo operation = GetType().GetMethod(operationName, BindingFlags.Public | BindingFlags.Instance);
            if (operation == null)
            {
                throw new MissingMethodException(GetType().Name, operationName);
            }

            try
            {
                return operation.Invoke(this, parameters);
            }
            catch (TargetInvocationException e)
            {
                OnError(new DomainServiceErrorInfo(e.InnerException));
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Called with the error of a failed operation.
        /// </summary>
        /// <param name="errorInfo">The error information.</param>
        protected virtual void OnError(DomainServiceErrorInfo errorInfo)
        {
        }
    }

    /// <summary>
    /// The error of a failed operation.
    /// </summary>
    public class DomainServiceErrorInfo
    {
        public DomainServiceErrorInfo(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; private set; }
    }

    /// <summary>
    /// An exception whose message the RIA host sends to the client.
    /// </summary>
    public class DomainException : Exception
    {
        public DomainException(string message)
            : base(message)
        {
        }
    }
}
