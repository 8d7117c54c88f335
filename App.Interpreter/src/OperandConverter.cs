/*
 * Implements one interpreter instruction that converts the value on top of the frame's stack to
 * another numeric type chosen by the instruction operand. Execute pops one value and identifies
 * its kind through a chain of Is* checks: Int16, Int32, Int64, UInt16, UInt32, UInt64, Double,
 * Byte, Decimal, SByte, Single, then Char. Bit 4 of the instruction flags then decides whether
 * target codes 1 to 4 produce unsigned or signed results. The converted value is pushed back in
 * place of the popped one. All of this runs in a checked context, so an out-of-range integral
 * result throws before the frame is told to continue and before its instruction index moves on.
 */
namespace App.Interpreter {
    /// <summary>
    /// Declares no fields of its own, so everything Execute uses comes from the frame passed in and
    /// the instruction being run. Nothing is carried from one call to the next.
    /// </summary>
    public class OperandConverter : InstructionHandler {
        /// <summary>
        /// Returns the runtime type name rather than a fixed string, so a subclass would report its
        /// own class name. For this class the result is "OperandConverter".
        /// </summary>
        public override string GetName() {
            return GetType().Name;
        }
        /// <summary>
        /// Contract: the instruction operand holds a target type code, and the frame's stack holds
        /// the value to convert. On success exactly one value is popped, at most one is pushed,
        /// state is Continue and InstructionIndex grows by one. If a conversion throws, the out
        /// parameter is never assigned by this method and the index is not advanced.
        /// </summary>
        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state) {
            // Target codes as the switches below use them. Codes 1 to 4 mean 8, 16, 32 and 64
            // bits, signed unless flag bit 4 is set. Codes 5 to 8 mean byte, ushort, uint and
            // ulong whatever the flag is. Code 9 means double, 10 means float and 11 pushes a null
            // StackValue. Any other code matches no case, so nothing is pushed.
            int targetType = (int)instruction.Operand.GetValue();
            // The value is removed before its kind is checked. If it matches none of the twelve
            // Is* checks, or the code is outside 1 to 11, nothing replaces it, and the stack ends
            // one entry shorter than before.
            StackValue source = vmContext.Stack.Pop();
            // In a checked block, integral narrowing and sign changes throw OverflowException when
            // the value does not fit. Double and float to integral conversions also throw, for
            // out-of-range values and for NaN. Decimal to integral conversions throw when out of
            // range regardless of context. Conversions to double or float never throw here; they
            // round or become infinity.
            checked {
                // First kind tested. The else chain means only the first matching Is* check picks
                // the branch, so a value is never converted twice.
                if (source.IsInt16()) {
                    // The value is read back as a short before any conversion, so every case below
                    // starts from the range -32768 to 32767.
                    short shortValue = (short)source.GetValue();
                    // Bit 4 of Flags is the only flag this handler looks at. When it is set, codes
                    // 1 to 4 take their unsigned meaning, so codes 1 to 4 and 5 to 8 give the same
                    // results in this switch.
                    if ((instruction.Flags & 4u) != 0u) {
                        // Unsigned targets. In checked context any negative short throws for codes
                        // 1 to 8, because no unsigned type can hold a value below zero.
                        switch (targetType) {
                        case 1:
                            // Short to byte throws unless the value is in 0 to 255. For example,
                            // 200 gives 200, 256 throws, and -1 throws.
                            vmContext.Stack.Push((object)(byte)shortValue);
                            break;
                        case 2:
                            // Negative shorts throw. Every non-negative short fits, since the
                            // largest short, 32767, is below the ushort maximum of 65535.
                            vmContext.Stack.Push((object)(ushort)shortValue);
                            break;
                        case 3:
                            // Widening in size but changing sign, so the only failure is a
                            // negative value. For example, 5 gives 5u and -5 throws
                            // OverflowException.
                            vmContext.Stack.Push((object)(uint)shortValue);
                            break;
                        case 4:
                            // Same rule as the uint case: non-negative shorts convert exactly, and
                            // negative ones throw.
                            vmContext.Stack.Push((object)(ulong)shortValue);
                            break;
                        case 5:
                            // Code 5 repeats code 1 of this flagged switch, so 255 gives 255 and
                            // -1 throws here as well.
                            vmContext.Stack.Push((object)(byte)shortValue);
                            break;
                        case 6:
                            vmContext.Stack.Push((object)(ushort)shortValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((object)(uint)shortValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((object)(ulong)shortValue);
                            break;
                        case 9:
                            // Every short is exactly representable as a double, so this case
                            // neither rounds nor throws.
                            vmContext.Stack.Push((object)(double)shortValue);
                            break;
                        case 10:
                            // A float's 24-bit mantissa covers the whole 16-bit range, so short to
                            // float is also exact.
                            vmContext.Stack.Push((object)(float)shortValue);
                            break;
                        case 11:
                            // Code 11 drops the converted value entirely and pushes null. The cast
                            // to StackValue makes the compiler choose the Push overload that takes
                            // a StackValue, not the object one.
                            vmContext.Stack.Push((StackValue)null);
                            break;
                        }
                    } else {
                        // Signed targets for codes 1 to 4. Codes 5 to 8 still produce unsigned
                        // types here, so they behave the same as in the flagged branch.
                        switch (targetType) {
                        case 1:
                            // Short to sbyte throws outside -128 to 127. For example, -100 gives
                            // -100 and 300 throws OverflowException.
                            vmContext.Stack.Push((object)(sbyte)shortValue);
                            break;
                        case 2:
                            // The target is the source's own type, so the boxed value is pushed
                            // unchanged and no range check takes place.
                            vmContext.Stack.Push((object)shortValue);
                            break;
                        case 3:
                            // Pure widening: every short fits in an int, so this always succeeds
                            // with the same numeric value.
                            vmContext.Stack.Push((object)(int)shortValue);
                            break;
                        case 4:
                            // Widening to 64 bits; it always succeeds and keeps the sign, so -7
                            // stays -7L.
                            vmContext.Stack.Push((object)(long)shortValue);
                            break;
                        case 5:
                            // Unsigned even without the flag, so a negative short still throws.
                            // For example, -1 throws and 42 gives (byte)42.
                            vmContext.Stack.Push((object)(byte)shortValue);
                            break;
                        case 6:
                            // Negative shorts throw even though the flag is clear, because code 6
                            // always means ushort.
                            vmContext.Stack.Push((object)(ushort)shortValue);
                            break;
                        case 7:
                            vmContext.Stack.Push((object)(uint)shortValue);
                            break;
                        case 8:
                            vmContext.Stack.Push((object)(ulong)shortValue);
                            break;
                        case 9:
                            // Exact for every short, as in the flagged branch; doubles are
                            // produced the same way whatever the flag.
                            vmContext.Stack.Push((object)(double)shortValue);
                            break;
                        case 10:
                            vmContext.Stack.Push((object)(float)shortValue);
                            break;
                        case 11:
                            // Same null result as the flagged branch: the popped short is
                            // discarded whatever the flag.
                            vmContext.Stack.Push((StackValue)null);
                            break;
                        }
                    }
                } else {
                    // Reached only when the value is not an Int16. The same twelve-code layout
                    // repeats for each source kind below, with only the range rules changing.
                    if (source.IsInt32()) {
                        // The 32-bit source range is -2147483648 to 2147483647, which is wider
                        // than every 8- and 16-bit target.
                        int intValue = (int)source.GetValue();
                        if ((instruction.Flags & 4u) != 0u) {
                            switch (targetType) {
                            case 1:
                                // Int to byte accepts 0 to 255 only. For example, 255 gives 255,
                                // and both 256 and -1 throw.
                                vmContext.Stack.Push((object)(byte)intValue);
                                break;
                            case 2:
                                // Accepts 0 to 65535. For example, 70000 throws, even though it
                                // would fit in a uint.
                                vmContext.Stack.Push((object)(ushort)intValue);
                                break;
                            case 3:
                                // Only negative ints fail. For example, 2147483647 gives
                                // 2147483647u and -2147483648 throws.
                                vmContext.Stack.Push((object)(uint)intValue);
                                break;
                            case 4:
                                // Same sign-only rule at 64 bits; every non-negative int converts
                                // exactly.
                                vmContext.Stack.Push((object)(ulong)intValue);
                                break;
                            case 5:
                                vmContext.Stack.Push((object)(byte)intValue);
                                break;
                            case 6:
                                vmContext.Stack.Push((object)(ushort)intValue);
                                break;
                            case 7:
                                vmContext.Stack.Push((object)(uint)intValue);
                                break;
                            case 8:
                                vmContext.Stack.Push((object)(ulong)intValue);
                                break;
                            case 9:
                                // A double's 53-bit mantissa holds any 32-bit integer exactly, so
                                // no rounding occurs.
                                vmContext.Stack.Push((object)(double)intValue);
                                break;
                            case 10:
                                // This can round, though it never throws. For example, 16777217
                                // (2^24 + 1) becomes 16777216f, because a float keeps only 24
                                // significant bits.
                                vmContext.Stack.Push((object)(float)intValue);
                                break;
                            case 11:
                                vmContext.Stack.Push((StackValue)null);
                                break;
                            }
                        } else {
                            // Signed targets for ints. Code 3 is the identity here, and code 4 is
                            // the only widening signed case.
                            switch (targetType) {
                            case 1:
                                // Accepts -128 to 127. For example, 127 gives 127 and 128 throws
                                // OverflowException.
                                vmContext.Stack.Push((object)(sbyte)intValue);
                                break;
                            case 2:
                                // Accepts -32768 to 32767. For example, 40000 throws here but
                                // would pass code 6 as a ushort.
                                vmContext.Stack.Push((object)(short)intValue);
                                break;
                            case 3:
                                // The identity case: the int is boxed and pushed again as it was
                                // read, with no range check.
                                vmContext.Stack.Push((object)intValue);
                                break;
                            case 4:
                                // Always succeeds, and sign extension keeps negative values
                                // negative.
                                vmContext.Stack.Push((object)(long)intValue);
                                break;
                            case 5:
                                // Code 5 is byte even when the flag is clear, so -1 throws here,
                                // unlike code 1 in this switch.
                                vmContext.Stack.Push((object)(byte)intValue);
                                break;
                            case 6:
                                vmContext.Stack.Push((object)(ushort)intValue);
                                break;
                            case 7:
                                vmContext.Stack.Push((object)(uint)intValue);
                                break;
                            case 8:
                                vmContext.Stack.Push((object)(ulong)intValue);
                                break;
                            case 9:
                                // Exact for the full int range, since double represents every
                                // 32-bit integer.
                                vmContext.Stack.Push((object)(double)intValue);
                                break;
                            case 10:
                                // Rounds for magnitudes above 2^24 but never throws, for the same
                                // reason as the flagged float case.
                                vmContext.Stack.Push((object)(float)intValue);
                                break;
                            case 11:
                                vmContext.Stack.Push((StackValue)null);
                                break;
                            }
                        }
                    } else {
                        // 64-bit source. Most targets are narrower, so the checked range tests do
                        // most of the work in this branch.
                        if (source.IsInt64()) {
                            // The source range is about ±9.22e18, which goes beyond every 32-bit
                            // target and, for negative values, beyond ulong.
                            long longValue = (long)source.GetValue();
                            if ((instruction.Flags & 4u) != 0u) {
                                switch (targetType) {
                                case 1:
                                    // Throws for anything outside 0 to 255. For example, 300L
                                    // throws and 200L gives 200.
                                    vmContext.Stack.Push((object)(byte)longValue);
                                    break;
                                case 2:
                                    vmContext.Stack.Push((object)(ushort)longValue);
                                    break;
                                case 3:
                                    // Accepts 0 to 4294967295. For example, 3000000000L gives
                                    // 3000000000u and 5000000000L throws.
                                    vmContext.Stack.Push((object)(uint)longValue);
                                    break;
                                case 4:
                                    // Only negative longs throw. long.MaxValue converts exactly,
                                    // because it is below ulong.MaxValue.
                                    vmContext.Stack.Push((object)(ulong)longValue);
                                    break;
                                case 5:
                                    vmContext.Stack.Push((object)(byte)longValue);
                                    break;
                                case 6:
                                    vmContext.Stack.Push((object)(ushort)longValue);
                                    break;
                                case 7:
                                    vmContext.Stack.Push((object)(uint)longValue);
                                    break;
                                case 8:
                                    vmContext.Stack.Push((object)(ulong)longValue);
                                    break;
                                case 9:
                                    // Never throws, but longs beyond 2^53 in magnitude can round.
                                    // For example, 9007199254740993 becomes 9007199254740992.0.
                                    vmContext.Stack.Push((object)(double)longValue);
                                    break;
                                case 10:
                                    // Rounds to about 7 significant digits; this never throws for
                                    // any long.
                                    vmContext.Stack.Push((object)(float)longValue);
                                    break;
                                case 11:
                                    vmContext.Stack.Push((StackValue)null);
                                    break;
                                }
                            } else {
                                // Signed targets. Code 4 here is the identity for longs, and codes
                                // 1 to 3 narrow with checks.
                                switch (targetType) {
                                case 1:
                                    vmContext.Stack.Push((object)(sbyte)longValue);
                                    break;
                                case 2:
                                    // Throws outside -32768 to 32767. For example, -40000L throws.
                                    vmContext.Stack.Push((object)(short)longValue);
                                    break;
                                case 3:
                                    // Throws outside the int range. For example, 3000000000L
                                    // throws here but passes code 7 as a uint.
                                    vmContext.Stack.Push((object)(int)longValue);
                                    break;
                                case 4:
                                    // Identity: the long is re-boxed and pushed with no
                                    // conversion.
                                    vmContext.Stack.Push((object)longValue);
                                    break;
                                case 5:
                                    // Code 5 is an unsigned byte, so a negative long such as -1L
                                    // throws here.
                                    vmContext.Stack.Push((object)(byte)longValue);
                                    break;
                                case 6:
                                    vmContext.Stack.Push((object)(ushort)longValue);
                                    break;
                                case 7:
                                    vmContext.Stack.Push((object)(uint)longValue);
                                    break;
                                case 8:
                                    // Negative longs throw; non-negative ones always fit in a
                                    // ulong.
                                    vmContext.Stack.Push((object)(ulong)longValue);
                                    break;
                                case 9:
                                    vmContext.Stack.Push((object)(double)longValue);
                                    break;
                                case 10:
                                    vmContext.Stack.Push((object)(float)longValue);
                                    break;
                                case 11:
                                    vmContext.Stack.Push((StackValue)null);
                                    break;
                                }
                            }
                        } else {
                            // Unsigned 16-bit source, 0 to 65535. It can never be negative, so
                            // only upper limits can fail.
                            if (source.IsUInt16()) {
                                // Because the source is never negative, every unsigned target of
                                // 16 bits or more accepts every value.
                                ushort ushortValue = (ushort)source.GetValue();
                                if ((instruction.Flags & 4u) != 0u) {
                                    switch (targetType) {
                                    case 1:
                                        // Only values above 255 throw. For example, 256 throws and
                                        // 255 gives 255.
                                        vmContext.Stack.Push((object)(byte)ushortValue);
                                        break;
                                    case 2:
                                        // Identity: the flag is set and code 2 means ushort, so
                                        // the value goes back unchanged.
                                        vmContext.Stack.Push((object)ushortValue);
                                        break;
                                    case 3:
                                        // Always succeeds, since the uint range contains 0 to
                                        // 65535.
                                        vmContext.Stack.Push((object)(uint)ushortValue);
                                        break;
                                    case 4:
                                        vmContext.Stack.Push((object)(ulong)ushortValue);
                                        break;
                                    case 5:
                                        vmContext.Stack.Push((object)(byte)ushortValue);
                                        break;
                                    case 6:
                                        // Code 6 is ushort in both branches, so this is also an
                                        // identity push.
                                        vmContext.Stack.Push((object)ushortValue);
                                        break;
                                    case 7:
                                        vmContext.Stack.Push((object)(uint)ushortValue);
                                        break;
                                    case 8:
                                        vmContext.Stack.Push((object)(ulong)ushortValue);
                                        break;
                                    case 9:
                                        // Exact for every ushort; double covers this range with
                                        // room to spare.
                                        vmContext.Stack.Push((object)(double)ushortValue);
                                        break;
                                    case 10:
                                        // Exact as well, because 65535 is far below the 2^24 limit
                                        // of exact float integers.
                                        vmContext.Stack.Push((object)(float)ushortValue);
                                        break;
                                    case 11:
                                        vmContext.Stack.Push((StackValue)null);
                                        break;
                                    }
                                } else {
                                    switch (targetType) {
                                    case 1:
                                        // Only 0 to 127 fit. For example, 128 throws
                                        // OverflowException.
                                        vmContext.Stack.Push((object)(sbyte)ushortValue);
                                        break;
                                    case 2:
                                        // Values above 32767 throw. For example, 40000 throws here
                                        // but passes code 2 when the flag is set.
                                        vmContext.Stack.Push((object)(short)ushortValue);
                                        break;
                                    case 3:
                                        // Always succeeds, since every ushort fits inside the int
                                        // range.
                                        vmContext.Stack.Push((object)(int)ushortValue);
                                        break;
                                    case 4:
                                        // Always succeeds, with no change in value.
                                        vmContext.Stack.Push((object)(long)ushortValue);
                                        break;
                                    case 5:
                                        // Identical to the flagged code 1 case: values above 255
                                        // throw.
                                        vmContext.Stack.Push((object)(byte)ushortValue);
                                        break;
                                    case 6:
                                        // Identity push, independent of the flag, because code 6
                                        // is always ushort.
                                        vmContext.Stack.Push((object)ushortValue);
                                        break;
                                    case 7:
                                        vmContext.Stack.Push((object)(uint)ushortValue);
                                        break;
                                    case 8:
                                        vmContext.Stack.Push((object)(ulong)ushortValue);
                                        break;
                                    case 9:
                                        // Exact widening, the same as in the flagged branch.
                                        vmContext.Stack.Push((object)(double)ushortValue);
                                        break;
                                    case 10:
                                        vmContext.Stack.Push((object)(float)ushortValue);
                                        break;
                                    case 11:
                                        vmContext.Stack.Push((StackValue)null);
                                        break;
                                    }
                                }
                            } else {
                                // Unsigned 32-bit source, 0 to 4294967295, which fits in a long
                                // and a ulong but not in an int.
                                if (source.IsUInt32()) {
                                    uint uintValue = (uint)source.GetValue();
                                    if ((instruction.Flags & 4u) != 0u) {
                                        switch (targetType) {
                                        case 1:
                                            // Throws for values above 255. For example, 1000u
                                            // throws.
                                            vmContext.Stack.Push((object)(byte)uintValue);
                                            break;
                                        case 2:
                                            // Throws for values above 65535. For example, 70000u
                                            // throws.
                                            vmContext.Stack.Push((object)(ushort)uintValue);
                                            break;
                                        case 3:
                                            // Identity: the flag is set and code 3 is uint, so the
                                            // boxed value is pushed back unchanged.
                                            vmContext.Stack.Push((object)uintValue);
                                            break;
                                        case 4:
                                            // Always succeeds; every uint fits in a ulong.
                                            vmContext.Stack.Push((object)(ulong)uintValue);
                                            break;
                                        case 5:
                                            vmContext.Stack.Push((object)(byte)uintValue);
                                            break;
                                        case 6:
                                            vmContext.Stack.Push((object)(ushort)uintValue);
                                            break;
                                        case 7:
                                            // Code 7 is uint in both branches, so this is also an
                                            // identity push.
                                            vmContext.Stack.Push((object)uintValue);
                                            break;
                                        case 8:
                                            vmContext.Stack.Push((object)(ulong)uintValue);
                                            break;
                                        case 9:
                                            // Exact, since every 32-bit unsigned value is below
                                            // 2^53.
                                            vmContext.Stack.Push((object)(double)uintValue);
                                            break;
                                        case 10:
                                            // Rounds above 2^24 without throwing. For example,
                                            // 4294967295u becomes 4294967296f.
                                            vmContext.Stack.Push((object)(float)uintValue);
                                            break;
                                        case 11:
                                            vmContext.Stack.Push((StackValue)null);
                                            break;
                                        }
                                    } else {
                                        switch (targetType) {
                                        case 1:
                                            // Throws above 127. For example, 200u throws here but
                                            // passes code 1 when the flag is set.
                                            vmContext.Stack.Push((object)(sbyte)uintValue);
                                            break;
                                        case 2:
                                            // Throws above 32767. For example, 40000u throws.
                                            vmContext.Stack.Push((object)(short)uintValue);
                                            break;
                                        case 3:
                                            // Throws for values above 2147483647. For example,
                                            // 3000000000u throws, while code 4 would give a long.
                                            vmContext.Stack.Push((object)(int)uintValue);
                                            break;
                                        case 4:
                                            // The only signed target that takes every uint: long
                                            // covers the full 0 to 4294967295 range.
                                            vmContext.Stack.Push((object)(long)uintValue);
                                            break;
                                        case 5:
                                            vmContext.Stack.Push((object)(byte)uintValue);
                                            break;
                                        case 6:
                                            vmContext.Stack.Push((object)(ushort)uintValue);
                                            break;
                                        case 7:
                                            // Code 7 always means uint, so this is an identity
                                            // push even with the flag clear.
                                            vmContext.Stack.Push((object)uintValue);
                                            break;
                                        case 8:
                                            vmContext.Stack.Push((object)(ulong)uintValue);
                                            break;
                                        case 9:
                                            vmContext.Stack.Push((object)(double)uintValue);
                                            break;
                                        case 10:
                                            vmContext.Stack.Push((object)(float)uintValue);
                                            break;
                                        case 11:
                                            vmContext.Stack.Push((StackValue)null);
                                            break;
                                        }
                                    }
                                } else {
                                    // Unsigned 64-bit source. Only a ulong itself and the
                                    // floating-point targets accept the full range.
                                    if (source.IsUInt64()) {
                                        // The range is 0 to 18446744073709551615, which goes past
                                        // every other integral target.
                                        ulong ulongValue = (ulong)source.GetValue();
                                        if ((instruction.Flags & 4u) != 0u) {
                                            switch (targetType) {
                                            case 1:
                                                // Throws above 255. For example, 256UL throws.
                                                vmContext.Stack.Push((object)(byte)ulongValue);
                                                break;
                                            case 2:
                                                vmContext.Stack.Push((object)(ushort)ulongValue);
                                                break;
                                            case 3:
                                                // Throws above 4294967295. For example, 5000000000UL
                                                // throws.
                                                vmContext.Stack.Push((object)(uint)ulongValue);
                                                break;
                                            case 4:
                                                // Identity: the flag is set and code 4 is ulong, so
                                                // the value is pushed back unchanged.
                                                vmContext.Stack.Push((object)ulongValue);
                                                break;
                                            case 5:
                                                vmContext.Stack.Push((object)(byte)ulongValue);
                                                break;
                                            case 6:
                                                vmContext.Stack.Push((object)(ushort)ulongValue);
                                                break;
                                            case 7:
                                                vmContext.Stack.Push((object)(uint)ulongValue);
                                                break;
                                            case 8:
                                                // Code 8 is ulong whatever the flag, so this is also
                                                // an identity push.
                                                vmContext.Stack.Push((object)ulongValue);
                                                break;
                                            case 9:
                                                // Never throws but can round. For example,
                                                // ulong.MaxValue becomes 18446744073709551616.0,
                                                // which is 2^64.
                                                vmContext.Stack.Push((object)(double)ulongValue);
                                                break;
                                            case 10:
                                                // Never throws; large values round to the nearest
                                                // float, and the top of the range lands near 1.8e19.
                                                vmContext.Stack.Push((object)(float)ulongValue);
                                                break;
                                            case 11:
                                                vmContext.Stack.Push((StackValue)null);
                                                break;
                                            }
                                        } else {
                                            switch (targetType) {
                                            case 1:
                                                // Throws above 127. For example, 128UL throws.
                                                vmContext.Stack.Push((object)(sbyte)ulongValue);
                                                break;
                                            case 2:
                                                vmContext.Stack.Push((object)(short)ulongValue);
                                                break;
                                            case 3:
                                                // Throws above 2147483647. For example, 2147483648UL
                                                // throws.
                                                vmContext.Stack.Push((object)(int)ulongValue);
                                                break;
                                            case 4:
                                                // Throws above long.MaxValue. For example,
                                                // 9223372036854775808UL, which is 2^63, throws here
                                                // but passes code 8.
                                                vmContext.Stack.Push((object)(long)ulongValue);
                                                break;
                                            case 5:
                                                vmContext.Stack.Push((object)(byte)ulongValue);
                                                break;
                                            case 6:
                                                vmContext.Stack.Push((object)(ushort)ulongValue);
                                                break;
                                            case 7:
                                                vmContext.Stack.Push((object)(uint)ulongValue);
                                                break;
                                            case 8:
                                                // Identity push; code 8 always means ulong.
                                                vmContext.Stack.Push((object)ulongValue);
                                                break;
                                            case 9:
                                                vmContext.Stack.Push((object)(double)ulongValue);
                                                break;
                                            case 10:
                                                vmContext.Stack.Push((object)(float)ulongValue);
                                                break;
                                            case 11:
                                                vmContext.Stack.Push((StackValue)null);
                                                break;
                                            }
                                        }
                                    } else {
                                        // Floating-point source. Integral targets truncate toward
                                        // zero, and in checked context they throw for NaN,
                                        // infinity, or any truncated result outside the target
                                        // range.
                                        if (source.IsDouble()) {
                                            // Truncation happens before the range test, so
                                            // fractions just outside a range can still fit. For
                                            // example, -0.5 truncates to 0 and converts to byte
                                            // without error.
                                            double doubleValue = (double)source.GetValue();
                                            if ((instruction.Flags & 4u) != 0u) {
                                                switch (targetType) {
                                                case 1:
                                                    // For example, 3.9 gives (byte)3, 255.99 gives 255,
                                                    // 256.0 throws, and double.NaN throws
                                                    // OverflowException.
                                                    vmContext.Stack.Push((object)(byte)doubleValue);
                                                    break;
                                                case 2:
                                                    vmContext.Stack.Push((object)(ushort)doubleValue);
                                                    break;
                                                case 3:
                                                    // For example, 4294967295.7 truncates to
                                                    // 4294967295u, while -1.0 throws.
                                                    vmContext.Stack.Push((object)(uint)doubleValue);
                                                    break;
                                                case 4:
                                                    // Values at or above 2^64, and values of -1.0 or
                                                    // below, throw. For example, 1e19 gives
                                                    // 10000000000000000000UL.
                                                    vmContext.Stack.Push((object)(ulong)doubleValue);
                                                    break;
                                                case 5:
                                                    vmContext.Stack.Push((object)(byte)doubleValue);
                                                    break;
                                                case 6:
                                                    vmContext.Stack.Push((object)(ushort)doubleValue);
                                                    break;
                                                case 7:
                                                    vmContext.Stack.Push((object)(uint)doubleValue);
                                                    break;
                                                case 8:
                                                    vmContext.Stack.Push((object)(ulong)doubleValue);
                                                    break;
                                                case 9:
                                                    // Identity: the value is already a double and is
                                                    // pushed back unchanged, with NaN and infinities
                                                    // kept.
                                                    vmContext.Stack.Push((object)doubleValue);
                                                    break;
                                                case 10:
                                                    // Never throws, even in checked context. For
                                                    // example, 1e300 becomes float.PositiveInfinity, and
                                                    // 0.1 rounds to the nearest float.
                                                    vmContext.Stack.Push((object)(float)doubleValue);
                                                    break;
                                                case 11:
                                                    vmContext.Stack.Push((StackValue)null);
                                                    break;
                                                }
                                            } else {
                                                switch (targetType) {
                                                case 1:
                                                    // For example, -128.9 truncates to -128 and fits,
                                                    // while 127.5 truncates to 127 and fits; 128.0
                                                    // throws.
                                                    vmContext.Stack.Push((object)(sbyte)doubleValue);
                                                    break;
                                                case 2:
                                                    vmContext.Stack.Push((object)(short)doubleValue);
                                                    break;
                                                case 3:
                                                    // For example, -2.7 becomes -2, because truncation
                                                    // goes toward zero, and 2147483648.0 throws.
                                                    vmContext.Stack.Push((object)(int)doubleValue);
                                                    break;
                                                case 4:
                                                    // For example, 1e20 throws, and
                                                    // double.PositiveInfinity always throws here.
                                                    vmContext.Stack.Push((object)(long)doubleValue);
                                                    break;
                                                case 5:
                                                    // Code 5 is byte, so -1.0 throws and 200.9 gives
                                                    // 200.
                                                    vmContext.Stack.Push((object)(byte)doubleValue);
                                                    break;
                                                case 6:
                                                    vmContext.Stack.Push((object)(ushort)doubleValue);
                                                    break;
                                                case 7:
                                                    vmContext.Stack.Push((object)(uint)doubleValue);
                                                    break;
                                                case 8:
                                                    vmContext.Stack.Push((object)(ulong)doubleValue);
                                                    break;
                                                case 9:
                                                    // Identity in the signed branch as well; code 9 is
                                                    // double whatever the flag.
                                                    vmContext.Stack.Push((object)doubleValue);
                                                    break;
                                                case 10:
                                                    vmContext.Stack.Push((object)(float)doubleValue);
                                                    break;
                                                case 11:
                                                    vmContext.Stack.Push((StackValue)null);
                                                    break;
                                                }
                                            }
                                        } else {
                                            // Unsigned 8-bit source, 0 to 255. It fits every
                                            // target except sbyte, and then only for values up to
                                            // 127.
                                            if (source.IsByte()) {
                                                byte byteValue = (byte)source.GetValue();
                                                if ((instruction.Flags & 4u) != 0u) {
                                                    switch (targetType) {
                                                    case 1:
                                                        // Identity: the flag is set and code 1 is byte, so
                                                        // the value is pushed unchanged.
                                                        vmContext.Stack.Push((object)byteValue);
                                                        break;
                                                    case 2:
                                                        // Always succeeds; each wider unsigned target in
                                                        // this switch holds every byte.
                                                        vmContext.Stack.Push((object)(ushort)byteValue);
                                                        break;
                                                    case 3:
                                                        vmContext.Stack.Push((object)(uint)byteValue);
                                                        break;
                                                    case 4:
                                                        vmContext.Stack.Push((object)(ulong)byteValue);
                                                        break;
                                                    case 5:
                                                        // Code 5 is byte in both branches, so this is also
                                                        // an identity push.
                                                        vmContext.Stack.Push((object)byteValue);
                                                        break;
                                                    case 6:
                                                        vmContext.Stack.Push((object)(ushort)byteValue);
                                                        break;
                                                    case 7:
                                                        vmContext.Stack.Push((object)(uint)byteValue);
                                                        break;
                                                    case 8:
                                                        vmContext.Stack.Push((object)(ulong)byteValue);
                                                        break;
                                                    case 9:
                                                        // Exact, since every value from 0 to 255 is
                                                        // representable in double.
                                                        vmContext.Stack.Push((object)(double)byteValue);
                                                        break;
                                                    case 10:
                                                        vmContext.Stack.Push((object)(float)byteValue);
                                                        break;
                                                    case 11:
                                                        vmContext.Stack.Push((StackValue)null);
                                                        break;
                                                    }
                                                } else {
                                                    switch (targetType) {
                                                    case 1:
                                                        // The only byte conversion that can fail: values
                                                        // above 127 throw. For example, 200 throws and 100
                                                        // gives 100.
                                                        vmContext.Stack.Push((object)(sbyte)byteValue);
                                                        break;
                                                    case 2:
                                                        // Always succeeds; short holds 0 to 255 with room to
                                                        // spare.
                                                        vmContext.Stack.Push((object)(short)byteValue);
                                                        break;
                                                    case 3:
                                                        vmContext.Stack.Push((object)(int)byteValue);
                                                        break;
                                                    case 4:
                                                        vmContext.Stack.Push((object)(long)byteValue);
                                                        break;
                                                    case 5:
                                                        // Identity push even though the flag is clear.
                                                        vmContext.Stack.Push((object)byteValue);
                                                        break;
                                                    case 6:
                                                        vmContext.Stack.Push((object)(ushort)byteValue);
                                                        break;
                                                    case 7:
                                                        vmContext.Stack.Push((object)(uint)byteValue);
                                                        break;
                                                    case 8:
                                                        vmContext.Stack.Push((object)(ulong)byteValue);
                                                        break;
                                                    case 9:
                                                        vmContext.Stack.Push((object)(double)byteValue);
                                                        break;
                                                    case 10:
                                                        // Exact; float represents every integer from 0 to
                                                        // 255.
                                                        vmContext.Stack.Push((object)(float)byteValue);
                                                        break;
                                                    case 11:
                                                        vmContext.Stack.Push((StackValue)null);
                                                        break;
                                                    }
                                                }
                                            } else {
                                                // Decimal source. Its integral conversions truncate
                                                // toward zero and throw OverflowException when out
                                                // of range, which happens whether or not the code is
                                                // checked.
                                                if (source.IsDecimal()) {
                                                    // Decimal keeps up to 28 to 29 significant digits,
                                                    // so the double and float cases below can lose
                                                    // digits.
                                                    decimal decimalValue = (decimal)source.GetValue();
                                                    if ((instruction.Flags & 4u) != 0u) {
                                                        switch (targetType) {
                                                        case 1:
                                                            // For example, 255.9m truncates to 255, 256m throws
                                                            // and -0.9m truncates to 0.
                                                            vmContext.Stack.Push((object)(byte)decimalValue);
                                                            break;
                                                        case 2:
                                                            vmContext.Stack.Push((object)(ushort)decimalValue);
                                                            break;
                                                        case 3:
                                                            // For example, 4294967295.5m gives 4294967295u, and
                                                            // -1m throws.
                                                            vmContext.Stack.Push((object)(uint)decimalValue);
                                                            break;
                                                        case 4:
                                                            // For example, 18446744073709551616m, which is 2^64,
                                                            // throws.
                                                            vmContext.Stack.Push((object)(ulong)decimalValue);
                                                            break;
                                                        case 5:
                                                            vmContext.Stack.Push((object)(byte)decimalValue);
                                                            break;
                                                        case 6:
                                                            vmContext.Stack.Push((object)(ushort)decimalValue);
                                                            break;
                                                        case 7:
                                                            vmContext.Stack.Push((object)(uint)decimalValue);
                                                            break;
                                                        case 8:
                                                            vmContext.Stack.Push((object)(ulong)decimalValue);
                                                            break;
                                                        case 9:
                                                            // Never throws; it rounds to the nearest double. For
                                                            // example, 0.1m becomes 0.1, and digits beyond about
                                                            // 15 to 17 are lost.
                                                            vmContext.Stack.Push((object)(double)decimalValue);
                                                            break;
                                                        case 10:
                                                            // Never throws, because decimal's largest magnitude,
                                                            // about 7.9e28, is well within float's range; only
                                                            // precision is lost.
                                                            vmContext.Stack.Push((object)(float)decimalValue);
                                                            break;
                                                        case 11:
                                                            vmContext.Stack.Push((StackValue)null);
                                                            break;
                                                        }
                                                    } else {
                                                        switch (targetType) {
                                                        case 1:
                                                            // For example, -128.5m truncates to -128 and fits,
                                                            // while 128m throws.
                                                            vmContext.Stack.Push((object)(sbyte)decimalValue);
                                                            break;
                                                        case 2:
                                                            vmContext.Stack.Push((object)(short)decimalValue);
                                                            break;
                                                        case 3:
                                                            // For example, 2147483647.9m gives 2147483647, and
                                                            // 2147483648m throws.
                                                            vmContext.Stack.Push((object)(int)decimalValue);
                                                            break;
                                                        case 4:
                                                            // For example, decimal.MaxValue throws, since it is
                                                            // far above long.MaxValue.
                                                            vmContext.Stack.Push((object)(long)decimalValue);
                                                            break;
                                                        case 5:
                                                            // Code 5 is byte, so -1m throws here even with the
                                                            // flag clear.
                                                            vmContext.Stack.Push((object)(byte)decimalValue);
                                                            break;
                                                        case 6:
                                                            vmContext.Stack.Push((object)(ushort)decimalValue);
                                                            break;
                                                        case 7:
                                                            vmContext.Stack.Push((object)(uint)decimalValue);
                                                            break;
                                                        case 8:
                                                            vmContext.Stack.Push((object)(ulong)decimalValue);
                                                            break;
                                                        case 9:
                                                            vmContext.Stack.Push((object)(double)decimalValue);
                                                            break;
                                                        case 10:
                                                            vmContext.Stack.Push((object)(float)decimalValue);
                                                            break;
                                                        case 11:
                                                            vmContext.Stack.Push((StackValue)null);
                                                            break;
                                                        }
                                                    }
                                                } else {
                                                    // Signed 8-bit source, -128 to 127. Every unsigned
                                                    // target throws for negative values, and no other
                                                    // value can fail.
                                                    if (source.IsSByte()) {
                                                        sbyte sbyteValue = (sbyte)source.GetValue();
                                                        if ((instruction.Flags & 4u) != 0u) {
                                                            switch (targetType) {
                                                            case 1:
                                                                // For example, 100 gives 100 and -1 throws.
                                                                vmContext.Stack.Push((object)(byte)sbyteValue);
                                                                break;
                                                            case 2:
                                                                vmContext.Stack.Push((object)(ushort)sbyteValue);
                                                                break;
                                                            case 3:
                                                                // Same rule: 0 to 127 convert exactly and any
                                                                // negative sbyte throws.
                                                                vmContext.Stack.Push((object)(uint)sbyteValue);
                                                                break;
                                                            case 4:
                                                                vmContext.Stack.Push((object)(ulong)sbyteValue);
                                                                break;
                                                            case 5:
                                                                vmContext.Stack.Push((object)(byte)sbyteValue);
                                                                break;
                                                            case 6:
                                                                vmContext.Stack.Push((object)(ushort)sbyteValue);
                                                                break;
                                                            case 7:
                                                                vmContext.Stack.Push((object)(uint)sbyteValue);
                                                                break;
                                                            case 8:
                                                                vmContext.Stack.Push((object)(ulong)sbyteValue);
                                                                break;
                                                            case 9:
                                                                // Exact for the whole sbyte range.
                                                                vmContext.Stack.Push((object)(double)sbyteValue);
                                                                break;
                                                            case 10:
                                                                vmContext.Stack.Push((object)(float)sbyteValue);
                                                                break;
                                                            case 11:
                                                                vmContext.Stack.Push((StackValue)null);
                                                                break;
                                                            }
                                                        } else {
                                                            switch (targetType) {
                                                            case 1:
                                                                // Identity: the flag is clear and code 1 is sbyte,
                                                                // so the value is pushed unchanged.
                                                                vmContext.Stack.Push((object)sbyteValue);
                                                                break;
                                                            case 2:
                                                                // Always succeeds; sign extension keeps -128 as
                                                                // -128.
                                                                vmContext.Stack.Push((object)(short)sbyteValue);
                                                                break;
                                                            case 3:
                                                                // Always succeeds and keeps the sign, like every
                                                                // signed widening in this switch.
                                                                vmContext.Stack.Push((object)(int)sbyteValue);
                                                                break;
                                                            case 4:
                                                                vmContext.Stack.Push((object)(long)sbyteValue);
                                                                break;
                                                            case 5:
                                                                // Code 5 is unsigned, so -5 throws here even though
                                                                // code 1 would accept it.
                                                                vmContext.Stack.Push((object)(byte)sbyteValue);
                                                                break;
                                                            case 6:
                                                                vmContext.Stack.Push((object)(ushort)sbyteValue);
                                                                break;
                                                            case 7:
                                                                vmContext.Stack.Push((object)(uint)sbyteValue);
                                                                break;
                                                            case 8:
                                                                // Negative values throw; 0 to 127 convert exactly.
                                                                vmContext.Stack.Push((object)(ulong)sbyteValue);
                                                                break;
                                                            case 9:
                                                                vmContext.Stack.Push((object)(double)sbyteValue);
                                                                break;
                                                            case 10:
                                                                vmContext.Stack.Push((object)(float)sbyteValue);
                                                                break;
                                                            case 11:
                                                                vmContext.Stack.Push((StackValue)null);
                                                                break;
                                                            }
                                                        }
                                                    } else {
                                                        // Single-precision source. The rules match the
                                                        // double branch: truncation toward zero, throwing
                                                        // for NaN, infinity or out-of-range results.
                                                        if (source.IsSingle()) {
                                                            // The float range reaches about ±3.4e38, which
                                                            // exceeds every integral target.
                                                            float floatValue = (float)source.GetValue();
                                                            if ((instruction.Flags & 4u) != 0u) {
                                                                switch (targetType) {
                                                                case 1:
                                                                    // For example, 255.5f gives 255 and 256f throws.
                                                                    vmContext.Stack.Push((object)(byte)floatValue);
                                                                    break;
                                                                case 2:
                                                                    vmContext.Stack.Push((object)(ushort)floatValue);
                                                                    break;
                                                                case 3:
                                                                    // For example, 4.2e9f converts, because 4200000000
                                                                    // fits in a uint, and 5e9f throws.
                                                                    vmContext.Stack.Push((object)(uint)floatValue);
                                                                    break;
                                                                case 4:
                                                                    vmContext.Stack.Push((object)(ulong)floatValue);
                                                                    break;
                                                                case 5:
                                                                    vmContext.Stack.Push((object)(byte)floatValue);
                                                                    break;
                                                                case 6:
                                                                    vmContext.Stack.Push((object)(ushort)floatValue);
                                                                    break;
                                                                case 7:
                                                                    vmContext.Stack.Push((object)(uint)floatValue);
                                                                    break;
                                                                case 8:
                                                                    vmContext.Stack.Push((object)(ulong)floatValue);
                                                                    break;
                                                                case 9:
                                                                    // Always exact: every float value, including NaN and
                                                                    // the infinities, is representable as a double.
                                                                    vmContext.Stack.Push((object)(double)floatValue);
                                                                    break;
                                                                case 10:
                                                                    // Identity: the value is already a float, so it is
                                                                    // pushed back unchanged.
                                                                    vmContext.Stack.Push((object)floatValue);
                                                                    break;
                                                                case 11:
                                                                    vmContext.Stack.Push((StackValue)null);
                                                                    break;
                                                                }
                                                            } else {
                                                                switch (targetType) {
                                                                case 1:
                                                                    // For example, -1.5f truncates to -1 and 127.9f to
                                                                    // 127, while 128f throws.
                                                                    vmContext.Stack.Push((object)(sbyte)floatValue);
                                                                    break;
                                                                case 2:
                                                                    vmContext.Stack.Push((object)(short)floatValue);
                                                                    break;
                                                                case 3:
                                                                    // For example, 3e9f throws, while 2e9f gives
                                                                    // 2000000000.
                                                                    vmContext.Stack.Push((object)(int)floatValue);
                                                                    break;
                                                                case 4:
                                                                    // For example, 1e19f throws, since it is beyond
                                                                    // long.MaxValue, while float.NaN throws as well.
                                                                    vmContext.Stack.Push((object)(long)floatValue);
                                                                    break;
                                                                case 5:
                                                                    vmContext.Stack.Push((object)(byte)floatValue);
                                                                    break;
                                                                case 6:
                                                                    vmContext.Stack.Push((object)(ushort)floatValue);
                                                                    break;
                                                                case 7:
                                                                    vmContext.Stack.Push((object)(uint)floatValue);
                                                                    break;
                                                                case 8:
                                                                    vmContext.Stack.Push((object)(ulong)floatValue);
                                                                    break;
                                                                case 9:
                                                                    vmContext.Stack.Push((object)(double)floatValue);
                                                                    break;
                                                                case 10:
                                                                    // Identity in the signed branch too; code 10 is
                                                                    // float whatever the flag.
                                                                    vmContext.Stack.Push((object)floatValue);
                                                                    break;
                                                                case 11:
                                                                    vmContext.Stack.Push((StackValue)null);
                                                                    break;
                                                                }
                                                            }
                                                        } else {
                                                            // Character source, read as its UTF-16 code unit
                                                            // from 0 to 65535, so the ushort rules apply. No
                                                            // else follows this test, so any other kind reaches
                                                            // the end with nothing pushed.
                                                            if (source.IsChar()) {
                                                                // A char is never negative, so only the 8-bit and
                                                                // signed 16-bit targets can overflow.
                                                                char charValue = (char)source.GetValue();
                                                                if ((instruction.Flags & 4u) != 0u) {
                                                                    switch (targetType) {
                                                                    case 1:
                                                                        // For example, 'A' (65) gives 65, and 'Ā' (256)
                                                                        // throws.
                                                                        vmContext.Stack.Push((object)(byte)charValue);
                                                                        break;
                                                                    case 2:
                                                                        // Always succeeds: char and ushort share the same 0
                                                                        // to 65535 range.
                                                                        vmContext.Stack.Push((object)(ushort)charValue);
                                                                        break;
                                                                    case 3:
                                                                        vmContext.Stack.Push((object)(uint)charValue);
                                                                        break;
                                                                    case 4:
                                                                        vmContext.Stack.Push((object)(ulong)charValue);
                                                                        break;
                                                                    case 5:
                                                                        vmContext.Stack.Push((object)(byte)charValue);
                                                                        break;
                                                                    case 6:
                                                                        vmContext.Stack.Push((object)(ushort)charValue);
                                                                        break;
                                                                    case 7:
                                                                        vmContext.Stack.Push((object)(uint)charValue);
                                                                        break;
                                                                    case 8:
                                                                        vmContext.Stack.Push((object)(ulong)charValue);
                                                                        break;
                                                                    case 9:
                                                                        // Exact: the code unit becomes its numeric value.
                                                                        // For example, 'A' becomes 65.0.
                                                                        vmContext.Stack.Push((object)(double)charValue);
                                                                        break;
                                                                    case 10:
                                                                        vmContext.Stack.Push((object)(float)charValue);
                                                                        break;
                                                                    case 11:
                                                                        vmContext.Stack.Push((StackValue)null);
                                                                        break;
                                                                    }
                                                                } else {
                                                                    switch (targetType) {
                                                                    case 1:
                                                                        // Code units above 127 throw. For example, 'é' (233)
                                                                        // throws.
                                                                        vmContext.Stack.Push((object)(sbyte)charValue);
                                                                        break;
                                                                    case 2:
                                                                        vmContext.Stack.Push((object)(short)charValue);
                                                                        break;
                                                                    case 3:
                                                                        // Always succeeds, since a char widens to int
                                                                        // without change.
                                                                        vmContext.Stack.Push((object)(int)charValue);
                                                                        break;
                                                                    case 4:
                                                                        vmContext.Stack.Push((object)(long)charValue);
                                                                        break;
                                                                    case 5:
                                                                        // Same as the flagged code 1: code units above 255
                                                                        // throw.
                                                                        vmContext.Stack.Push((object)(byte)charValue);
                                                                        break;
                                                                    case 6:
                                                                        vmContext.Stack.Push((object)(ushort)charValue);
                                                                        break;
                                                                    case 7:
                                                                        vmContext.Stack.Push((object)(uint)charValue);
                                                                        break;
                                                                    case 8:
                                                                        vmContext.Stack.Push((object)(ulong)charValue);
                                                                        break;
                                                                    case 9:
                                                                        vmContext.Stack.Push((object)(double)charValue);
                                                                        break;
                                                                    case 10:
                                                                        vmContext.Stack.Push((object)(float)charValue);
                                                                        break;
                                                                    case 11:
                                                                        vmContext.Stack.Push((StackValue)null);
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached only if no conversion threw. It is also reached when nothing was pushed
            // because the kind or the code was not recognised, so those cases continue silently.
            state = ExecutionState.Continue;
            // Advancing the index here sends the frame to the next instruction. An exception above
            // skips this line, so the index still points at this conversion instruction.
            vmContext.InstructionIndex++;
        }
    }
}
