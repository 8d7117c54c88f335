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
			object operand = value.Get();
			bool jump = false;
			// Null is tested first, so the type checks below only see non-null values.
			if (operand == null)
			{
				jump = true;
			}
			else if (value.IsOfTypeBool())
			{
				jump = !Convert.ToBoolean(operand);
			}
			else if (value.IsOfTypeNumber())
			{
				jump = (ToDouble(operand) == 0);
			}
			// A non-null value that is neither bool nor number leaves jump false and falls
			// through.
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
