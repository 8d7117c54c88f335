/*
 * Pops a right value and then a left value, and branches to the operand's target when left <
 * right, converting the right value according to the left value's type. Otherwise execution moves
 * to the next instruction. A NaN on either side of a double or float comparison never branches,
 * and left types not listed throw InvalidOperationException.
 */
using System;

namespace App.Interpreter
{
	public class BranchIfLessThan : InstructionHandler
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
				jump = ((short)left.Get() < ToDouble(right.Get()));
			}
			else if (left.IsOfTypeInt32())
			{
				jump = ((int)left.Get() < Convert.ToInt32(right.Get()));
			}
			else if (left.IsOfTypeInt64())
			{
				jump = ((long)left.Get() < Convert.ToInt64(right.Get()));
			}
			else if (left.IsOfTypeUShort())
			{
				jump = ((ushort)left.Get() < Convert.ToUInt16(right.Get()));
			}
			else if (left.IsOfTypeUInt32())
			{
				if (right.IsOfTypeUInt32())
				{
					jump = ((uint)left.Get() < Convert.ToUInt32(right.Get()));
				}
				else
				{
					// A right value of -1 is cast to 4294967295, so every uint left value except
					// 4294967295 itself is below it.
					jump = ((uint)left.Get() < (uint)Convert.ToInt32(right.Get()));
				}
			}
			else if (left.IsOfTypeLong())
			{
				if (right.IsOfTypeLong())
				{
					jump = ((ulong)left.Get() < Convert.ToUInt64(right.Get()));
				}
				else
				{
					// The left value is unboxed as ulong and the right converted to long. A right
					// operand of -1 becomes 18446744073709551615, so nearly every left value is below it.
					jump = ((ulong)left.Get() < (ulong)Convert.ToInt64(right.Get()));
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
					jump = ((double)left.Get() < Convert.ToDouble(right.Get()));
				}
			}
			else if (left.IsOfTypeByte())
			{
				jump = ((byte)left.Get() < ToDouble(right.Get()));
			}
			else if (left.IsOfTypeDecimal())
			{
				// Decimal comparison is exact: an int right value of 3 converts to 3m, while a NaN
				// double right value throws OverflowException.
				jump = ((decimal)left.Get() < Convert.ToDecimal(right.Get()));
			}
			else if (left.IsOfTypeSByte())
			{
				jump = ((sbyte)left.Get() < Convert.ToSByte(right.Get()));
			}
			else if (left.IsOfTypeFloat())
			{
				if (float.IsNaN((float)left.Get()) || float.IsNaN(Convert.ToSingle(right.Get())))
				{
					jump = false;
				}
				else
				{
					jump = ((float)left.Get() < Convert.ToSingle(right.Get()));
				}
			}
			else
			{
				if (!left.IsOfTypeChar())
				{
					throw new InvalidOperationException("what is this?");
				}
				jump = ((char)left.Get() < Convert.ToChar(right.Get()));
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
