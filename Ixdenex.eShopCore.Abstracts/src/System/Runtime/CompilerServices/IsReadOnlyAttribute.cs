/*
 * A marker attribute with only an empty constructor and no stored data.
 */
using System;

namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute: Attribute
    {
        public IsReadOnlyAttribute()
        {
        }
    }
}
