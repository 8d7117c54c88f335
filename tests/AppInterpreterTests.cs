/*
 * Unit tests for the App.Interpreter stack machine. Each one builds a VmFrame over a short
 * Instruction list and pushes operands with the Frame helper. It then either runs the whole
 * program or executes one handler directly. Finally it checks the returned value, what is left on
 * the stack, or the frame's next InstructionIndex. Operands are pushed bottom to top, so a test's
 * last value is the top of the stack.
 */
using System;
using System.Collections.Generic;
using App.Interpreter;
using Xunit;

namespace Store.Tests
{
    public class AppInterpreterTests
    {
        /// <summary>
        /// Pushes the values in argument order, so the last one given ends on top and is the first
        /// operand a handler pops.
        /// </summary>
        private static VmFrame Frame(IEnumerable<Instruction> program, params object[] stackBottomToTop)
        {
            var frame = new VmFrame(program);
            foreach (object value in stackBottomToTop)
            {
                frame.Stack.Push(value);
            }
            return frame;
        }

        [Fact]
        public void Program_TakesEqualBranch_SkipsGreaterBranch_AndReturnsDifference()
        {
            // 5 == 5 jumps over the early return; 2 > 8 is false, so the subtraction runs: 10 - 3.
            var program = new[]
            {
                new Instruction(0, new BranchIfEqual(), 2),
                new Instruction(1, new PopStackOperation()),
                new Instruction(2, new BranchIfGreaterThan(), 4),
                new Instruction(3, new SubtractOperation()),
                new Instruction(4, new PopStackOperation()),
            };
            // Trace: BranchIfEqual pops 5 and 5 and jumps to label 2. BranchIfGreaterThan pops 8
            // and 2 and falls through. The subtraction turns 10 and 3 into 7, and the final
            // PopStackOperation returns that 7.
            var frame = Frame(program, 10, 3, 2, 8, 5, 5);

            object result = frame.Run();

            Assert.Equal(7, result);
            // Each branch consumes its two operands and the last pop takes the 7, so any value a
            // handler left behind would make this count nonzero.
            Assert.Equal(0, frame.Stack.Count);
        }

        [Fact]
        public void BranchIfEqual_EqualStringsOrBooleansInSeparateObjects_Jump()
        {
            ExecutionState state;
            foreach (var handler in new InstructionHandler[] { new BranchIfEqual(), new BranchIfEqualOperation() })
            {
                // new string('a', 1) + "b" builds a second string object equal to "ab", and the
                // two trues are boxed separately. A handler that compared references instead of
                // values would therefore not jump.
                foreach (var pair in new[] { new object[] { "ab", new string('a', 1) + "b" }, new object[] { true, true } })
                {
                    // Operand 2 is the label of the third instruction, which here is also its
                    // index.
                    var program = new[] { new Instruction(0, handler, 2), new Instruction(1, new Nop()), new Instruction(2, new Nop()) };
                    var frame = Frame(program, pair);
                    program[0].Handler.Execute(frame, program[0], out state);
                    Assert.Equal(2, frame.InstructionIndex);
                }
            }
        }

        [Fact]
        public void Subtract_UnsignedAndCheckedFlags()
        {
            // Flag 4 is the unsigned flag used below; the operand is null because subtraction
            // takes its operands from the stack.
            var unsigned = new Instruction(0, new SubtractOperation(), null, 4u);
            var frame = Frame(new[] { unsigned }, (short)10, (short)3);
            ExecutionState state;
            unsigned.Handler.Execute(frame, unsigned, out state);
            // short 10 minus short 3 with the unsigned flag comes back as ushort 7, an unsigned
            // value of the operands' width.
            Assert.Equal((ushort)7, frame.Stack.Pop().GetValue());

            var checkedUnsigned = new Instruction(0, new SubtractOperation(), null, 8u | 4u);
            frame = Frame(new[] { checkedUnsigned }, 3, 5);
            // With the checked flag 8 added, 3 - 5 cannot be represented unsigned, so the handler
            // throws instead of wrapping.
            Assert.Throws<OverflowException>(() => checkedUnsigned.Handler.Execute(frame, checkedUnsigned, out state));

            var wrapping = new Instruction(0, new SubtractOperation(), null, 4u);
            frame = Frame(new[] { wrapping }, 3, 5);
            wrapping.Handler.Execute(frame, wrapping, out state);
            // Unchecked, the same int operands wrap: 3 - 5 = -2, read as uint, is 2^32 - 2 =
            // 4294967294.
            Assert.Equal(4294967294u, frame.Stack.Pop().GetValue());
        }

        [Fact]
        public void Switch_JumpsToCaseLabel_OutOfRangeFallsThrough()
        {
            // Maps each case number to the label to jump to: case 0 to label 30, case 1 to label
            // 20. The labels deliberately differ from the list positions.
            var targets = new Dictionary<int, StackValue> { { 0, new StackValue(30) }, { 1, new StackValue(20) } };
            var program = new[]
            {
                new Instruction(0, new SwitchOpcode(), targets),
                new Instruction(10, new Nop()),
                new Instruction(20, new Nop()),
                new Instruction(30, new Nop()),
            };
            ExecutionState state;

            var frame = Frame(program, 1);
            program[0].Handler.Execute(frame, program[0], out state);
            // Selector 1 picks label 20, found at index 2, which shows that the jump resolves
            // labels rather than indices.
            Assert.Equal(2, frame.InstructionIndex);

            // A selector past the last case (2) or a negative one (-1) matches no case, so
            // execution continues at the next instruction, index 1.
            foreach (int selector in new[] { 2, -1 })
            {
                frame = Frame(program, selector);
                program[0].Handler.Execute(frame, program[0], out state);
                Assert.Equal(1, frame.InstructionIndex);
            }
        }

        [Fact]
        public void Equal_UnsignedAgainstOtherIntegerTypes_ComparesTheValues()
        {
            // uint 5 against long 5 and ulong 5 against int 5: the right value was unboxed as
            // int/long, which threw InvalidCastException.
            var equal = new Instruction(0, new EqualOpcode());
            ExecutionState state;
            foreach (var pair in new[] { new object[] { 5u, 5L }, new object[] { 5UL, 5 } })
            {
                var frame = Frame(new[] { equal }, pair);
                equal.Handler.Execute(frame, equal, out state);
                // A true comparison pushes the int 1, not a bool, whatever the mix of integer
                // types compared.
                Assert.Equal(1, frame.Stack.Pop().GetValue());
            }
        }

        [Fact]
        public void CheckCast_ValueOfAnotherType_ThrowsInvalidCast_NullPasses()
        {
            // The token names StackValue, a type of the interpreter's module; a string is none.
            var check = new Instruction(0, new CheckCastOperation(), typeof(StackValue).MetadataToken);
            ExecutionState state;
            var frame = Frame(new[] { check }, "text");
            Assert.Throws<InvalidCastException>(() => check.Handler.Execute(frame, check, out state));

            // A null reference passes the cast check, so the handler leaves it on the stack, where
            // the pop finds it.
            frame = Frame(new[] { check }, (object)null);
            check.Handler.Execute(frame, check, out state);
            Assert.Null(frame.Stack.Pop().GetValue());
        }
    }
}
