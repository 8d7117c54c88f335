using System;

namespace App.Interpreter
{
	/// <summary>
	/// Jumps when the second-popped value is strictly greater than the top one. Otherwise it
	/// advances one instruction.
	/// </summary>
	public class BranchIfGreaterThan : InstructionHandler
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
				flag = ((short)value2.Get() > ToDouble(value.Get()));
			}
			else if (value2.IsOfTypeInt32())
			{
				flag = ((int)value2.Get() > Convert.ToInt32(value.Get()));
			}
			else if (value2.IsOfTypeInt64())
			{
				flag = ((long)value2.Get() > Convert.ToInt64(value.Get()));
			}
			else if (value2.IsOfTypeUShort())
			{
				flag = ((ushort)value2.Get() > Convert.ToUInt16(value.Get()));
			}
			else if (value2.IsOfTypeUInt32())
			{
				if (value.IsOfTypeUInt32())
				{
					flag = ((uint)value2.Get() > Convert.ToUInt32(value.Get()));
				}
				else
				{
					// The right operand is converted to int, and a negative one wraps, so -1
					// becomes 4294967295.
					flag = ((uint)value2.Get() > (uint)Convert.ToInt32(value.Get()));
				}
			}
			else if (value2.IsOfTypeLong())
			{
				if (value.IsOfTypeLong())
				{
					flag = ((ulong)value2.Get() > Convert.ToUInt64(value.Get()));
				}
				else
				{
					// The same wrap applies to ulong: a long -1 compares as 18446744073709551615.
					flag = ((ulong)value2.Get() > (ulong)Convert.ToInt64(value.Get()));
				}
			}
			else if (value2.IsOfTypeFloat())
			{
				if (float.IsNaN((float)value2.Get()) || float.IsNaN(Convert.ToSingle(value.Get())))
				{
					flag = false;
				}
				else
				{
					flag = ((float)value2.Get() > Convert.ToSingle(value.Get()));
				}
			}
			else if (value2.IsOfTypeDouble())
			{
				// NaN on either side falls through rather than jumping.
				if (double.IsNaN((double)value2.Get()) || double.IsNaN(Convert.ToDouble(value.Get())))
				{
					flag = false;
				}
				else
				{
					flag = ((double)value2.Get() > Convert.ToDouble(value.Get()));
				}
			}
			else if (value2.IsOfTypeByte())
			{
				flag = ((byte)value2.Get() > ToDouble(value.Get()));
			}
			else if (value2.IsOfTypeDecimal())
			{
				flag = ((decimal)value2.Get() > Convert.ToDecimal(value.Get()));
			}
			else if (value2.IsOfTypeSByte())
			{
				flag = ((sbyte)value2.Get() > Convert.ToSByte(value.Get()));
			}
			else
			{
				if (!value2.IsOfTypeChar())
				{
					throw new InvalidOperationException("what is this?");
				}
				flag = ((char)value2.Get() > Convert.ToChar(value.Get()));
			}
			if (flag)
			{
				// The operand must hold a boxed int. CalInstructionIndex maps it to the index that
				// gets stored.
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
