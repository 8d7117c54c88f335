/*
 * Holds nullability flags as bytes for the targets allowed in its usage. A caller can pass a
 * single flag or an array of flags.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Property | System.AttributeTargets.Field | System.AttributeTargets.Event | System.AttributeTargets.Parameter | System.AttributeTargets.ReturnValue | System.AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed partial class NullableAttribute : System.Attribute
    {
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte flag)
        {
            // Wraps the single flag in a one-element array, so both constructors store the flags
            // in the same form.
            this.NullableFlags = new byte[1] { flag };
        }

        public NullableAttribute(byte[] flags)
        {
            this.NullableFlags = flags;
        }
    }
}
