namespace App.Interpreter
{
    /// <summary>
    /// What a handler tells VmFrame.Run after one instruction: OK (0, the default) and Continue go
    /// on at InstructionIndex; Return ends the frame with the result on top of the stack.
    /// </summary>
    public enum ExecutionState
    {
        OK,
        Continue,
        Return
    }
}
