using System;

namespace App.Interpreter
{
	/// <summary>
	/// Jumps when the second-popped value is below the top one. Otherwise it moves to the next
	/// instruction.
	/// </summary>
	public class BranchIfLessThan : InstructionHandler
	{
		public override string GetName()
		{
			return this.GetType().Name;
		}

		public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
		{
			// Popped first, this is the right-hand operand. Both values are consumed whichever way
			// the branch goes.
			StackValue value = vmContext.Stack.Pop();
			StackValue value2 = vmContext.Stack.Pop();
			bool flag = false;
			if (value2.IsOfTypeInt16())
			{
				flag = ((short)value2.Get() < ToDouble(value.Get()));
			}
			else if (value2.IsOfTypeInt32())
			{
				// A null right operand converts to 0 here, so comparing against null tests against
				// 0.
				flag = ((int)value2.Get() < Convert.ToInt32(value.Get()));
			}
			else if (value2.IsOfTypeInt64())
			{
				flag = ((long)value2.Get() < Convert.ToInt64(value.Get()));
			}
			else if (value2.IsOfTypeUShort())
			{
				flag = ((ushort)value2.Get() < Convert.ToUInt16(value.Get()));
			}
			else if (value2.IsOfTypeUInt32())
			{
				if (value.IsOfTypeUInt32())
				{
					flag = ((uint)value2.Get() < Convert.ToUInt32(value.Get()));
				}
				else
				{
					flag = ((uint)value2.Get() < (uint)Convert.ToInt32(value.Get()));
				}
			}
			else if (value2.IsOfTypeLong())
			{
				if (value.IsOfTypeLong())
				{
					flag = ((ulong)value2.Get() < Convert.ToUInt64(value.Get()));
				}
				else
				{
					// The left value is unboxed as ulong and the right converted to long. A right
					// operand of -1 becomes 18446744073709551615, so nearly every left value is below it.
					flag = ((ulong)value2.Get() < (ulong)Convert.ToInt64(value.Get()));
				}
			}
			else if (value2.IsOfTypeDouble())
			{
				if (double.IsNaN((double)value2.Get()) || double.IsNaN(Convert.ToDouble(value.Get())))
				{
					flag = false;
				}
				else
				{
					flag = ((double)value2.Get() < Convert.ToDouble(value.Get()));
				}
			}
			else if (value2.IsOfTypeByte())
			{
				flag = ((byte)value2.Get() < ToDouble(value.Get()));
			}
			else if (value2.IsOfTypeDecimal())
			{
				flag = ((decimal)value2.Get() < Convert.ToDecimal(value.Get()));
			}
			else if (value2.IsOfTypeSByte())
			{
				flag = ((sbyte)value2.Get() < Convert.ToSByte(value.Get()));
			}
			else if (value2.IsOfTypeFloat())
			{
				if (float.IsNaN((float)value2.Get()) || float.IsNaN(Convert.ToSingle(value.Get())))
				{
					flag = false;
				}
				else
				{
					flag = ((float)value2.Get() < Convert.ToSingle(value.Get()));
				}
			}
			else
			{
				if (!value2.IsOfTypeChar())
				{
					throw new InvalidOperationException("what is this?");
				}
				flag = ((char)value2.Get() < Convert.ToChar(value.Get()));
			}
			if (flag)
			{
				int index = (int)instruction.Operand.Get();
				int num = vmContext.CalInstructionIndex(index);
				vmContext.InstructionIndex = num;
			}
			else
			{
				// When not taken, it advances by exactly one instruction.
				vmContext.InstructionIndex++;
			}
			state = ExecutionState.OK;
		}
	}
}
