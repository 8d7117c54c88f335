/*
 * Pops two values, right first because it sits on top, and pushes 1 when they are equal or 0 when
 * not, then moves on to the next instruction. When both are numeric or boolean, the left value's
 * runtime type picks a branch: some branches convert the right value to the left's type, others
 * widen the left to long and let NumericEquals choose a comparison from the right value's boxed
 * type. Any other pair is equal only when both values are null.
 */
using System;

namespace App.Interpreter
{
    public class EqualOpcode : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            StackValue right = vmContext.Stack.Pop();
            StackValue left = vmContext.Stack.Pop();

            if ((left.IsNumeric() || left.IsBoolean()) && (right.IsNumeric() || right.IsBoolean()))
            {
                if (left.IsInt16())
                {
                    // Values are compared exactly, so short 3 does not equal double 3.4. A
                    // right value outside the Int16 range gives 0.
                    vmContext.Stack.Push(NumericEquals((short)left.GetValue(), right.GetValue()) ? 1 : 0);
                }
                else if (left.IsInt32() && right.IsInt32())
                {
                    vmContext.Stack.Push((int)left.GetValue() == (int)right.GetValue() ? 1 : 0);
                }
                else if (left.IsInt64() && right.IsInt64())
                {
                    vmContext.Stack.Push((long)left.GetValue() == (long)right.GetValue() ? 1 : 0);
                }
                else if (left.IsUInt16())
                {
                    // Convert.ToUInt16 throws OverflowException for a negative right value or one
                    // above 65535.
                    vmContext.Stack.Push((ushort)left.GetValue() == System.Convert.ToUInt16(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsUInt32())
                {
                    if (right.IsUInt32())
                    {
                        vmContext.Stack.Push((uint)left.GetValue() == System.Convert.ToUInt32(right.GetValue()) ? 1 : 0);
                    }
                    else
                    {
                        // Values are compared by number, so uint 4294967295 does not equal int -1.
                        vmContext.Stack.Push(NumericEquals((uint)left.GetValue(), right.GetValue()) ? 1 : 0);
                    }
                }
                else if (left.IsUInt64())
                {
                    if (right.IsUInt64())
                    {
                        vmContext.Stack.Push((ulong)left.GetValue() == System.Convert.ToUInt64(right.GetValue()) ? 1 : 0);
                    }
                    else
                    {
                        ulong unsignedLeft = (ulong)left.GetValue();
                        // Up to long.MaxValue the left fits in a long and goes through
                        // NumericEquals; above it, only a double right is compared, against the
                        // left converted to double, and every other right type gives 0.
                        vmContext.Stack.Push(unsignedLeft <= long.MaxValue ? (NumericEquals((long)unsignedLeft, right.GetValue()) ? 1 : 0) : (right.IsDouble() && (double)right.GetValue() == unsignedLeft ? 1 : 0));
                    }
                }
                else if (left.IsDouble())
                {
                    if (double.IsNaN((double)left.GetValue()) || double.IsNaN(System.Convert.ToDouble(right.GetValue())))
                    {
                        vmContext.Stack.Push(0);
                    }
                    else
                    {
                        vmContext.Stack.Push((double)left.GetValue() == System.Convert.ToDouble(right.GetValue()) ? 1 : 0);
                    }
                }
                else if (left.IsByte())
                {
                    vmContext.Stack.Push(NumericEquals((byte)left.GetValue(), right.GetValue()) ? 1 : 0);
                }
                else if (left.IsDecimal())
                {
                    vmContext.Stack.Push((decimal)left.GetValue() == System.Convert.ToDecimal(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsSByte())
                {
                    // Convert.ToSByte throws OverflowException for a right value outside -128 to
                    // 127, such as int 200.
                    vmContext.Stack.Push((sbyte)left.GetValue() == System.Convert.ToSByte(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsSingle())
                {
                    if (float.IsNaN((float)left.GetValue()) || float.IsNaN(System.Convert.ToSingle(right.GetValue())))
                    {
                        vmContext.Stack.Push(0);
                    }
                    else
                    {
                        // The right is narrowed to float before comparing, so float 0.1 against
                        // double 0.1 gives 1.
                        vmContext.Stack.Push((float)left.GetValue() == System.Convert.ToSingle(right.GetValue()) ? 1 : 0);
                    }
                }
                else if (left.IsChar())
                {
                    vmContext.Stack.Push((char)left.GetValue() == System.Convert.ToChar(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsBoolean())
                {
                    // Convert.ToInt64 turns true into 1 and false into 0, so true equals int 1 and
                    // double 1.0.
                    vmContext.Stack.Push(NumericEquals(System.Convert.ToInt64(left.GetValue()), right.GetValue()) ? 1 : 0);
                }
                else if (left.IsInt32() || left.IsInt64())
                {
                    // Reached when the left is Int32 or Int64 and the right has a different type;
                    // int 5 against long 5 or double 5.0 gives 1.
                    vmContext.Stack.Push(NumericEquals(System.Convert.ToInt64(left.GetValue()), right.GetValue()) ? 1 : 0);
                }
                else
                {
                    // Reached by type pairs with no branch above.
                    // Object == compares references, so two separately boxed values give 0.
                    if (left.GetValue() == right.GetValue())
                    {
                        vmContext.Stack.Push(1);
                    }
                    else
                    {
                        vmContext.Stack.Push(0);
                    }
                }
            }
            else if (left.GetValue() == null && right.GetValue() == null)
            {
                vmContext.Stack.Push(1);
            }
            else
            {
                vmContext.Stack.Push(0);
            }

            // Every path ends here, so this opcode always continues with the next instruction.
            state = ExecutionState.Continue;
            vmContext.InstructionIndex++;
        }

        /// <summary>
        /// Compares a long left with a boxed numeric or boolean right. Float and double rights are
        /// compared as double and decimal rights as decimal, so 3 against 3.4 gives false. A ulong
        /// right matches only a non-negative left, so -1 against 18446744073709551615 gives false
        /// although the cast alone would make them equal. Every other right goes through
        /// Convert.ToInt64, which turns a bool into 0 or 1.
        /// </summary>
        private static bool NumericEquals(long left, object right)
        {
            if (right is double || right is float)
            {
                return System.Convert.ToDouble(right) == left;
            }
            if (right is decimal)
            {
                return (decimal)right == left;
            }
            if (right is ulong)
            {
                return left >= 0 && (ulong)right == (ulong)left;
            }
            return left == System.Convert.ToInt64(right);
        }
    }
}
