/*
 * Attribute that, when placed on a WCF service, makes the host route unhandled errors to an error
 * handler of the type given to its constructor. During `ApplyDispatchBehavior` it creates one
 * instance of that type and registers it with every channel dispatcher of the host. `Validate` and
 * `AddBindingParameters` are left empty.
 */
using System;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Collections.ObjectModel;

namespace Ixdenex.MiddleWare.Service.BLL
{
    public class WCF_ExceptionBehaviourAttribute : Attribute, IServiceBehavior
    {
        /// <summary>
        /// The handler type is kept here and only instantiated when the host applies dispatch
        /// behaviors.
        /// </summary>
        private readonly Type _errorHandlerType;

        public WCF_ExceptionBehaviourAttribute(Type errorHandlerType)
        {
            _errorHandlerType = errorHandlerType;
        }

        #region IServiceBehavior Members

        public void Validate(ServiceDescription description, ServiceHostBase serviceHostBase)
        {
        }

        public void AddBindingParameters(ServiceDescription description, ServiceHostBase serviceHostBase,
                                         Collection<ServiceEndpoint> endpoints, BindingParameterCollection parameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription description, ServiceHostBase serviceHostBase)
        {
            IErrorHandler errorHandler;

            // A single instance is shared by all dispatchers. The type needs a public
            // parameterless constructor, and the cast throws if it does not implement
            // `IErrorHandler`.
            errorHandler = (IErrorHandler)Activator.CreateInstance(_errorHandlerType);

            foreach (ChannelDispatcherBase channelDispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                // Only `ChannelDispatcher` exposes `ErrorHandlers`, so other dispatcher kinds are
                // skipped.
                ChannelDispatcher channelDispatcher = channelDispatcherBase as ChannelDispatcher;
                if (channelDispatcher != null)
                {
                    channelDispatcher.ErrorHandlers.Add(errorHandler);
                }
            }
        }
        #endregion
    }
}
