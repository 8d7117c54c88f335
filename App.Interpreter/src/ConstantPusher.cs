/*
 * Converts the top value of the interpreter's value stack to another numeric type. Execute pops
 * one value and tests which primitive it holds, then hands it to the matching Push helper. That
 * helper reads a target code from the instruction operand and pushes the converted value back onto
 * the same stack. Each helper uses the same table: codes 1–4 are 8/16/32/64-bit integers whose
 * signedness comes from flag bit 4, codes 5–8 are always unsigned, 9 is double, 10 is float and 11
 * pushes null.
 */
using System;

namespace App.Interpreter
{
	public class ConstantPusher : InstructionHandler
	{
		/// <summary>
		/// Calls GetType on the running instance, so a subclass reports its own class name rather
		/// than this one.
		/// </summary>
		public override string GetName()
		{
			return base.GetType().Name;
		}

		/// <summary>
		/// Always consumes exactly one stack value and moves to the next instruction. The value it
		/// pushes back depends on both the popped value's runtime type and the operand's target
		/// code.
		/// </summary>
		public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
		{
			// The target code selects the result type in every Push helper. Codes outside 1–11
			// match no case, so nothing is pushed and the popped value is simply dropped.
			int target = (int)instruction.Operand.GetValue();
			StackValue source = vmContext.Stack.Pop();
			// Bit 4 of the flags only changes the result for target codes 1–4. For example, code 3
			// gives uint when the bit is set and int when it is clear.
			bool isUnsigned = (instruction.Flags & 4u) != 0u;
			// Each branch unboxes the popped value as the type its check confirmed. A value that
			// matches none of these twelve checks is discarded without pushing anything.
			if (source.IsInt16())
			{
				PushInt16(vmContext.Stack, (short)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsInt32())
			{
				PushInt32(vmContext.Stack, (int)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsInt64())
			{
				PushInt64(vmContext.Stack, (long)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsUInt16())
			{
				PushUInt16(vmContext.Stack, (ushort)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsUInt32())
			{
				PushUInt32(vmContext.Stack, (uint)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsUInt64())
			{
				PushUInt64(vmContext.Stack, (ulong)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsDouble())
			{
				PushDouble(vmContext.Stack, (double)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsByte())
			{
				PushByte(vmContext.Stack, (byte)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsDecimal())
			{
				PushDecimal(vmContext.Stack, (decimal)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsSByte())
			{
				PushSByte(vmContext.Stack, (sbyte)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsSingle())
			{
				PushSingle(vmContext.Stack, (float)source.GetValue(), target, isUnsigned);
			}
			else if (source.IsChar())
			{
				PushChar(vmContext.Stack, (char)source.GetValue(), target, isUnsigned);
			}
			// A default ExecutionState is returned on every path, including when nothing was
			// pushed.
			state = default(ExecutionState);
			// The index advances after the conversion, so execution falls through to the following
			// instruction with no branching.
			vmContext.InstructionIndex++;
		}

		/// <summary>
		/// Example: with value -1 and code 1, the unsigned flag gives (byte)-1 = 255 in an
		/// unchecked context, and a clear flag gives sbyte -1.
		/// </summary>
		private static void PushInt16(ValueStack stack, short value, int target, bool isUnsigned)
		{
			switch (target)
			{
			case 1:
				stack.Push(isUnsigned ? (object)(byte)value : (object)(sbyte)value);
				break;
			case 2:
				// For a signed 16-bit result the value already has the right type, so it is pushed
				// without a cast.
				stack.Push(isUnsigned ? (object)(ushort)value : (object)value);
				break;
			case 3:
				stack.Push(isUnsigned ? (object)(uint)value : (object)(int)value);
				break;
			case 4:
				stack.Push(isUnsigned ? (object)(ulong)value : (object)(long)value);
				break;
			// Codes 5–8 ignore the flag, so code 5 matches code 1 with the flag set.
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
			// Code 11 makes no use of the value; it pushes a null StackValue in its place.
			case 11:
				stack.Push((StackValue)null);
				break;
			}
		}

		/// <summary>
		/// Narrowing keeps only the low bits in an unchecked context. For example, 300 with code 1
		/// gives byte 44 when unsigned, and sbyte 44 when signed.
		/// </summary>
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
		/// Follows the same table as the other helpers. For the signed 64-bit case the value is
		/// pushed unchanged, and narrower codes cut it down to their low bits.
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

		/// <summary>
		/// Example: 65535 with code 2 and the flag clear is reinterpreted as short -1; with the
		/// flag set it is pushed unchanged.
		/// </summary>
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
		/// Example: ulong.MaxValue with code 4 and the flag clear becomes long -1 in an unchecked
		/// context. Code 10 rounds to the nearest float.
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
		/// Conversion to an integer truncates toward zero for in-range values, so 3.9 with code 3
		/// gives 3 and -3.9 gives -3. Code 9 pushes the double unchanged.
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

		/// <summary>
		/// Example: 200 with code 1 and the flag clear becomes sbyte -56; with the flag set it is
		/// pushed as the byte itself.
		/// </summary>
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
		/// Explicit conversions from decimal to an integer type throw OverflowException when the
		/// value is out of range, even in an unchecked context. For example, 300m with code 5
		/// throws before anything is pushed. In-range fractions are truncated toward zero.
		/// </summary>
		private static void PushDecimal(ValueStack stack, decimal value, int target, bool isUnsigned)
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
		/// Sign extension happens before any reinterpretation. Example: -1 with code 4 and the flag
		/// set gives ulong.MaxValue, and with code 5 gives byte 255.
		/// </summary>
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
		/// Same table as PushDouble. Integer targets truncate toward zero for in-range values, so
		/// 2.5f with code 5 gives 2.
		/// </summary>
		private static void PushSingle(ValueStack stack, float value, int target, bool isUnsigned)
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
				// Widening a float to double keeps its exact binary value, so 0.1f becomes about
				// 0.10000000149, not 0.1.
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
		/// The character's UTF-16 code unit is treated as the number. Example: 'A' is 65, so code 9
		/// gives 65.0, and 'é' (233) with code 1 and the flag clear gives sbyte -23.
		/// </summary>
		private static void PushChar(ValueStack stack, char value, int target, bool isUnsigned)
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
	}
}
