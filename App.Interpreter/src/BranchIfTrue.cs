/*
 * Pops one value and jumps when it counts as true: a bool by its value, a number when nonzero, any
 * other non-null value always; otherwise it advances one instruction.
 */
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
			object operand = value.Get();
			bool jump = false;
			if (value.IsOfTypeBool())
			{
				jump = Convert.ToBoolean(operand);
			}
			else if (value.IsOfTypeNumber())
			{
				// Numbers are compared against zero as doubles, so any nonzero fraction
				// counts as true.
				jump = (ToDouble(operand) != 0);
			}
			else if (operand != null)
			{
				// Any other non-null value counts as true, while null leaves jump false.
				jump = true;
			}
			if (jump)
			{
				// The operand must hold a boxed int, or this unboxing cast throws.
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
