using System;

namespace App.Interpreter
{
    /// <summary>
    /// One value on the operand stack, or an instruction's operand. A value read from a local
    /// remembers the local's index, so a call can write a changed receiver or ref argument back.
    /// The handlers name the same members in three spellings (Get/GetValue/getValue, Is*/IsOfType*/is*);
    /// each spelling below reads the same value.
    /// </summary>
    public class StackValue
    {
        private readonly object value;
        private readonly int localIndex;

        public StackValue(object value) : this(value, -1)
        {
        }

        public StackValue(object value, int localIndex)
        {
            this.value = value;
            this.localIndex = localIndex;
        }

        public object GetValue() { return value; }
        public object Get() { return value; }
        public object getValue() { return value; }

        public bool IsInt16() { return value is short; }
        public bool IsInt32() { return value is int; }
        public bool IsInt64() { return value is long; }
        public bool IsUInt16() { return value is ushort; }
        public bool IsUInt32() { return value is uint; }
        public bool IsUInt64() { return value is ulong; }
        public bool IsDouble() { return value is double; }
        public bool IsByte() { return value is byte; }
        public bool IsDecimal() { return value is decimal; }
        public bool IsSByte() { return value is sbyte; }
        public bool IsSingle() { return value is float; }
        public bool IsChar() { return value is char; }
        public bool IsBoolean() { return value is bool; }

        /// <summary>
        /// Any of the numeric types above, char included.
        /// </summary>
        public bool IsNumeric()
        {
            return IsInt16() || IsInt32() || IsInt64() || IsUInt16() || IsUInt32() || IsUInt64()
                || IsDouble() || IsByte() || IsDecimal() || IsSByte() || IsSingle() || IsChar();
        }

        public bool IsOfTypeBool() { return IsBoolean(); }
        public bool IsOfTypeNumber() { return IsNumeric(); }
        public bool IsOfTypeInt16() { return IsInt16(); }
        public bool IsOfTypeInt32() { return IsInt32(); }
        public bool IsOfTypeInt64() { return IsInt64(); }
        public bool IsOfTypeUShort() { return IsUInt16(); }
        public bool IsOfTypeUInt32() { return IsUInt32(); }
        /// <summary>
        /// The unsigned 64-bit test: the branch handlers unbox the value as ulong after it.
        /// </summary>
        public bool IsOfTypeLong() { return IsUInt64(); }
        public bool IsOfTypeDouble() { return IsDouble(); }
        public bool IsOfTypeByte() { return IsByte(); }
        public bool IsOfTypeDecimal() { return IsDecimal(); }
        public bool IsOfTypeSByte() { return IsSByte(); }
        public bool IsOfTypeFloat() { return IsSingle(); }
        public bool IsOfTypeChar() { return IsChar(); }

        public bool isInt16() { return IsInt16(); }
        public bool isInt32() { return IsInt32(); }
        public bool isInt64() { return IsInt64(); }
        public bool isUInt16() { return IsUInt16(); }
        public bool isUInt32() { return IsUInt32(); }
        public bool isUInt64() { return IsUInt64(); }
        public bool isDouble() { return IsDouble(); }
        public bool isByte() { return IsByte(); }
        public bool isDecimal() { return IsDecimal(); }
        public bool isSByte() { return IsSByte(); }
        public bool isSingle() { return IsSingle(); }
        public bool isChar() { return IsChar(); }

        /// <summary>
        /// 1 when the value was read from a local, else 0.
        /// </summary>
        public int isReferenceType() { return localIndex >= 0 ? 1 : 0; }

        /// <summary>
        /// The index of the local the value was read from.
        /// </summary>
        public int refType() { return localIndex; }
    }
}
