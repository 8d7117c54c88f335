using System.Collections.Generic;

namespace App.Interpreter
{
    /// <summary>
    /// The frame's operand stack. Push(object) wraps a value; Push(StackValue) pushes the item
    /// itself, a null item as a StackValue holding null. push/pop are the same operations.
    /// </summary>
    public class ValueStack
    {
        private readonly Stack<StackValue> items = new Stack<StackValue>();

        public int Count
        {
            get { return items.Count; }
        }

        public void Push(StackValue item)
        {
            items.Push(item ?? new StackValue(null));
        }

        public void Push(object value)
        {
            items.Push(new StackValue(value));
        }

        public StackValue Pop()
        {
            return items.Pop();
        }

        public void push(StackValue item) { Push(item); }
        public void push(object value) { Push(value); }
        public StackValue pop() { return Pop(); }
    }
}
