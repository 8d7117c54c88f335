/*
 * Applies fixed concurrency limits to a WCF service. The constructor builds a throttling behavior
 * from its three arguments, and when the host applies dispatch behaviors it adds that behavior or
 * copies its limits onto one already present.
 */
using System;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.Collections.ObjectModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;

namespace CylaNex.Service {
    public class ServiceThrottlingAttribute : Attribute, IServiceBehavior {
        ServiceThrottlingBehavior throttle;
        public ServiceThrottlingAttribute(int maxConcurrentCalls, int maxConcurrentInstances, int maxConcurrentSessions) {
            throttle = new ServiceThrottlingBehavior();
            throttle.MaxConcurrentCalls = maxConcurrentCalls;
            throttle.MaxConcurrentInstances = maxConcurrentInstances;
            throttle.MaxConcurrentSessions = maxConcurrentSessions;
        }

        /// <summary>
        /// Adds no binding parameters; the throttle needs none.
        /// </summary>
        void IServiceBehavior.AddBindingParameters(ServiceDescription erviceDescription, ServiceHostBase serviceHostBase, Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters) { }

        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) {
            ServiceThrottlingBehavior st = serviceDescription.Behaviors.Find<ServiceThrottlingBehavior>();
            // Adding a second throttling behavior would duplicate the type in the collection, so
            // an existing one is updated in place instead.
            if (st == null) {
                serviceDescription.Behaviors.Add(throttle);
            } else {
                st.MaxConcurrentCalls = throttle.MaxConcurrentCalls;
                st.MaxConcurrentInstances = throttle.MaxConcurrentInstances;
                st.MaxConcurrentSessions = throttle.MaxConcurrentSessions;
            }
        }

        /// <summary>
        /// No validation is performed.
        /// </summary>
        void IServiceBehavior.Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }
    }
}
