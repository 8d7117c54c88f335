/*
 * Pops two values, compares them for equality with a rule picked by the left value's type, and on
 * a match sets InstructionIndex to what CalInstructionIndex returns for the instruction's operand;
 * otherwise it steps to the next instruction. The right value is popped first, so the left is the
 * one pushed before it.
 */
using System;

namespace App.Interpreter
{
	public class BranchIfEqual : InstructionHandler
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
				jump = ((short)left.Get() == ToDouble(right.Get()));
			}
			else if (left.IsOfTypeInt32())
			{
				// Convert.ToInt32 rounds a fractional right value to the nearest even integer, so
				// int 2 equals 2.5 and int 4 equals 3.5, and a right value outside int range
				// throws OverflowException.
				jump = ((int)left.Get() == Convert.ToInt32(right.Get()));
			}
			else if (left.IsOfTypeInt64())
			{
				jump = ((long)left.Get() == Convert.ToInt64(right.Get()));
			}
			else if (left.IsOfTypeUShort())
			{
				jump = ((ushort)left.Get() == Convert.ToUInt16(right.Get()));
			}
			else if (left.IsOfTypeUInt32())
			{
				if (right.IsOfTypeUInt32())
				{
					jump = ((uint)left.Get() == Convert.ToUInt32(right.Get()));
				}
				else
				{
					// Compared by value, as EqualOpcode does, so uint 4294967295 does not equal int -1.
					jump = ((uint)left.Get() == ToDouble(right.Get()));
				}
			}
			else if (left.IsOfTypeLong())
			{
				if (right.IsOfTypeLong())
				{
					jump = ((ulong)left.Get() == Convert.ToUInt64(right.Get()));
				}
				else
				{
					// The same through ulong: 18446744073709551615 does not equal long -1.
					jump = (ulong)left.Get() == ToDouble(right.Get());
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
					jump = ((double)left.Get() == Convert.ToDouble(right.Get()));
				}
			}
			else if (left.IsOfTypeByte())
			{
				jump = ((byte)left.Get() == ToDouble(right.Get()));
			}
			else if (left.IsOfTypeDecimal())
			{
				jump = ((decimal)left.Get() == Convert.ToDecimal(right.Get()));
			}
			else if (left.IsOfTypeSByte())
			{
				jump = ((sbyte)left.Get() == Convert.ToSByte(right.Get()));
			}
			else if (left.IsOfTypeFloat())
			{
				if (float.IsNaN((float)left.Get()) || float.IsNaN(Convert.ToSingle(right.Get())))
				{
					jump = false;
				}
				else
				{
					jump = ((float)left.Get() == Convert.ToSingle(right.Get()));
				}
			}
			else if (left.IsOfTypeChar())
			{
				jump = ((char)left.Get() == Convert.ToChar(right.Get()));
			}
			else
			{
				// A left value that none of the checks above matches is compared with
				// object.Equals: null equals null, but a boxed int 1 does not equal a boxed long
				// 1.
				jump = object.Equals(left.Get(), right.Get());
			}
			if (jump)
			{
				// The operand must be a boxed int, or this cast throws InvalidCastException.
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
