/*
 * Defines an attribute, allowed several times on classes and properties, that stores one Type
 * given at construction and exposes it read-only.
 */
using System;

namespace TelroVo.Service.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    class ServiceInstanceAttribute : Attribute
    {
        public ServiceInstanceAttribute(Type instanceType)
        {
            this.InstanceType = instanceType;
        }

        public Type InstanceType { get; private set; }
    }
}
