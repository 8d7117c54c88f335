using System;
using System.Reflection;

namespace App.Interpreter
{
    /// <summary>
    /// Base of every opcode handler. Execute runs one instruction on the frame; the base one does
    /// nothing and moves to the next instruction. Metadata tokens are resolved against this
    /// assembly's module, as CastOperation does.
    /// </summary>
    public abstract class InstructionHandler
    {
        public abstract string GetName();

        public virtual void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            state = ExecutionState.Continue;
            vmContext.InstructionIndex++;
        }

        protected Type ResolveType(int typeToken)
        {
            return typeof(InstructionHandler).Module.ResolveType(typeToken);
        }

        protected Type resolveType(int typeToken)
        {
            return ResolveType(typeToken);
        }

        protected MethodBase resolveMethod(int methodToken)
        {
            return typeof(InstructionHandler).Module.ResolveMethod(methodToken);
        }

        protected MemberInfo resolveMember(int memberToken)
        {
            return typeof(InstructionHandler).Module.ResolveMember(memberToken);
        }

        /// <summary>
        /// Pops one argument for each parameter; the last parameter's argument is on top.
        /// </summary>
        protected ArgumentBuilder executeCommon(VmFrame vmContext, ParameterInfo[] parameters)
        {
            StackValue[] arguments = new StackValue[parameters.Length];
            for (int i = parameters.Length - 1; i >= 0; i--)
            {
                arguments[i] = vmContext.Stack.Pop();
            }
            return new ArgumentBuilder(arguments);
        }

        protected object executeDotNetMethod(MethodInfo method, object target, object[] parameters)
        {
            return method.Invoke(target, parameters);
        }

        /// <summary>
        /// A value as a double for comparisons; a char counts as its code, which Convert.ToDouble
        /// refuses.
        /// </summary>
        protected static double ToDouble(object value)
        {
            return value is char ? (char)value : Convert.ToDouble(value);
        }
    }
}
