/*
 * Pops a right value and then a left value, and branches to the operand's target when left <=
 * right, using a comparison chosen by the left value's type. Without a branch, InstructionIndex
 * grows by one. A NaN in a double or float comparison never branches, and a left type that no
 * check matches throws InvalidOperationException.
 */
using System;

namespace App.Interpreter
{
	public class BranchIfLessOrEqual : InstructionHandler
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
				// The right operand is widened to double, so 2.5 compares as 2.5
				// against a short.
				jump = ((short)left.Get() <= ToDouble(right.Get()));
			}
			else if (left.IsOfTypeInt32())
			{
				// Convert.ToInt32 rounds a fractional right value to even, so int 3 <= 2.5 is
				// false because 2.5 becomes 2. A right value beyond int range throws
				// OverflowException.
				jump = ((int)left.Get() <= Convert.ToInt32(right.Get()));
			}
			else if (left.IsOfTypeInt64())
			{
				jump = ((long)left.Get() <= Convert.ToInt64(right.Get()));
			}
			else if (left.IsOfTypeUShort())
			{
				jump = ((ushort)left.Get() <= Convert.ToUInt16(right.Get()));
			}
			else if (left.IsOfTypeUInt32())
			{
				if (right.IsOfTypeUInt32())
				{
					jump = ((uint)left.Get() <= Convert.ToUInt32(right.Get()));
				}
				else
				{
					// A right value that isn't a uint goes through Convert.ToInt32 and then a cast
					// to uint. A right value of -1 becomes 4294967295, and every uint left value
					// is <= it.
					jump = ((uint)left.Get() <= (uint)Convert.ToInt32(right.Get()));
				}
			}
			else if (left.IsOfTypeLong())
			{
				if (right.IsOfTypeLong())
				{
					jump = ((ulong)left.Get() <= Convert.ToUInt64(right.Get()));
				}
				else
				{
					// A right operand that isn't a ulong is converted to long, and negatives wrap
					// to huge unsigned values.
					jump = ((ulong)left.Get() <= (ulong)Convert.ToInt64(right.Get()));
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
					jump = ((double)left.Get() <= Convert.ToDouble(right.Get()));
				}
			}
			else if (left.IsOfTypeByte())
			{
				jump = ((byte)left.Get() <= ToDouble(right.Get()));
			}
			else if (left.IsOfTypeDecimal())
			{
				// Convert.ToDecimal throws OverflowException for a NaN or infinite double on the
				// right.
				jump = ((decimal)left.Get() <= Convert.ToDecimal(right.Get()));
			}
			else if (left.IsOfTypeSByte())
			{
				jump = ((sbyte)left.Get() <= Convert.ToSByte(right.Get()));
			}
			else if (left.IsOfTypeFloat())
			{
				if (float.IsNaN((float)left.Get()) || float.IsNaN(Convert.ToSingle(right.Get())))
				{
					jump = false;
				}
				else
				{
					jump = ((float)left.Get() <= Convert.ToSingle(right.Get()));
				}
			}
			else
			{
				if (!left.IsOfTypeChar())
				{
					throw new InvalidOperationException("what is this?");
				}
				// Convert.ToChar maps an integer right value to its code unit, so 'A' <= 65 holds;
				// a double right value makes it throw InvalidCastException.
				jump = ((char)left.Get() <= Convert.ToChar(right.Get()));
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
