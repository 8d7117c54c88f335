using System.Collections.Generic;

namespace App.Interpreter
{
    /// <summary>
    /// The frame's local variables by index. getValue returns the value tagged with its index, so a
    /// call that changes it can store it back with setValue.
    /// </summary>
    public class VmLocals
    {
        private readonly Dictionary<int, object> values = new Dictionary<int, object>();

        public void setValue(int index, StackValue value)
        {
            values[index] = value == null ? null : value.GetValue();
        }

        public StackValue getValue(int index)
        {
            object value;
            values.TryGetValue(index, out value);
            return new StackValue(value, index);
        }
    }
}
