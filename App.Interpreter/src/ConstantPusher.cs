using System;

namespace App.Interpreter
{
	/// <summary>
	/// Converts the value on top of the stack to the type picked by the operand. Codes 1-4 are 8,
	/// 16, 32 and 64 bits, signed unless the unsigned flag is set. Codes 5-8 are the same widths,
	/// always unsigned. Code 9 is double, 10 is float and 11 is the empty value. Any other code
	/// pushes nothing.
	/// </summary>
	public class ConstantPusher : InstructionHandler
	{
		/// <summary>
		/// GetType is not virtual, so this returns the runtime type's name, including that of any
		/// subclass.
		/// </summary>
		public override string GetName()
		{
			return base.GetType().Name;
		}

		public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
		{
			// The operand must be a boxed int, since this is an unbox rather than a conversion.
			int num = (int)instruction.Operand.GetValue();
			StackValue a2d = vmContext.Stack.Pop();
			// Bit value 4 of Flags only affects codes 1-4. Codes 5-8 ignore it.
			bool isUnsigned = (instruction.Flags & 4u) != 0u;
			// Each check must match the boxed type exactly. The cast after it is an unbox, which
			// throws InvalidCastException for any other type, even one that would convert.
			if (a2d.IsInt16())
			{
				PushInt16(vmContext.Stack, (short)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsInt32())
			{
				PushInt32(vmContext.Stack, (int)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsInt64())
			{
				PushInt64(vmContext.Stack, (long)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsUInt16())
			{
				PushUInt16(vmContext.Stack, (ushort)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsUInt32())
			{
				PushUInt32(vmContext.Stack, (uint)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsUInt64())
			{
				PushUInt64(vmContext.Stack, (ulong)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsDouble())
			{
				PushDouble(vmContext.Stack, (double)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsByte())
			{
				PushByte(vmContext.Stack, (byte)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsDecimal())
			{
				PushDecimal(vmContext.Stack, (decimal)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsSByte())
			{
				PushSByte(vmContext.Stack, (sbyte)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsSingle())
			{
				PushSingle(vmContext.Stack, (float)a2d.GetValue(), num, isUnsigned);
			}
			else if (a2d.IsChar())
			{
				PushChar(vmContext.Stack, (char)a2d.GetValue(), num, isUnsigned);
			}
			// If no type check matched, the popped value is dropped and nothing is pushed. The
			// instruction index still advances, so the stack ends one value shorter.
			state = default(ExecutionState);
			vmContext.InstructionIndex++;
		}

		/// <summary>
		/// Narrowing keeps the low bits: 200 gives -56 as sbyte. Widening to unsigned sign-extends
		/// first: -1 gives 65535 as ushort and 4294967295 as uint.
		/// </summary>
		private static void PushInt16(ValueStack stack, short value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				// Both branches are cast to object so the conditional has one type, and the pushed
				// box keeps the chosen type, byte or sbyte.
				stack.Push(isUnsigned ? (object)(byte)value : (object)(sbyte)value);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)value : (object)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value : (object)(int)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value : (object)(long)value);
				break;
			case 5:
				stack.Push((object)(byte)value);
				break;
			case 6:
				stack.Push((object)(ushort)value);
				break;
			case 7:
				stack.Push((object)(uint)value);
				break;
			case 8:
				stack.Push((object)(ulong)value);
				break;
			case 9:
				stack.Push((object)(double)value);
				break;
			case 10:
				stack.Push((object)(float)value);
				break;
			case 11:
				// The cast picks the StackValue overload of Push instead of the object one.
				stack.Push((StackValue)null);
				break;
			}
		}

		private static void PushInt32(ValueStack stack, int value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)value : (object)(sbyte)value);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)value : (object)(short)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value : (object)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value : (object)(long)value);
				break;
			case 5:
				stack.Push((object)(byte)value);
				break;
			case 6:
				stack.Push((object)(ushort)value);
				break;
			case 7:
				stack.Push((object)(uint)value);
				break;
			case 8:
				stack.Push((object)(ulong)value);
				break;
			case 9:
				stack.Push((object)(double)value);
				break;
			case 10:
				stack.Push((object)(float)value);
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		/// <summary>
		/// Values above 2^53 lose precision as double: 9007199254740993 becomes 9007199254740992.
		/// </summary>
		private static void PushInt64(ValueStack stack, long value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)value : (object)(sbyte)value);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)value : (object)(short)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value : (object)(int)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value : (object)value);
				break;
			case 5:
				stack.Push((object)(byte)value);
				break;
			case 6:
				stack.Push((object)(ushort)value);
				break;
			case 7:
				stack.Push((object)(uint)value);
				break;
			case 8:
				stack.Push((object)(ulong)value);
				break;
			case 9:
				stack.Push((object)(double)value);
				break;
			case 10:
				stack.Push((object)(float)value);
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		private static void PushUInt16(ValueStack stack, ushort value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)value : (object)(sbyte)value);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)value : (object)(short)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value : (object)(int)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value : (object)(long)value);
				break;
			case 5:
				stack.Push((object)(byte)value);
				break;
			case 6:
				stack.Push((object)value);
				break;
			case 7:
				stack.Push((object)(uint)value);
				break;
			case 8:
				stack.Push((object)(ulong)value);
				break;
			case 9:
				stack.Push((object)(double)value);
				break;
			case 10:
				stack.Push((object)(float)value);
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		private static void PushUInt32(ValueStack stack, uint value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)value : (object)(sbyte)value);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)value : (object)(short)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)value : (object)(int)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value : (object)(long)value);
				break;
			case 5:
				stack.Push((object)(byte)value);
				break;
			case 6:
				stack.Push((object)(ushort)value);
				break;
			case 7:
				stack.Push((object)value);
				break;
			case 8:
				stack.Push((object)(ulong)value);
				break;
			case 9:
				// Every uint fits exactly in a double, so this gives the same result as a plain
				// cast.
				stack.Push((object)Convert.ToDouble(value));
				break;
			case 10:
				stack.Push((object)Convert.ToSingle(value));
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		/// <summary>
		/// Values above long.MaxValue turn negative under signed targets. For example,
		/// 18446744073709551615 gives -1 as long.
		/// </summary>
		private static void PushUInt64(ValueStack stack, ulong value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)value : (object)(sbyte)value);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)value : (object)(short)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value : (object)(int)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)value : (object)(long)value);
				break;
			case 5:
				stack.Push((object)(byte)value);
				break;
			case 6:
				stack.Push((object)(ushort)value);
				break;
			case 7:
				stack.Push((object)(uint)value);
				break;
			case 8:
				stack.Push((object)value);
				break;
			case 9:
				stack.Push((object)(double)value);
				break;
			case 10:
				stack.Push((object)(float)value);
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		/// <summary>
		/// Double-to-integer casts cut toward zero: 2.7 gives 2 and -2.7 gives -2. For NaN or
		/// values out of range, an unchecked cast gives an unspecified result rather than a wrapped
		/// one. Values beyond float range become infinity under code 10.
		/// </summary>
		private static void PushDouble(ValueStack stack, double value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)value : (object)(sbyte)value);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)value : (object)(short)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value : (object)(int)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value : (object)(long)value);
				break;
			case 5:
				stack.Push((object)(byte)value);
				break;
			case 6:
				stack.Push((object)(ushort)value);
				break;
			case 7:
				stack.Push((object)(uint)value);
				break;
			case 8:
				stack.Push((object)(ulong)value);
				break;
			case 9:
				stack.Push((object)value);
				break;
			case 10:
				stack.Push((object)(float)value);
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		private static void PushByte(ValueStack stack, byte value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)value : (object)(sbyte)value);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)value : (object)(short)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value : (object)(int)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value : (object)(long)value);
				break;
			case 5:
				stack.Push((object)value);
				break;
			case 6:
				stack.Push((object)(ushort)value);
				break;
			case 7:
				stack.Push((object)(uint)value);
				break;
			case 8:
				stack.Push((object)(ulong)value);
				break;
			case 9:
				stack.Push((object)(double)value);
				break;
			case 10:
				stack.Push((object)(float)value);
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		/// <summary>
		/// Unlike the other sources, decimal-to-integer casts throw OverflowException even in an
		/// unchecked context. So 300m to byte throws, where int 300 wraps to 44. Fractions are cut
		/// toward zero: 2.7m gives 2.
		/// </summary>
		private static void PushDecimal(ValueStack stack, decimal value2, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)value2 : (object)(sbyte)value2);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)value2 : (object)(short)value2);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value2 : (object)(int)value2);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value2 : (object)(long)value2);
				break;
			case 5:
				stack.Push((object)(byte)value2);
				break;
			case 6:
				stack.Push((object)(ushort)value2);
				break;
			case 7:
				stack.Push((object)(uint)value2);
				break;
			case 8:
				stack.Push((object)(ulong)value2);
				break;
			case 9:
				stack.Push((object)(double)value2);
				break;
			case 10:
				stack.Push((object)(float)value2);
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		private static void PushSByte(ValueStack stack, sbyte value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)value : (object)value);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)value : (object)(short)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value : (object)(int)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value : (object)(long)value);
				break;
			case 5:
				stack.Push((object)(byte)value);
				break;
			case 6:
				stack.Push((object)(ushort)value);
				break;
			case 7:
				stack.Push((object)(uint)value);
				break;
			case 8:
				stack.Push((object)(ulong)value);
				break;
			case 9:
				stack.Push((object)(double)value);
				break;
			case 10:
				stack.Push((object)(float)value);
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		/// <summary>
		/// Conversions follow the same truncation and out-of-range rules as double. Under code 10
		/// the value is returned unchanged.
		/// </summary>
		private static void PushSingle(ValueStack stack, float num9, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)num9 : (object)(sbyte)num9);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)num9 : (object)(short)num9);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)num9 : (object)(int)num9);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)num9 : (object)(long)num9);
				break;
			case 5:
				stack.Push((object)(byte)num9);
				break;
			case 6:
				stack.Push((object)(ushort)num9);
				break;
			case 7:
				stack.Push((object)(uint)num9);
				break;
			case 8:
				stack.Push((object)(ulong)num9);
				break;
			case 9:
				stack.Push((object)Convert.ToDouble(num9));
				break;
			case 10:
				stack.Push((object)Convert.ToSingle(num9));
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		private static void PushChar(ValueStack stack, char num10, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)num10 : (object)(sbyte)num10);
				break;
			case 2:
				stack.Push(isUnsigned ? (object)(ushort)num10 : (object)(short)num10);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)num10 : (object)(int)num10);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)num10 : (object)(long)num10);
				break;
			case 5:
				stack.Push((object)(byte)num10);
				break;
			case 6:
				stack.Push((object)(ushort)num10);
				break;
			case 7:
				stack.Push((object)(uint)num10);
				break;
			case 8:
				stack.Push((object)(ulong)num10);
				break;
			case 9:
				stack.Push((object)(double)num10);
				break;
			case 10:
				stack.Push((object)(float)num10);
				break;
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}
	}
}
