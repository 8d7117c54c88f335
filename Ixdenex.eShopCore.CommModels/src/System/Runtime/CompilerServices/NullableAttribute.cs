namespace System.Runtime.CompilerServices
{
    using global::System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Customized version of https://github.com/dotnet/roslyn/blob/master/src/Compilers/CSharp/Portable/Utilities/NullableAttributes.cs
    /// specific to our needs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        // This attribute can be applied to symbols with one of the following types:
        // (1) array types, in which case the flags array represents the nullability of
        //     the array element type, and can include 1 for the array itself followed
        //     by flags for the element type in left-to-right order;
        // (2) generic types, in which case the flags array represents the nullability of
        //     the type arguments in left-to-right order, and can include 0 for the type itself
        //     followed by flags for type arguments in left-to-right order; or
        // (3) a single flag representing the nullability of the (non-array non-generic) type.
        // In cases (1) and (2), flags may be elided if they are all 0.
        // Note that for (2), the flags array may also include elements of elided type arguments
        // at any arity, and nullability of type parameters at any arity.
        // The flags are same as in the general format, documented at:
        // https://github.com/dotnet/roslyn/blob/features/NullableReferenceTypes/docs/features/nullable-metadata.md
        public readonly byte[] NullableFlags;

        /// <summary>
        /// A single flag covers a non-array, non-generic type, stored as a one-element array.
        /// </summary>
        public NullableAttribute(byte flag)
        {
            NullableFlags = new byte[] { flag };
        }

        /// <summary>
        /// The array is kept as given, not copied, so the caller must not change it afterwards.
        /// </summary>
        public NullableAttribute(byte[] flags)
        {
            NullableFlags = flags;
        }
    }
}
