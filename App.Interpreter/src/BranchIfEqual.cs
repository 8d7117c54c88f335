using System;

namespace App.Interpreter
{
	/// <summary>
	/// Pops two values and compares them using the deeper value's type to pick the conversion.
	/// </summary>
	public class BranchIfEqual : InstructionHandler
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
				flag = ((short)value2.Get() == ToDouble(value.Get()));
			}
			else if (value2.IsOfTypeInt32())
			{
				flag = ((int)value2.Get() == Convert.ToInt32(value.Get()));
			}
			else if (value2.IsOfTypeInt64())
			{
				flag = ((long)value2.Get() == Convert.ToInt64(value.Get()));
			}
			else if (value2.IsOfTypeUShort())
			{
				flag = ((ushort)value2.Get() == Convert.ToUInt16(value.Get()));
			}
			else if (value2.IsOfTypeUInt32())
			{
				if (value.IsOfTypeUInt32())
				{
					flag = ((uint)value2.Get() == Convert.ToUInt32(value.Get()));
				}
				else
				{
					// Compared by value, as EqualOpcode does, so uint 4294967295 does not equal int -1.
					flag = ((uint)value2.Get() == ToDouble(value.Get()));
				}
			}
			else if (value2.IsOfTypeLong())
			{
				if (value.IsOfTypeLong())
				{
					flag = ((ulong)value2.Get() == Convert.ToUInt64(value.Get()));
				}
				else
				{
					// The same through ulong: 18446744073709551615 does not equal long -1.
					bool flag2 = (ulong)value2.Get() == ToDouble(value.Get());
					flag = flag2;
				}
			}
			else if (value2.IsOfTypeDouble())
			{
				// A NaN on either side makes the test false.
				if (double.IsNaN((double)value2.Get()) || double.IsNaN(Convert.ToDouble(value.Get())))
				{
					flag = false;
				}
				else
				{
					flag = ((double)value2.Get() == Convert.ToDouble(value.Get()));
				}
			}
			else if (value2.IsOfTypeByte())
			{
				flag = ((byte)value2.Get() == ToDouble(value.Get()));
			}
			else if (value2.IsOfTypeDecimal())
			{
				flag = ((decimal)value2.Get() == Convert.ToDecimal(value.Get()));
			}
			else if (value2.IsOfTypeSByte())
			{
				flag = ((sbyte)value2.Get() == Convert.ToSByte(value.Get()));
			}
			else if (value2.IsOfTypeFloat())
			{
				if (float.IsNaN((float)value2.Get()) || float.IsNaN(Convert.ToSingle(value.Get())))
				{
					flag = false;
				}
				else
				{
					flag = ((float)value2.Get() == Convert.ToSingle(value.Get()));
				}
			}
			else if (value2.IsOfTypeChar())
			{
				// Convert.ToChar accepts integers and one-character strings but throws
				// InvalidCastException for floating-point values.
				flag = ((char)value2.Get() == Convert.ToChar(value.Get()));
			}
			else
			{
				flag = (value2.Get() == value.Get());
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
