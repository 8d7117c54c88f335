using System;
using System.Reflection;

namespace App.Interpreter
{
    /// <summary>
    /// The arguments of one call, popped from the stack (last parameter on top).
    /// </summary>
    public class ArgumentBuilder
    {
        private readonly StackValue[] arguments;

        public ArgumentBuilder(StackValue[] arguments)
        {
            this.arguments = arguments;
        }

        /// <summary>
        /// The argument values for MethodBase.Invoke; a value of another primitive type than its
        /// parameter is converted to it.
        /// </summary>
        public object[] toArray(ParameterInfo[] parameters)
        {
            object[] values = new object[arguments.Length];
            for (int i = 0; i < arguments.Length; i++)
            {
                object value = arguments[i].GetValue();
                Type type = parameters[i].ParameterType;
                if (type.IsByRef)
                {
                    type = type.GetElementType();
                }
                if (value != null && !type.IsInstanceOfType(value) && value is IConvertible)
                {
                    value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
                }
                values[i] = value;
            }
            return values;
        }

        /// <summary>
        /// After the call, writes the values of arguments read from locals back into those locals,
        /// so ref and out results reach the frame.
        /// </summary>
        public void changeRefArguments(VmFrame vmContext, object[] parameters)
        {
            for (int i = 0; i < arguments.Length; i++)
            {
                if (arguments[i].isReferenceType() == 1)
                {
                    vmContext.Locals.setValue(arguments[i].refType(), new StackValue(parameters[i]));
                }
            }
        }
    }
}
