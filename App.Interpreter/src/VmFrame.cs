using System;
using System.Collections.Generic;

namespace App.Interpreter
{
    /// <summary>
    /// One running program: its instructions, operand stack, locals and the index of the next
    /// instruction. Run executes from the first instruction until a handler returns
    /// ExecutionState.Return or the index leaves the program.
    /// </summary>
    public class VmFrame
    {
        private readonly List<Instruction> instructions;

        public VmFrame(IEnumerable<Instruction> instructions)
        {
            this.instructions = new List<Instruction>(instructions);
            Stack = new ValueStack();
            Locals = new VmLocals();
        }

        public ValueStack Stack { get; private set; }

        public VmLocals Locals { get; private set; }

        public int InstructionIndex { get; set; }

        /// <summary>
        /// Maps a branch target address to the index of the instruction at that address.
        /// </summary>
        public int CalInstructionIndex(int address)
        {
            int index = instructions.FindIndex(i => i.Offset == address);
            if (index < 0)
            {
                throw new InvalidOperationException(string.Format("No instruction at address {0}", address));
            }
            return index;
        }

        public int FindInstructionIndex(int address) { return CalInstructionIndex(address); }

        public int getInstructionIndex(int address) { return CalInstructionIndex(address); }

        /// <summary>
        /// Runs the program and returns the value left on top of the stack, or null when it is empty.
        /// </summary>
        public object Run()
        {
            InstructionIndex = 0;
            while (InstructionIndex >= 0 && InstructionIndex < instructions.Count)
            {
                Instruction instruction = instructions[InstructionIndex];
                ExecutionState state;
                instruction.Handler.Execute(this, instruction, out state);
                if (state == ExecutionState.Return)
                {
                    break;
                }
            }
            return Stack.Count > 0 ? Stack.Pop().GetValue() : null;
        }
    }
}
