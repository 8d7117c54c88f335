namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Custom type defined for compatibility on .NET Framework only
    /// </summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>
        /// Records the ref safety rules version the module was compiled under; read by the
        /// compiler, not at runtime.
        /// </summary>
        public readonly int Version;

        public RefSafetyRulesAttribute(int version) => Version = version;
    }
}
