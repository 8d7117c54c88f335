using System;

namespace App.Interpreter
{
	/// <summary>
	/// Jumps when the second-popped value is less than or equal to the top one. A taken branch
	/// skips the increment.
	/// </summary>
	public class BranchIfLessOrEqual : InstructionHandler
	{
		public override string GetName()
		{
			return this.GetType().Name;
		}

		public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
		{
			StackValue value = vmContext.Stack.Pop();
			StackValue value2 = vmContext.Stack.Pop();
			bool flag = false;
			if (value2.IsOfTypeInt16())
			{
				// The right operand is widened to double, so 2.5 compares as 2.5
				// against a short.
				flag = ((short)value2.Get() <= ToDouble(value.Get()));
			}
			else if (value2.IsOfTypeInt32())
			{
				flag = ((int)value2.Get() <= Convert.ToInt32(value.Get()));
			}
			else if (value2.IsOfTypeInt64())
			{
				flag = ((long)value2.Get() <= Convert.ToInt64(value.Get()));
			}
			else if (value2.IsOfTypeUShort())
			{
				flag = ((ushort)value2.Get() <= Convert.ToUInt16(value.Get()));
			}
			else if (value2.IsOfTypeUInt32())
			{
				if (value.IsOfTypeUInt32())
				{
					flag = ((uint)value2.Get() <= Convert.ToUInt32(value.Get()));
				}
				else
				{
					flag = ((uint)value2.Get() <= (uint)Convert.ToInt32(value.Get()));
				}
			}
			else if (value2.IsOfTypeLong())
			{
				if (value.IsOfTypeLong())
				{
					flag = ((ulong)value2.Get() <= Convert.ToUInt64(value.Get()));
				}
				else
				{
					// A right operand that isn't a ulong is converted to long, and negatives wrap
					// to huge unsigned values.
					flag = ((ulong)value2.Get() <= (ulong)Convert.ToInt64(value.Get()));
				}
			}
			else if (value2.IsOfTypeDouble())
			{
				// NaN makes the test false, so execution continues at the next instruction.
				if (double.IsNaN((double)value2.Get()) || double.IsNaN(Convert.ToDouble(value.Get())))
				{
					flag = false;
				}
				else
				{
					flag = ((double)value2.Get() <= Convert.ToDouble(value.Get()));
				}
			}
			else if (value2.IsOfTypeByte())
			{
				flag = ((byte)value2.Get() <= ToDouble(value.Get()));
			}
			else if (value2.IsOfTypeDecimal())
			{
				flag = ((decimal)value2.Get() <= Convert.ToDecimal(value.Get()));
			}
			else if (value2.IsOfTypeSByte())
			{
				flag = ((sbyte)value2.Get() <= Convert.ToSByte(value.Get()));
			}
			else if (value2.IsOfTypeFloat())
			{
				if (float.IsNaN((float)value2.Get()) || float.IsNaN(Convert.ToSingle(value.Get())))
				{
					flag = false;
				}
				else
				{
					flag = ((float)value2.Get() <= Convert.ToSingle(value.Get()));
				}
			}
			else
			{
				if (!value2.IsOfTypeChar())
				{
					// A left operand of any other type stops execution here rather than falling
					// through.
					throw new InvalidOperationException("what is this?");
				}
				flag = ((char)value2.Get() <= Convert.ToChar(value.Get()));
			}
			if (flag)
			{
				int index = (int)instruction.Operand.Get();
				int num = vmContext.CalInstructionIndex(index);
				vmContext.InstructionIndex = num;
			}
			else
			{
				vmContext.InstructionIndex++;
			}
			state = ExecutionState.OK;
		}
	}
}
