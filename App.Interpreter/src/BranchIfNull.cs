/*
 * Pops one value and jumps to the operand's target only when it is null; any other value,
 * including 0 or false, moves InstructionIndex to the next instruction.
 */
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
			StackValue value = vmContext.Stack.Pop();
			object operand = value.Get();
			if (operand == null)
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
