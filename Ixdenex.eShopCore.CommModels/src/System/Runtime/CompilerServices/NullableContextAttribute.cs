namespace System.Runtime.CompilerServices
{
    using global::System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Customized version of https://github.com/dotnet/roslyn/blob/master/src/Compilers/CSharp/Portable/Utilities/NullableAttributes.cs
    /// specific to our needs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        // Applies to symbols with one of the following types: class, struct, delegate, interface, method.
        // For array types, this attribute applies to the array element type.
        // For generic types, this attribute applies to the type arguments in left-to-right order.
        // Attribute is elided if value is 0.
        public readonly byte Flag;

        /// <summary>
        /// Flag sets the default nullability for all members inside the annotated symbol.
        /// </summary>
        public NullableContextAttribute(byte flag)
        {
            Flag = flag;
        }
    }
}
