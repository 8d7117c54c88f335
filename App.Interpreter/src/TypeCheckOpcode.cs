/*
 * Pops a value and pushes it back if its runtime type can be assigned to the type the operand's
 * token resolves to, or pushes a null value otherwise, then continues with the next instruction.
 */
using System;

namespace App.Interpreter
{
    public class TypeCheckOpcode : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            int typeToken = (int)instruction.Operand.GetValue();

            StackValue item = vmContext.Stack.Pop();

            object value = item.GetValue();

            // A null input yields null without resolving the token.
            if (value != null)
            {
                Type valueType = value.GetType();

                Type targetType = ResolveType(typeToken);

                // Checked against the boxed value's runtime type, so a boxed int passes a target
                // of object and fails a target of string.
                if (targetType.IsAssignableFrom(valueType))
                {
                    vmContext.Stack.Push(value);
                }
                else
                {
                    vmContext.Stack.Push(new StackValue(null));
                }
            }
            else
            {
                vmContext.Stack.Push(new StackValue(null));
            }

            state = ExecutionState.Continue;
            vmContext.InstructionIndex++;
        }
    }
}
