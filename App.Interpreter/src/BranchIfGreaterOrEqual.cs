/*
 * Pops a right value and then a left value, and branches to the operand's target when left >=
 * right. The left value's type decides how the right value is converted; otherwise
 * InstructionIndex advances by one. A NaN on either side of a float or double comparison never
 * branches.
 */
using System;

namespace App.Interpreter
{
	public class BranchIfGreaterOrEqual : InstructionHandler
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
				// The right operand is widened to double, so 40000 or 2.5 compare by value.
				jump = ((short)left.Get() >= ToDouble(right.Get()));
			}
			else if (left.IsOfTypeInt32())
			{
				// Convert.ToInt32 rounds a fractional right value to even, so int 2 >= 2.5 holds
				// because 2.5 becomes 2.
				jump = ((int)left.Get() >= Convert.ToInt32(right.Get()));
			}
			else if (left.IsOfTypeInt64())
			{
				jump = ((long)left.Get() >= Convert.ToInt64(right.Get()));
			}
			else if (left.IsOfTypeUShort())
			{
				// A negative right value, or one over 65535, makes Convert.ToUInt16 throw
				// OverflowException and no comparison is made.
				jump = ((ushort)left.Get() >= Convert.ToUInt16(right.Get()));
			}
			else if (left.IsOfTypeUInt32())
			{
				if (right.IsOfTypeUInt32())
				{
					jump = ((uint)left.Get() >= Convert.ToUInt32(right.Get()));
				}
				else
				{
					// A non-uint right operand is converted to int, and negatives wrap: -1
					// compares as 4294967295.
					jump = ((uint)left.Get() >= (uint)Convert.ToInt32(right.Get()));
				}
			}
			else if (left.IsOfTypeLong())
			{
				if (right.IsOfTypeLong())
				{
					jump = ((ulong)left.Get() >= Convert.ToUInt64(right.Get()));
				}
				else
				{
					// The IsOfTypeLong branch unboxes the left value as ulong. A right value of -5
					// is cast to 18446744073709551611, so only the five largest ulong values reach
					// it.
					jump = ((ulong)left.Get() >= (ulong)Convert.ToInt64(right.Get()));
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
					jump = ((float)left.Get() >= Convert.ToSingle(right.Get()));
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
					jump = ((double)left.Get() >= Convert.ToDouble(right.Get()));
				}
			}
			else if (left.IsOfTypeByte())
			{
				jump = ((byte)left.Get() >= ToDouble(right.Get()));
			}
			else if (left.IsOfTypeDecimal())
			{
				jump = ((decimal)left.Get() >= Convert.ToDecimal(right.Get()));
			}
			else if (left.IsOfTypeSByte())
			{
				jump = ((sbyte)left.Get() >= Convert.ToSByte(right.Get()));
			}
			else
			{
				// A left value that none of the type checks matches throws
				// InvalidOperationException; it does not fall through without a jump.
				if (!left.IsOfTypeChar())
				{
					throw new InvalidOperationException("what is this?");
				}
				jump = ((char)left.Get() >= Convert.ToChar(right.Get()));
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
