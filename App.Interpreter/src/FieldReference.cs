using System.Reflection;

namespace App.Interpreter
{
    /// <summary>
    /// A stack value that stands for a field of an object (or a static field when the target is
    /// null); CallOperation runs a method on the field's value and stores the result back.
    /// </summary>
    public class FieldReference
    {
        private readonly FieldInfo field;
        private readonly object target;

        public FieldReference(FieldInfo field, object target)
        {
            this.field = field;
            this.target = target;
        }

        /// <summary>
        /// The field's value, or null when the field holds null.
        /// </summary>
        public StackValue getValue(VmFrame vmContext)
        {
            object value = field.GetValue(target);
            return value == null ? null : new StackValue(value);
        }

        public void setValue(VmFrame vmContext, object value)
        {
            field.SetValue(target, value);
        }
    }
}
