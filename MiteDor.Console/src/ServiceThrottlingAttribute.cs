/*
 * A WCF service behavior that, placed on a service class, copies three fixed limits into the
 * throttle of each channel dispatcher when the host applies dispatch behaviors. The constructor
 * sets the limits once and they cannot be changed afterward. The binding-parameter and validation
 * hooks do nothing, so the only effect comes from ApplyDispatchBehavior.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace MiteDor.Console
{
    /// <summary>
    /// Sets the host's throttle (concurrent calls, instances, sessions) from the service class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    public class ServiceThrottlingAttribute : Attribute, IServiceBehavior
    {
        /// <summary>
        /// The arguments are limits applied per dispatcher; for example, (100, 100, 100) caps
        /// calls, instances and sessions at 100 each on every channel dispatcher.
        /// </summary>
        public ServiceThrottlingAttribute(int maxConcurrentCalls, int maxConcurrentInstances, int maxConcurrentSessions)
        {
            MaxConcurrentCalls = maxConcurrentCalls;
            MaxConcurrentInstances = maxConcurrentInstances;
            MaxConcurrentSessions = maxConcurrentSessions;
        }

        public int MaxConcurrentCalls { get; }
        public int MaxConcurrentInstances { get; }
        public int MaxConcurrentSessions { get; }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            // ChannelDispatchers holds ChannelDispatcherBase items, so each one is cast before its
            // throttle can be reached.
            foreach (ChannelDispatcherBase dispatcherBase in serviceHostBase.ChannelDispatchers)
            {
                var throttle = (dispatcherBase as ChannelDispatcher)?.ServiceThrottle;
                // Items that are not a ChannelDispatcher, or that have no throttle, are skipped
                // rather than treated as an error.
                if (throttle == null) continue;
                // The three values are written as given, with no range check in this class.
                throttle.MaxConcurrentCalls = MaxConcurrentCalls;
                throttle.MaxConcurrentInstances = MaxConcurrentInstances;
                throttle.MaxConcurrentSessions = MaxConcurrentSessions;
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
