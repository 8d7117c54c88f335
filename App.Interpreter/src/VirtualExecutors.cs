/*
 * Holds instruction handlers for a stack-based interpreter. Each Execute shown here pops its
 * operands from vmContext.Stack, works on them, pushes any result, sets the out state, and then
 * either increments vmContext.InstructionIndex or sets it to a jump target. The call handlers
 * resolve methods from metadata tokens and collect arguments through executeCommon before they pop
 * the receiver, because the receiver sits below the arguments on the stack. After a call they
 * write updated ref arguments, and a receiver that came from a local, back into the frame. The
 * frame passed to Execute is the only state the handlers share.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace App.Interpreter
{
    /// <summary>
    /// Subtracts the top value from the one beneath it. Opcode bit 8 chooses a checked or unchecked
    /// block, and opcode bit 4 chooses whether a signed left operand's result is converted to the
    /// unsigned type of the same width. The left operand's runtime type picks the branch, and the
    /// right operand is converted to that type with Convert.
    /// </summary>
    public class SubtractOperation : InstructionHandler
    {
        /// <summary>
        /// Returns the runtime class name, for example "SubtractOperation". A subclass would report
        /// its own name.
        /// </summary>
        public override string GetName()
        {
            return this.GetType().Name;
        }
        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            // arg0 is the top of the stack and is the right operand; arg1 was pushed earlier and
            // is the left operand. Swapping these two pops would negate every result: 5 then 3
            // pushed gives 5 - 3 = 2.
            StackValue arg0 = vmContext.Stack.pop();
            StackValue arg1 = vmContext.Stack.pop();
            // Bit 8 set: integer overflow and out-of-range conversions throw OverflowException
            // instead of wrapping.
            if ((instruction.opCode & 8u) != 0)
            {
                // Bit 4 set: Int16, Int32, Int64 and SByte results are converted to UInt16,
                // UInt32, UInt64 and Byte. Unsigned, floating, Decimal and Char operands keep
                // their own type.
                if ((instruction.opCode & 4u) != 0)
                {
                    // Convert throws OverflowException when the right operand does not fit the
                    // left's type, for example Convert.ToInt16(40000), and it turns a null right
                    // operand into zero. A Double right operand is rounded, so Int16 5 minus
                    // Double 2.5 becomes 5 - 2 = 3.
                    if (arg1.isInt16())
                    {
                        checked
                        {
                            // Int16 operands are promoted to Int32, so the subtraction itself
                            // cannot overflow and only the cast can fail. Int16 1 - 2 gives -1,
                            // and the checked cast to UInt16 throws OverflowException.
                            vmContext.Stack.push((UInt16)((Int16)arg1.getValue() - Convert.ToInt16(arg0.getValue())));
                        }
                    }
                    else if (arg1.isInt32())
                    {
                        checked
                        {
                            // Here the Int32 subtraction itself is checked, so Int32.MinValue - 1
                            // throws. A negative difference such as 3 - 5 = -2 throws on the cast
                            // to UInt32.
                            vmContext.Stack.push((UInt32)((Int32)arg1.getValue() - Convert.ToInt32(arg0.getValue())));
                        }
                    }
                    else if (arg1.isInt64())
                    {
                        checked
                        {
                            // Same rule at 64 bits: the Int64 subtraction is checked, and any
                            // negative difference throws when cast to UInt64.
                            vmContext.Stack.push((UInt64)((Int64)arg1.getValue() - Convert.ToInt64(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt16())
                    {
                        checked
                        {
                            // UInt16 operands are promoted to Int32, so 1 - 2 gives -1, and the
                            // checked cast back to UInt16 throws.
                            vmContext.Stack.push((UInt16)((UInt16)arg1.getValue() - Convert.ToUInt16(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt32())
                    {
                        checked
                        {
                            // The casts bind to the unboxed left operand only, so the subtraction
                            // is a UInt32 operation in a checked block. 1u - 2u throws
                            // OverflowException.
                            vmContext.Stack.push((UInt32)(UInt32)arg1.getValue() - Convert.ToUInt32(arg0.getValue()));
                        }
                    }
                    else if (arg1.isUInt64())
                    {
                        checked
                        {
                            // As with UInt32, this is a checked UInt64 subtraction, and any right
                            // operand larger than the left throws.
                            vmContext.Stack.push((UInt64)(UInt64)arg1.getValue() - Convert.ToUInt64(arg0.getValue()));
                        }
                    }
                    else if (arg1.isDouble())
                    {
                        checked
                        {
                            // checked has no effect on floating point. 1e308 - (-1e308) yields
                            // positive infinity, not an exception.
                            vmContext.Stack.push((Double)((Double)arg1.getValue() - Convert.ToDouble(arg0.getValue())));
                        }
                    }
                    else if (arg1.isByte())
                    {
                        checked
                        {
                            // Byte operands are promoted to Int32, so 0 - 1 gives -1, and the
                            // checked cast to Byte throws.
                            vmContext.Stack.push((Byte)((Byte)arg1.getValue() - Convert.ToByte(arg0.getValue())));
                        }
                    }
                    else if (arg1.isDecimal())
                    {
                        checked
                        {
                            // Decimal subtraction throws OverflowException on overflow whether or
                            // not the block is checked.
                            vmContext.Stack.push((Decimal)((Decimal)arg1.getValue() - Convert.ToDecimal(arg0.getValue())));
                        }
                    }
                    else if (arg1.isSByte())
                    {
                        checked
                        {
                            // With bit 4 set an SByte left operand yields a Byte. SByte -1 - 0
                            // gives -1, which throws here; the unchecked twin yields 255.
                            vmContext.Stack.push((Byte)((SByte)arg1.getValue() - Convert.ToSByte(arg0.getValue())));
                        }
                    }
                    else if (arg1.isSingle())
                    {
                        checked
                        {
                            // Single arithmetic is not affected by checked; overflow yields
                            // infinity.
                            vmContext.Stack.push((Single)((Single)arg1.getValue() - Convert.ToSingle(arg0.getValue())));
                        }
                    }
                    else if (arg1.isChar())
                    {
                        checked
                        {
                            // Char operands are promoted to Int32. 'a' - 'b' gives -1, which
                            // throws when cast back to Char.
                            vmContext.Stack.push((Char)((Char)arg1.getValue() - Convert.ToChar(arg0.getValue())));
                        }
                    }
                    else
                        throw new System.InvalidOperationException("unsupport operation!");
                }
                else
                {
                    // Signed-result path: every branch casts the difference back to the left
                    // operand's own type.
                    if (arg1.isInt16())
                    {
                        checked
                        {
                            // Int16 32767 - (-1) gives 32768 as Int32, which does not fit Int16,
                            // so the checked cast throws. The unchecked twin yields -32768.
                            vmContext.Stack.push((Int16)((Int16)arg1.getValue() - Convert.ToInt16(arg0.getValue())));
                        }
                    }
                    else if (arg1.isInt32())
                    {
                        checked
                        {
                            // Int32.MaxValue - (-1) overflows and throws here.
                            vmContext.Stack.push((Int32)((Int32)arg1.getValue() - Convert.ToInt32(arg0.getValue())));
                        }
                    }
                    else if (arg1.isInt64())
                    {
                        checked
                        {
                            vmContext.Stack.push((Int64)((Int64)arg1.getValue() - Convert.ToInt64(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt16())
                    {
                        checked
                        {
                            // UInt16 0 - 1 gives -1, which throws when cast back to UInt16.
                            vmContext.Stack.push((UInt16)((UInt16)arg1.getValue() - Convert.ToUInt16(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt32())
                    {
                        checked
                        {
                            vmContext.Stack.push((UInt32)((UInt32)arg1.getValue() - Convert.ToUInt32(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt64())
                    {
                        checked
                        {
                            vmContext.Stack.push((UInt64)((UInt64)arg1.getValue() - Convert.ToUInt64(arg0.getValue())));
                        }
                    }
                    else if (arg1.isDouble())
                    {
                        checked
                        {
                            vmContext.Stack.push((Double)((Double)arg1.getValue() - Convert.ToDouble(arg0.getValue())));
                        }
                    }
                    else if (arg1.isByte())
                    {
                        checked
                        {
                            vmContext.Stack.push((Byte)((Byte)arg1.getValue() - Convert.ToByte(arg0.getValue())));
                        }
                    }
                    else if (arg1.isDecimal())
                    {
                        checked
                        {
                            vmContext.Stack.push((Decimal)((Decimal)arg1.getValue() - Convert.ToDecimal(arg0.getValue())));
                        }
                    }
                    else if (arg1.isSByte())
                    {
                        checked
                        {
                            // SByte -128 - 1 gives -129, which throws on the checked cast to
                            // SByte.
                            vmContext.Stack.push((SByte)((SByte)arg1.getValue() - Convert.ToSByte(arg0.getValue())));
                        }
                    }
                    else if (arg1.isSingle())
                    {
                        checked
                        {
                            vmContext.Stack.push((Single)((Single)arg1.getValue() - Convert.ToSingle(arg0.getValue())));
                        }
                    }
                    else if (arg1.isChar())
                    {
                        checked
                        {
                            vmContext.Stack.push((Char)((Char)arg1.getValue() - Convert.ToChar(arg0.getValue())));
                        }
                    }
                    else
                        throw new System.InvalidOperationException("unsupport operation!");
                }
            }
            else
            {
                // Bit 8 clear: integer subtraction and casts wrap instead of throwing.
                // Convert.ToXxx on the right operand still throws OverflowException for
                // out-of-range values, because Convert checks its range in any context.
                if ((instruction.opCode & 4u) != 0)
                {
                    if (arg1.isInt16())
                    {
                        unchecked
                        {
                            // Int16 1 - 2 gives -1, which wraps to 65535 as UInt16.
                            vmContext.Stack.push((UInt16)((Int16)arg1.getValue() - Convert.ToInt16(arg0.getValue())));
                        }
                    }
                    else if (arg1.isInt32())
                    {
                        unchecked
                        {
                            // Int32 3 - 5 gives -2, which wraps to 4294967294 as UInt32.
                            vmContext.Stack.push((UInt32)((Int32)arg1.getValue() - Convert.ToInt32(arg0.getValue())));
                        }
                    }
                    else if (arg1.isInt64())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((UInt64)((Int64)arg1.getValue() - Convert.ToInt64(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt16())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((UInt16)((UInt16)arg1.getValue() - Convert.ToUInt16(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt32())
                    {
                        unchecked
                        {
                            // UInt32 1u - 2u wraps to 4294967295.
                            vmContext.Stack.push((UInt32)((UInt32)arg1.getValue() - Convert.ToUInt32(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt64())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((UInt64)((UInt64)arg1.getValue() - Convert.ToUInt64(arg0.getValue())));
                        }
                    }
                    else if (arg1.isDouble())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Double)((Double)arg1.getValue() - Convert.ToDouble(arg0.getValue())));
                        }
                    }
                    else if (arg1.isByte())
                    {
                        unchecked
                        {
                            // Byte 0 - 1 wraps to 255.
                            vmContext.Stack.push((Byte)((Byte)arg1.getValue() - Convert.ToByte(arg0.getValue())));
                        }
                    }
                    else if (arg1.isDecimal())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Decimal)((Decimal)arg1.getValue() - Convert.ToDecimal(arg0.getValue())));
                        }
                    }
                    else if (arg1.isSByte())
                    {
                        unchecked
                        {
                            // SByte -1 - 0 gives -1, which wraps to Byte 255.
                            vmContext.Stack.push((Byte)((SByte)arg1.getValue() - Convert.ToSByte(arg0.getValue())));
                        }
                    }
                    else if (arg1.isSingle())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Single)((Single)arg1.getValue() - Convert.ToSingle(arg0.getValue())));
                        }
                    }
                    else if (arg1.isChar())
                    {
                        unchecked
                        {
                            // 'a' - 'b' wraps to the Char with code 65535.
                            vmContext.Stack.push((Char)((Char)arg1.getValue() - Convert.ToChar(arg0.getValue())));
                        }
                    }
                    else
                        throw new System.InvalidOperationException("unsupport operation!");
                }
                else
                {
                    // Unchecked signed-result path: each difference wraps within the left
                    // operand's type.
                    if (arg1.isInt16())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Int16)((Int16)arg1.getValue() - Convert.ToInt16(arg0.getValue())));
                        }
                    }
                    else if (arg1.isInt32())
                    {
                        unchecked
                        {
                            // Int32.MaxValue - (-1) wraps to Int32.MinValue.
                            vmContext.Stack.push((Int32)((Int32)arg1.getValue() - Convert.ToInt32(arg0.getValue())));
                        }
                    }
                    else if (arg1.isInt64())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Int64)((Int64)arg1.getValue() - Convert.ToInt64(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt16())
                    {
                        unchecked
                        {
                            // UInt16 0 - 1 wraps to 65535.
                            vmContext.Stack.push((UInt16)((UInt16)arg1.getValue() - Convert.ToUInt16(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt32())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((UInt32)((UInt32)arg1.getValue() - Convert.ToUInt32(arg0.getValue())));
                        }
                    }
                    else if (arg1.isUInt64())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((UInt64)((UInt64)arg1.getValue() - Convert.ToUInt64(arg0.getValue())));
                        }
                    }
                    else if (arg1.isDouble())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Double)((Double)arg1.getValue() - Convert.ToDouble(arg0.getValue())));
                        }
                    }
                    else if (arg1.isByte())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Byte)((Byte)arg1.getValue() - Convert.ToByte(arg0.getValue())));
                        }
                    }
                    else if (arg1.isDecimal())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Decimal)((Decimal)arg1.getValue() - Convert.ToDecimal(arg0.getValue())));
                        }
                    }
                    else if (arg1.isSByte())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((SByte)((SByte)arg1.getValue() - Convert.ToSByte(arg0.getValue())));
                        }
                    }
                    else if (arg1.isSingle())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Single)((Single)arg1.getValue() - Convert.ToSingle(arg0.getValue())));
                        }
                    }
                    else if (arg1.isChar())
                    {
                        unchecked
                        {
                            vmContext.Stack.push((Char)((Char)arg1.getValue() - Convert.ToChar(arg0.getValue())));
                        }
                    }
                    else
                        throw new System.InvalidOperationException("unsupport operation!");
                }
            }

            // This line is reached only when no branch threw. A failed subtraction leaves the
            // index on this instruction with both operands already removed from the stack.
            state = ExecutionState.Continue;

            // move to next instruction
            vmContext.InstructionIndex++;
        }
    }

    /// <summary>
    /// Converts the top value to a type named by a metadata token. Enum types go through
    /// Enum.ToObject and other types through Convert.ChangeType. If the conversion throws, the
    /// value is pushed back unchanged.
    /// </summary>
    public class CastOperation : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            // The operand holds a boxed Int32 type token; the unboxing cast throws
            // InvalidCastException for any other boxed type.
            int typeToken = (int)instruction.operand.getValue();

            // The token is resolved against the module that contains CastOperation, so it must
            // come from that module's metadata. An invalid token throws here, before anything is
            // popped.
            Type type = typeof(CastOperation).Module.ResolveType(typeToken);
            Object obj = vmContext.Stack.pop().getValue();

            Type p_type = type;
            if (p_type != null)
            {
                // Failures are swallowed. Convert.ChangeType("abc", Int32) throws FormatException,
                // a value that is not IConvertible throws InvalidCastException, and in both cases
                // the original value is pushed.
                try
                {
                    // handle enum
                    if (type.BaseType == typeof(Enum))
                    {
                        // Enum.ToObject accepts any integral value. An Int64 2 cast to an enum
                        // type gives the boxed enum member with value 2, whatever the enum's
                        // underlying type.
                        obj = Enum.ToObject(type, obj);
                    }
                    else
                        obj = Convert.ChangeType(obj, type);
                }
                catch (Exception e)
                { 
                    // Avoid the exception
                }
            }

            // Exactly one value is pushed on every path that does not throw, so the stack depth is
            // unchanged.
            vmContext.Stack.push(obj);

            state = ExecutionState.Continue; vmContext.InstructionIndex++;
        }
    }

    /// <summary>
    /// Overrides only GetName; Execute is inherited from InstructionHandler.
    /// </summary>
    public class NopOperation : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }
    }

    /// <summary>
    /// Calls a method named by a MethodDef, MethodSpec or MemberRef token. If the receiver is a
    /// FieldReference, its field is loaded, the method is invoked on the loaded value, and the
    /// field is stored back. Virtual methods are looked up again on the receiver's type hierarchy;
    /// all other calls use MethodBase.Invoke directly.
    /// </summary>
    public class CallOperation : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }
        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            // The top byte of a metadata token names its table: 0x06 MethodDef, 0x2B MethodSpec,
            // 0x0A MemberRef. For example, 0x06000012 masked with 0xff000000 gives 0x06000000,
            // which selects MethodDef.
            int operand = (int)instruction.operand.getValue();
            // For a token from any other table, method stays null, and method.IsConstructor throws
            // NullReferenceException.
            MethodBase method = null;

            // Check if it's MethodDef
            if ((operand & 0xff000000L) == 0x6000000L)
                method = resolveMethod(operand);
            // Check if it's MethodSpec
            else if ((operand & 0xff000000L) == 0x2b000000L)
                method = resolveMethod(operand);
            // Check if it's MemberRef
            else if ((operand & 0xff000000L) == 0x0a000000L)
            {
                // A MemberRef can also name a field; such a token throws InvalidCastException on
                // this cast.
                method = (MethodBase)resolveMember(operand);
            }

            Type returnType = null;
            // Constructors are ConstructorInfo, not MethodInfo, so they take the void branch
            // instead of the cast below. A void return type also skips every result push further
            // down.
            if (method.IsConstructor || method.Name == ".cctor")
            {
                returnType = typeof(void);
            }
            else
            {
                returnType = ((MethodInfo)method).ReturnType;
            }
            // Handle arguments
            ArgumentBuilder args = executeCommon(vmContext, method.GetParameters());
            // Invoke writes the new values of ref and out parameters into this array;
            // changeRefArguments later copies them back to the frame.
            Object[] parameters = args.toArray(method.GetParameters()); 
            StackValue refTypeItem = null;

            // Get target object if the method isn't static
            Object target = null;
            if (!method.IsStatic)
            { 
                // The receiver is popped only for instance methods. refTypeItem is kept so a
                // receiver loaded from a local can be stored back after the call.
                refTypeItem = vmContext.Stack.pop();
                target = refTypeItem.getValue();
            }

            Object tmpRet = null;
            // A null target covers static methods and also instance methods with a null receiver.
            // The latter reach Invoke(null, ...) in the else branch, which throws TargetException.
            if (target != null)
            {
                if (target.GetType() == typeof(FieldReference))
                {
                    // A FieldReference receiver is resolved through the frame, so the call acts on
                    // the field's current contents.
                    StackValue fieldValue = ((FieldReference)target).getValue(vmContext);
                    object receiver = null;
                    if (fieldValue != null)
                    {
                        receiver = fieldValue.getValue();
                    }
                    else
                    {
                        // An empty field gets a new instance of the declaring type, created with
                        // its parameterless constructor. A type without one makes
                        // Activator.CreateInstance throw MissingMethodException.
                        receiver = Activator.CreateInstance(method.DeclaringType);
                    }
                    tmpRet = method.Invoke(receiver, parameters);
                    // A null result, which includes every void method, stores the receiver back.
                    // For a boxed struct, that keeps any change the call made. A non-null result
                    // replaces the field's contents. This path pushes nothing on the stack.
                    if (tmpRet == null)
                        ((FieldReference)target).setValue(vmContext, receiver);
                    else
                        ((FieldReference)target).setValue(vmContext, tmpRet);
                }
                else
                {
                    // Check if it is a virtual function
                    // if it is a virtual function, use .net runtime to call the function
                    if (method.IsVirtual)
                    {
                        // methodParaType receives the declared parameter types in order. Both
                        // lengths are equal, so the index arithmetic reduces to
                        // methodParaType[index].
                        Type[] methodParaType = new Type[method.GetParameters().Length];
                        for (int index = 0; index < ((MethodInfo)method).GetParameters().Length; index++)
                        {
                            methodParaType[index + methodParaType.Length - ((MethodInfo)method).GetParameters().Length] = ((MethodInfo)method).GetParameters()[index].ParameterType;
                        }

                        // Starts from the receiver's runtime type and walks base types until it
                        // reaches DeclaringType. For class C : B : A with the method declared on
                        // A, the walk goes C, B, A. If DeclaringType is never met, for example an
                        // interface, the walk stops at System.Object.
                        Type objType = target.GetType();

                        // Find out the type which declare the method about to invoke
                        while (objType != method.DeclaringType)
                        {
                            if (objType.BaseType == null)
                                break;
                            objType = objType.BaseType;
                        }

                        // The search is for an instance method, public or not, whose name, calling
                        // convention and parameter types all match.
                        MethodInfo tmpMethod = objType.GetMethod(method.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, method.CallingConvention, methodParaType, null);
                        tmpRet = executeDotNetMethod(tmpMethod, target, parameters);
                        // A non-void virtual call always pushes exactly one value; a null result
                        // becomes a null StackValue.
                        if (returnType != typeof(void))
                        {
                            if (tmpRet != null)
                            {
                                vmContext.Stack.push(tmpRet);
                            }
                            else
                            {
                                vmContext.Stack.push(new StackValue(null));
                            }
                        }
                        else
                        {
                            // For a void virtual call the receiver is pushed back whenever the
                            // method has an implicit this. So, unlike the non-virtual void path,
                            // this path grows the stack by one entry.
                            if (method.IsConstructor || (method.CallingConvention & CallingConventions.HasThis) != 0)
                            {
                                vmContext.Stack.push(target);
                            }
                            else
                            {
                                vmContext.Stack.push(new StackValue(null));
                            }
                        }
                    }
                    else if (!method.IsStatic && !method.IsVirtual)
                    {
                        // A non-virtual instance call pushes a value only for non-void methods.
                        tmpRet = method.Invoke(target, parameters);
                        if (returnType != typeof(void))
                        {
                            if (tmpRet != null)
                            {
                                vmContext.Stack.push(tmpRet);
                            }
                            else
                            {
                                vmContext.Stack.push(new StackValue(null));
                            }
                        }
                    }
                    else
                    {
                        if (method.IsAbstract && target.GetType().IsAbstract)
                        {
                            tmpRet = method.Invoke(target, parameters);
                            if (returnType != typeof(void))
                            {
                                if (tmpRet != null)
                                {
                                    vmContext.Stack.push(tmpRet);
                                }
                                else
                                {
                                    vmContext.Stack.push(new StackValue(null));
                                }
                            }
                        }
                        else
                        {
                            tmpRet = method.Invoke(target, parameters);
                            if (returnType != typeof(void))
                            {
                                if (tmpRet != null)
                                {
                                    vmContext.Stack.push(tmpRet);
                                }
                                else
                                {
                                    vmContext.Stack.push(new StackValue(null));
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Static calls, and calls with a null receiver, end here. A non-void result is
                // pushed, with null as a null StackValue.
                tmpRet = method.Invoke(null, parameters);
                if (returnType != typeof(void))
                {
                    if (tmpRet != null)
                    {
                        vmContext.Stack.push(tmpRet);
                    }
                    else
                    {
                        vmContext.Stack.push(new StackValue(null));
                    }
                }
            }

            // Store changed parameter
            if (!method.IsStatic && refTypeItem.isReferenceType() == 1)
                vmContext.Locals.setValue(refTypeItem.refType(), new StackValue(target));

            // Runs after the receiver write-back above, so both the receiver stored in a local and
            // the updated ref or out arguments reach the frame before the next instruction.
            args.changeRefArguments(vmContext, parameters);

            state = ExecutionState.Continue;

            // move to next instruction
            vmContext.InstructionIndex++;
        }
    }

    /// <summary>
    /// Resolves the token with resolveMethod only and calls it through MethodBase.Invoke. A
    /// non-void result is pushed, with null as a null StackValue. A receiver taken from a local is
    /// stored back, and updated ref arguments are written to the frame.
    /// </summary>
    public class InvokeMethodOperation : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            // The operand must box an Int32 exactly; the unboxing cast below throws
            // InvalidCastException for any other type.
            Object operand = instruction.operand.getValue();

            int methodToken = (int)operand;
            // Resolve Method and Argument
            MethodBase method = resolveMethod(methodToken); // get parameter from operand stack
            // The arguments come off the stack before the receiver does, so they must have been
            // pushed after it.
            ArgumentBuilder args = executeCommon(vmContext, method.GetParameters());
            Object[] parameters = args.toArray(method.GetParameters());

            Type returnType = null;
            if (method.IsConstructor || method.Name == ".cctor")
            {
                returnType = typeof(void);
            }
            else
            {
                // Only non-constructor methods reach this cast to MethodInfo; constructors were
                // handled by the void branch above.
                returnType = ((MethodInfo)method).ReturnType;
            }

            StackValue refTypeItem = null;

            // Get target object if the method isn't static
            Object target = null;
            if (!method.IsStatic)
            {
                // Only instance methods pop a receiver. Static calls leave target null and
                // refTypeItem unset.
                refTypeItem = vmContext.Stack.pop();
                target = refTypeItem.getValue();
            }

            // Exceptions thrown inside the invoked method surface wrapped in
            // TargetInvocationException. An instance method with a null receiver throws
            // TargetException.
            Object tmpRet = method.Invoke(target, parameters);
            if (returnType != typeof(void))
            {
                // Pushing a null StackValue for a null result keeps the stack effect at exactly
                // one entry for every non-void call.
                if (tmpRet != null)
                {
                    vmContext.Stack.push(tmpRet);
                }
                else
                {
                    vmContext.Stack.push(new StackValue(null));
                }
            }

            // Store changed parameter
            if (!method.IsStatic && refTypeItem.isReferenceType() == 1)
                vmContext.Locals.setValue(refTypeItem.refType(), new StackValue(target));

            // Copies updated ref and out values from the parameters array back into the frame.
            args.changeRefArguments(vmContext, parameters);

            state = ExecutionState.Continue;

            // move to next instruction
            vmContext.InstructionIndex++;
        }
    }

    /// <summary>
    /// Follows the same steps as InvokeMethodOperation, and only GetName's result differs. Any
    /// change to one handler's stack handling needs the same change in the other.
    /// </summary>
    public class InvokeMethodReturnOperation : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            Object operand = instruction.operand.getValue();

            int methodToken = (int)operand;

            // Resolve Method and Argument
            MethodBase method = resolveMethod(methodToken);
            // The arguments are collected first, in the same order as in InvokeMethodOperation.
            ArgumentBuilder args = executeCommon(vmContext, method.GetParameters());
            Object[] parameters = args.toArray(method.GetParameters());

            Type returnType = null;
            if (method.IsConstructor || method.Name == ".cctor")
            {
                returnType = typeof(void);
            }
            else
            {
                returnType = ((MethodInfo)method).ReturnType;
            }
            StackValue refTypeItem = null;

            // Get target object if the method isn't static
            Object target = null;
            if (!method.IsStatic)
            { 
                refTypeItem = vmContext.Stack.pop();
                target = refTypeItem.getValue();
            }

            // Static methods are invoked with a null target. A void method pushes nothing
            // afterwards.
            Object tmpRet = method.Invoke(target, parameters);

            if (returnType != typeof(void))
            {
                if (tmpRet != null)
                {
                    vmContext.Stack.push(tmpRet);
                }
                else
                {
                    vmContext.Stack.push(new StackValue(null));
                }
            }

            // Store changed parameter
            if (!method.IsStatic && refTypeItem.isReferenceType() == 1)
                vmContext.Locals.setValue(refTypeItem.refType(), new StackValue(target));

            // The updated ref arguments are written back after any receiver write-back.
            args.changeRefArguments(vmContext, parameters);

            state = ExecutionState.Continue;

            // move to next instruction
            vmContext.InstructionIndex++;
        }
    }

    /// <summary>
    /// Replaces the top value with its unwrapped value, or pushes a null StackValue when the stack
    /// is empty, and reports ExecutionState.Return. Either way, at least one value is on top when
    /// it finishes.
    /// </summary>
    public class PopStackOperation : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }

        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            // An empty stack yields one null entry, so whatever reads the result never finds the
            // stack empty.
            if (vmContext.Stack.Count == 0)
                vmContext.Stack.push(new StackValue(null));
            else
                vmContext.Stack.push(vmContext.Stack.pop().getValue());

            // The index is advanced even though the state is Return.
            state = ExecutionState.Return; vmContext.InstructionIndex++;
        }
    }

    /// <summary>
    /// Checks the top value against the type named by the token and pushes the value back; a
    /// value of another type throws InvalidCastException.
    /// </summary>
    public class CheckCastOperation : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }
        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            // As in CastOperation, the operand must box an Int32 type token.
            int typeToken = (int)instruction.operand.getValue();

            // Unlike CastOperation, the token is resolved through resolveType rather than the
            // module's ResolveType.
            Type type = resolveType(typeToken);
            // The value is popped before any test, so every path that does not throw must push
            // exactly one value to keep the stack depth unchanged.
            Object obj = vmContext.Stack.pop().getValue();

            // at lease convert from left to right is can be accepted.
            if (obj != null)
            {
                // IsAssignableFrom accepts the exact type, any base class and any implemented
                // interface. A string checked against Object passes; a string checked against
                // Int32 throws.
                if (type.IsAssignableFrom(obj.GetType()))
                {
                    // The value is pushed back as it was; no conversion takes place.
                    vmContext.Stack.push(obj);
                }
                else
                {
                    // When this throws, the value has already been popped and the index is not
                    // advanced.
                    throw new System.InvalidCastException(string.Format("Invalid casting {0} to {1}", obj, type));
                }
            }
            else
            {
                // A null value passes any type check.
                vmContext.Stack.push(new StackValue(null));
            }
            // Reached only on the two paths that push.
            state = ExecutionState.Continue; vmContext.InstructionIndex++;
        }
    }

    /// <summary>
    /// Pops two values and compares them. If they are equal, or both are null, it jumps to the
    /// instruction at the operand's address; otherwise it moves to the next instruction.
    /// </summary>
    public class BranchIfEqualOperation : InstructionHandler
    {
        public override string GetName()
        {
            return this.GetType().Name;
        }
        public override void Execute(VmFrame vmContext, Instruction instruction, out ExecutionState state)
        {
            // arg0 is the top value and acts as the right operand; arg1 is the left operand, whose
            // type chooses the comparison below.
            StackValue arg0 = vmContext.Stack.pop();
            StackValue arg1 = vmContext.Stack.pop();

            // Starts as false and is set by exactly one branch of the type chain.
            Boolean bEquals = false;

            // The left operand's type picks the comparison, and the right operand is converted to
            // it. Convert turns a null right operand into zero, so Int32 0 compared with null
            // branches. Types not listed here, such as Boolean and String, are compared with
            // object.Equals, so equal values held in separate instances branch.
            if(arg1.isInt16())
                bEquals = (Int16)arg1.getValue() == ToDouble(arg0.getValue());
            else if(arg1.isInt32())
                bEquals = (Int32)arg1.getValue() == Convert.ToInt32(arg0.getValue());
            else if(arg1.isInt64())
                bEquals = (Int64)arg1.getValue() == Convert.ToInt64(arg0.getValue());
            else if(arg1.isUInt16())
                bEquals = (UInt16)arg1.getValue() == Convert.ToUInt16(arg0.getValue());
            else if(arg1.isUInt32())
            {
                // A UInt32 compared with anything else is compared by value, as EqualOpcode does,
                // so 4294967295u does not equal Int32 -1.
                if(arg0.isUInt32())
                    bEquals = (UInt32)arg1.getValue() == Convert.ToUInt32(arg0.getValue());
                else
                    bEquals = (UInt32)arg1.getValue() == ToDouble(arg0.getValue());
            }
            else if(arg1.isUInt64())
            {
                // The same rule for 64-bit values: 18446744073709551615ul does not match Int64 -1.
                if(arg0.isUInt64())
                    bEquals = (UInt64)arg1.getValue() == Convert.ToUInt64(arg0.getValue());
                else
                    bEquals = (UInt64)arg1.getValue() == ToDouble(arg0.getValue());
            }
            else if(arg1.isDouble())
            {
                // A NaN on either side never branches, so a Double NaN compared with itself falls
                // through.
                if (Double.IsNaN((Double)arg1.getValue()) || Double.IsNaN(Convert.ToDouble(arg0.getValue())))
                    bEquals = false;
                else
                    bEquals = (Double)arg1.getValue() == Convert.ToDouble(arg0.getValue());
            }
            else if(arg1.isByte())
            {
                // The Byte is compared as a number, so Byte 255 matches Int32 255 and Double
                // 255.0, but not Double 255.5.
                bEquals = (Byte)arg1.getValue() == ToDouble(arg0.getValue());
            }
            else if(arg1.isDecimal())
                bEquals = (Decimal)arg1.getValue() == Convert.ToDecimal(arg0.getValue());
            else if(arg1.isSByte())
                bEquals = (SByte)arg1.getValue() == Convert.ToSByte(arg0.getValue());
            else if (arg1.isSingle())
            {
               // As for Double, a Single NaN on either side never branches.
               if (Single.IsNaN((Single)arg1.getValue()) || Single.IsNaN(Convert.ToSingle(arg0.getValue())))
                    bEquals = false;
               else
                bEquals = (Single)arg1.getValue() == Convert.ToSingle(arg0.getValue());
            }

            else if(arg1.isChar())
                bEquals = (Char)arg1.getValue() == Convert.ToChar(arg0.getValue());
            else
               bEquals = object.Equals(arg1.getValue(), arg0.getValue());

            Object value0 = arg0.getValue();
            Object value1 = arg1.getValue();
                        // Two nulls always branch, whatever the typed comparison above decided.
                        if (bEquals || (value0 == null && value1 == null))
                        {
                            // The operand holds an address, not an index. getInstructionIndex maps
                            // that address to a position in the frame's instruction list, and the
                            // result replaces the index instead of incrementing it.
                            int address = (int)instruction.operand.getValue();
                            int what = vmContext.getInstructionIndex(address);
                            vmContext.InstructionIndex = what;
                        }
                        else
                        {
                            // Not equal: execution falls through to the following instruction.
                            vmContext.InstructionIndex++;
                        }
            // Both paths continue execution; the two outcomes differ only in the index that was
            // set.
            state = ExecutionState.Continue;
        }
    }
}
