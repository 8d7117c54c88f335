/*
 * A marker attribute with no members, so applying it carries meaning by presence alone.
 */
using System;

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : Attribute
    {
    }
}
