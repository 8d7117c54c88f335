using System;

namespace App.Interpreter
{
	public class BranchIfFalse : InstructionHandler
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
			// Null is checked first, so it jumps before any type test.
			if (obj == null)
			{
				flag = true;
			}
			else if (value.IsOfTypeBool())
			{
				flag = !Convert.ToBoolean(obj);
			}
			else if (value.IsOfTypeNumber())
			{
				flag = (ToDouble(obj) == 0);
			}
			// A non-null value that is neither bool nor number leaves flag false and falls
			// through.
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
