namespace App.Interpreter
{
	public class BranchIfNull : InstructionHandler
	{
		public override string GetName()
		{
			return this.GetType().Name;
		}

		public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
		{
			// The value is consumed whichever way the branch goes.
			StackValue value = vmContext.Stack.Pop();
			object obj = value.Get();
			// Only null jumps. A boxed 0 or false still falls through.
			if (obj == null)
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
