using System;

namespace App.Interpreter
{
	public class BranchIfTrue : InstructionHandler
	{
		public override string GetName()
		{
			return this.GetType().Name;
		}

		public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
		{
			StackValue value = vmContext.Stack.Pop();
			object obj = value.Get();
			bool flag = false;
			if (value.IsOfTypeBool())
			{
				flag = Convert.ToBoolean(obj);
			}
			else if (value.IsOfTypeNumber())
			{
				// Numbers are compared against zero as doubles, so any nonzero fraction
				// counts as true.
				flag = (ToDouble(obj) != 0);
			}
			else if (obj != null)
			{
				flag = true;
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
