/*
 * Jumps through a table: pops a selector and, when it falls within the operand's entries, moves to
 * the index found for that entry's label; otherwise execution falls through to the next
 * instruction.
 */
using System;
using System.Collections.Generic;

namespace App.Interpreter
{
    public class SwitchOpcode : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            Dictionary<int, StackValue> targets = (Dictionary<int, StackValue>)instruction.Operand.GetValue();

            int selector = Convert.ToInt32(vmContext.Stack.Pop().GetValue());

            // The table is indexed by position, so with Count 3 a selector of 3 or -1 falls
            // through, and a key missing from 0 to Count - 1 throws KeyNotFoundException.
            if (selector >= 0 && selector < targets.Count)
            {
                int label = (int)targets[selector].GetValue();

                int targetIndex = vmContext.FindInstructionIndex(label);

                // Set directly and not incremented, so execution resumes at the index
                // FindInstructionIndex returned.
                vmContext.InstructionIndex = targetIndex;

                state = ExecutionState.Continue;

                return;
            }

            state = ExecutionState.Continue;
            vmContext.InstructionIndex++;
        }
    }
}
