/*
 * A WCF service behavior, applied as an attribute on a service class, that sets the concurrency
 * limits for calls, instances and sessions. The constructor stores the three limits in its own
 * ServiceThrottlingBehavior. ApplyDispatchBehavior then either adds that behavior to the service
 * description or copies the limits onto a throttling behavior already there, so the attribute's
 * values replace the existing ones.
 */
using System;
using System.ServiceModel.Description;
using System.Runtime.CompilerServices;

namespace Ixdenex.MiddleWare.Service
{
    public class ServiceThrottlingAttribute : Attribute, IServiceBehavior
    {
        /// <summary>
        /// Holds the constructor's limits; this same instance is added to the description when no
        /// throttling behavior is found.
        /// </summary>
        private ServiceThrottlingBehavior throttle;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ServiceThrottlingAttribute(int maxConcurrentCalls, int maxConcurrentInstances, int maxConcurrentSessions)
        {
            this.throttle = new ServiceThrottlingBehavior();
            this.throttle.MaxConcurrentCalls = maxConcurrentCalls;
            this.throttle.MaxConcurrentInstances = maxConcurrentInstances;
            this.throttle.MaxConcurrentSessions = maxConcurrentSessions;
        }

        /// <summary>
        /// Adds no binding parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IServiceBehavior.AddBindingParameters(ServiceDescription erviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase, System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IServiceBehavior.ApplyDispatchBehavior(ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase)
        {
            // A throttling behavior already in the description keeps its identity, and only its
            // three limits are overwritten.
            ServiceThrottlingBehavior throttle = serviceDescription.Behaviors.Find<ServiceThrottlingBehavior>();
            if (throttle == null)
            {
                serviceDescription.Behaviors.Add(this.throttle);
            }
            else
            {
                throttle.MaxConcurrentCalls = this.throttle.MaxConcurrentCalls;
                throttle.MaxConcurrentInstances = this.throttle.MaxConcurrentInstances;
                throttle.MaxConcurrentSessions = this.throttle.MaxConcurrentSessions;
            }
        }

        /// <summary>
        /// Performs no checks of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void IServiceBehavior.Validate(ServiceDescription serviceDescription, System.ServiceModel.ServiceHostBase serviceHostBase)
        {
        }
    }
}
