/*
 * Unconditionally sets InstructionIndex from the operand through CalInstructionIndex and leaves
 * the stack untouched.
 */
namespace App.Interpreter
{
	public class Jump : InstructionHandler
	{
		public override string GetName()
		{
			return this.GetType().Name;
		}

		public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
		{
			// The operand must be a boxed int, or the cast throws.
			int index = (int)instruction.Operand.Get();
			vmContext.InstructionIndex = vmContext.CalInstructionIndex(index);
			state = ExecutionState.OK;
		}
	}
}
