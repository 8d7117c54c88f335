/*
 * Pops a right value and then a left value, and branches to the operand's target when left >
 * right; each left type fixes how the right value is converted. Otherwise execution moves to the
 * next instruction. Left values of no listed type throw InvalidOperationException, and a NaN in a
 * float or double comparison never branches.
 */
using System;

namespace App.Interpreter
{
	public class BranchIfGreaterThan : InstructionHandler
	{
		public override string GetName()
		{
			return this.GetType().Name;
		}

		public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
		{
			StackValue right = vmContext.Stack.Pop();
			StackValue left = vmContext.Stack.Pop();
			bool jump = false;
			if (left.IsOfTypeInt16())
			{
				jump = ((short)left.Get() > ToDouble(right.Get()));
			}
			else if (left.IsOfTypeInt32())
			{
				// Convert.ToInt32 rounds to even, so int 2 > 1.5 is false: 1.5 becomes 2.
				jump = ((int)left.Get() > Convert.ToInt32(right.Get()));
			}
			else if (left.IsOfTypeInt64())
			{
				jump = ((long)left.Get() > Convert.ToInt64(right.Get()));
			}
			else if (left.IsOfTypeUShort())
			{
				jump = ((ushort)left.Get() > Convert.ToUInt16(right.Get()));
			}
			else if (left.IsOfTypeUInt32())
			{
				if (right.IsOfTypeUInt32())
				{
					jump = ((uint)left.Get() > Convert.ToUInt32(right.Get()));
				}
				else
				{
					// The right operand is converted to int, and a negative one wraps, so -1
					// becomes 4294967295.
					jump = ((uint)left.Get() > (uint)Convert.ToInt32(right.Get()));
				}
			}
			else if (left.IsOfTypeLong())
			{
				if (right.IsOfTypeLong())
				{
					jump = ((ulong)left.Get() > Convert.ToUInt64(right.Get()));
				}
				else
				{
					// With a right value of -1 the cast gives 18446744073709551615, which no ulong
					// exceeds, so this case never jumps.
					jump = ((ulong)left.Get() > (ulong)Convert.ToInt64(right.Get()));
				}
			}
			else if (left.IsOfTypeFloat())
			{
				if (float.IsNaN((float)left.Get()) || float.IsNaN(Convert.ToSingle(right.Get())))
				{
					jump = false;
				}
				else
				{
					// Convert.ToSingle rounds a double right value to float precision, so float
					// 0.1f > 0.1 is false after the conversion, though a double comparison would
					// find it greater.
					jump = ((float)left.Get() > Convert.ToSingle(right.Get()));
				}
			}
			else if (left.IsOfTypeDouble())
			{
				if (double.IsNaN((double)left.Get()) || double.IsNaN(Convert.ToDouble(right.Get())))
				{
					jump = false;
				}
				else
				{
					jump = ((double)left.Get() > Convert.ToDouble(right.Get()));
				}
			}
			else if (left.IsOfTypeByte())
			{
				jump = ((byte)left.Get() > ToDouble(right.Get()));
			}
			else if (left.IsOfTypeDecimal())
			{
				jump = ((decimal)left.Get() > Convert.ToDecimal(right.Get()));
			}
			else if (left.IsOfTypeSByte())
			{
				// Convert.ToSByte throws OverflowException for a right value outside -128..127,
				// such as 200.
				jump = ((sbyte)left.Get() > Convert.ToSByte(right.Get()));
			}
			else
			{
				if (!left.IsOfTypeChar())
				{
					throw new InvalidOperationException("what is this?");
				}
				jump = ((char)left.Get() > Convert.ToChar(right.Get()));
			}
			if (jump)
			{
				int index = (int)instruction.Operand.Get();
				vmContext.InstructionIndex = vmContext.CalInstructionIndex(index);
			}
			else
			{
				vmContext.InstructionIndex++;
			}
			state = ExecutionState.OK;
		}
	}
}
