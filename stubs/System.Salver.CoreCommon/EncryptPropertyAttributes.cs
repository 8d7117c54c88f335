// Stand-in for the third-party library namespace System.Salver.CoreCommon, which no package
// registry serves: only the two marker attributes that LoginRequest names. They mark the
// properties that travel encrypted (EncryptProperty) or DES-encrypted (DESEncryptProperty);
// nothing in this suite reads them.
using System;

namespace System.Salver.CoreCommon
{
    [AttributeUsage(AttributeTargets.Property)]
    public class EncryptPropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class DESEncryptPropertyAttribute : Attribute
    {
    }
}
