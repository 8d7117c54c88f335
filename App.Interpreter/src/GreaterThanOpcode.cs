/*
 * Pops two values, right first because it sits on top, and pushes 1 when the left is greater or 0
 * otherwise, then moves on to the next instruction. For numeric or boolean pairs the left value's
 * runtime type picks how the right is converted before comparing, and a bit of the instruction's
 * Flags sets the result when a NaN is involved. Any other pair orders null below every non-null
 * value.
 */
using System;

namespace App.Interpreter
{
    public class GreaterThanOpcode : InstructionHandler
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
                    // Right is widened to double, so short 3 > double 2.6 gives 1, and a right
                    // value outside Int16 compares by value.
                    vmContext.Stack.Push((short)left.GetValue() > ToDouble(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsInt32() && right.IsInt32())
                {
                    vmContext.Stack.Push((int)left.GetValue() > (int)right.GetValue() ? 1 : 0);
                }
                else if (left.IsInt64() && right.IsInt64())
                {
                    vmContext.Stack.Push((long)left.GetValue() > (long)right.GetValue() ? 1 : 0);
                }
                else if (left.IsUInt16())
                {
                    vmContext.Stack.Push((ushort)left.GetValue() > System.Convert.ToUInt16(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsUInt32())
                {
                    if (right.IsUInt32())
                    {
                        vmContext.Stack.Push((uint)left.GetValue() > System.Convert.ToUInt32(right.GetValue()) ? 1 : 0);
                    }
                    else
                    {
                        // The right is converted to int and its bits read as uint, so right -1
                        // becomes 4294967295 and no uint left is greater than it.
                        vmContext.Stack.Push((uint)left.GetValue() > (uint)System.Convert.ToInt32(right.GetValue()) ? 1 : 0);
                    }
                }
                else if (left.IsUInt64())
                {
                    if (right.IsUInt64())
                    {
                        vmContext.Stack.Push((ulong)left.GetValue() > System.Convert.ToUInt64(right.GetValue()) ? 1 : 0);
                    }
                    else
                    {
                        // Likewise right -1 becomes 18446744073709551615 here, which no ulong left
                        // exceeds.
                        vmContext.Stack.Push((ulong)left.GetValue() > (ulong)System.Convert.ToInt64(right.GetValue()) ? 1 : 0);
                    }
                }
                else if (left.IsDouble())
                {
                    if (double.IsNaN((double)left.GetValue()) || double.IsNaN(System.Convert.ToDouble(right.GetValue())))
                    {
                        // When either side is NaN, bit 0x04 of the instruction's Flags decides the
                        // result: set pushes 1, clear pushes 0, which is what a plain > would
                        // give.
                        if ((instruction.Flags & 0x04) != 0)
                        {
                            vmContext.Stack.Push(1);
                        }
                        else
                        {
                            vmContext.Stack.Push(0);
                        }
                    }
                    else
                    {
                        vmContext.Stack.Push((double)left.GetValue() > System.Convert.ToDouble(right.GetValue()) ? 1 : 0);
                    }
                }
                else if (left.IsByte())
                {
                    vmContext.Stack.Push((byte)left.GetValue() > ToDouble(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsDecimal())
                {
                    // Convert.ToDecimal throws OverflowException for a NaN, infinite or too large
                    // float or double right.
                    vmContext.Stack.Push((decimal)left.GetValue() > System.Convert.ToDecimal(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsSByte())
                {
                    // Convert.ToSByte throws OverflowException for a right outside -128 to 127.
                    vmContext.Stack.Push((sbyte)left.GetValue() > System.Convert.ToSByte(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsSingle())
                {
                    if (float.IsNaN((float)left.GetValue()) || float.IsNaN(System.Convert.ToSingle(right.GetValue())))
                    {
                        // Same NaN rule and Flags bit as the double branch.
                        if ((instruction.Flags & 0x04) != 0)
                        {
                            vmContext.Stack.Push(1);
                        }
                        else
                        {
                            vmContext.Stack.Push(0);
                        }
                    }
                    else
                    {
                        vmContext.Stack.Push((float)left.GetValue() > System.Convert.ToSingle(right.GetValue()) ? 1 : 0);
                    }
                }
                else if (left.IsChar())
                {
                    vmContext.Stack.Push((char)left.GetValue() > System.Convert.ToChar(right.GetValue()) ? 1 : 0);
                }
                else if (left.IsBoolean())
                {
                    vmContext.Stack.Push(ToDouble(left.GetValue()) > ToDouble(right.GetValue()) ? 1 : 0);
                }
                else
                {
                    // Left types and type pairs with no branch above push 0 without comparing.
                    vmContext.Stack.Push(0);
                }
            }
            else if (left.GetValue() == null && right.GetValue() != null)
            {
                vmContext.Stack.Push(0);
            }
            else if (left.GetValue() != null && right.GetValue() == null)
            {
                vmContext.Stack.Push(1);
            }
            else
            {
                // Two nulls, or two non-null values that fail the numeric test, give 0 whatever
                // the values.
                vmContext.Stack.Push(0);
            }

            state = ExecutionState.Continue;
            vmContext.InstructionIndex++;
        }
    }
}
