namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Custom type defined for compatibility on .NET Framework only
    /// </summary>
    internal sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
