namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Custom type defined for compatibility on .NET Framework only
    /// </summary>
    internal sealed class EmbeddedAttribute : global::System.Attribute
    {
    }
}
