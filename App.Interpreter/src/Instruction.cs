namespace App.Interpreter
{
    /// <summary>
    /// One instruction of a program: its address (branch operands name addresses), the handler that
    /// runs it, its operand and its flag bits (bit 4 unsigned, bit 8 checked; the arithmetic
    /// handlers read the same bits as opCode).
    /// </summary>
    public class Instruction
    {
        public Instruction(int offset, InstructionHandler handler, object operand = null, uint flags = 0)
        {
            Offset = offset;
            Handler = handler;
            Operand = new StackValue(operand);
            Flags = flags;
        }

        public int Offset { get; private set; }

        public InstructionHandler Handler { get; private set; }

        public StackValue Operand { get; private set; }

        public StackValue operand
        {
            get { return Operand; }
        }

        public uint Flags { get; private set; }

        public uint opCode
        {
            get { return Flags; }
        }
    }
}
