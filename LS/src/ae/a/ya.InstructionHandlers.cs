using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace ae.a
{
    #region ya

    internal sealed partial class ya
    {
        private void eoses2p1hiT8lkKTRPydIjn()
        {
            o4um8EuQ9XyJYp8n3itvnqD<ae.a.i>(this.D, aq.a.DOCcaJPlyBjkr3HXc6pH);
        }
        public static void o4um8EuQ9XyJYp8n3itvnqD<T>(T[] items, System.Comparison<T> comparison)
        {
            // Each item is paired with its original index so the comparer can break ties by
            // position, which keeps the unstable Array.Sort from reordering equal items.
            KeyValuePair<int, T>[] keys = new KeyValuePair<int, T>[items.Length];
            for (int index = 0; index < items.Length; index++)
            {
                keys[index] = new KeyValuePair<int, T>(index, items[index]);
            }
            // Sorting the key array sorts items alongside it, so items is reordered in place. An
            // empty array is left as it is.
            System.Array.Sort<KeyValuePair<int, T>, T>(keys, items, (IComparer<KeyValuePair<int, T>>)new i<T>(comparison));
        }
        private void bb8jOMVgvdElt4U1fb1LY9GScLm(H operand)
        {
            int token = ((Q)operand).a;
            System.Reflection.FieldInfo field = f7Nqxc0BvY6w6gKEPOAaG5rO(token);
            // The value is on top of the stack and the target object beneath it, so they are
            // popped in that order.
            H value = bHj7PT06YDS();
            H target = bHj7PT06YDS();
            ca reference = target as ca;
            object instance;
            if (reference != null)
            {
                instance = Z5hnrgMAZRX7jj(reference).a;
            }
            else
            {
                instance = target.a;
            }
            // A null target raises NullReferenceException before any conversion or reflection call
            // runs.
            if (instance == null)
            {
                throw new System.NullReferenceException();
            }
            H converted = Z.mK0e2NzsDn8uXaCNejGHa(value.a, field.FieldType);
            field.SetValue(instance, converted.a);
            // A boxed value type was changed in place by SetValue, so the modified box is written
            // back through the reference; a reference type needs no write-back.
            if (reference != null && instance != null && instance.GetType().IsValueType)
            {
                g8i4mrXbnnqk4v9zAYVkgINllaNoDt(reference, Z.mK0e2NzsDn8uXaCNejGHa(instance, null));
            }
        }
        private void Wt5b6nZD6o1K(H operand)
        {
            Q token = (Q)operand;
            System.Type type = hcBY7IMY2DoVtfq0VtjxkYs(token.a, true);
            H value = Z.mK0e2NzsDn8uXaCNejGHa(bHj7PT06YDS().a, (System.Type)type);
            value.c = type;
            if9JIwZX9XYthG1Z4itpNTFfoF(value);
        }
        public object ha7CI8LKTIv(Stream a, string b, object[] c, Type[] d, Type[] e, object[] f)
        {
            this.r = a;
            Jm8dAs8AFV44hMzHvIA0BFU1Zxh5(a, b);
            return tSWZwYCbvcfO(c, d, e, f);
        }
        private void oqnHyqz2NHXS(H operand)
        {
            pPLztl1QcTJbNwC7upkhdbPs(typeof(short));
        }
        private void V8z4UHaemRhR1wm(H operand)
        {
            T index = (T)operand;
            H value = bHj7PT06YDS();
            qz[(int)index.a].hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LeoJhygSCIoylCP(value);
        }
        private void sXvzluUn1CNF(H operand)
        {
            H right = bHj7PT06YDS();
            if (yQPCy8CU7l72H4y(bHj7PT06YDS(), right))
            {
                uint target = ((U)operand).a;
                fPZDJ723JpK9HEe(target);
            }
        }
        private void dWKUN57W7H7RXJRoa56WYn0x2D7w(H operand)
        {
            O index = (O)operand;
            H value = qz[(int)index.a].hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LebIrvkcgZYzM14Bxt3MHWE();
            H pushed = value;
            if9JIwZX9XYthG1Z4itpNTFfoF(pushed);
        }
        private void uLF3dAj73E8Wfplult232mAEJpt(H operand)
        {
            O index = (O)operand;
            da address = new da();
            address.a = qz[(int)index.a];
            if9JIwZX9XYthG1Z4itpNTFfoF(address);
        }
        /// <summary>
        /// Dispatches on the token's table bits. For 167772160 a field handle is tried first and
        /// then a method handle; if both fail the caller gets InvalidOperationException rather than
        /// the resolver's own error.
        /// </summary>
        private object r6woYrctmtwl(int token)
        {
            switch (ae.a.z.fDaqs8vv7zXPoj6FtwvT7T(token))
            {
            case 33554432:
            case 16777216:
            case 452984832:
                return this.x.ModuleHandle.ResolveTypeHandle(token);
            case 67108864:
                return this.x.ModuleHandle.ResolveFieldHandle(token);
            case 100663296:
            case 721420288:
                return this.x.ModuleHandle.ResolveMethodHandle(token);
            case 167772160:
                try
                {
                    return this.x.ModuleHandle.ResolveFieldHandle(token);
                }
                catch
                {
                    try
                    {
                        return this.x.ModuleHandle.ResolveMethodHandle(token);
                    }
                    catch
                    {
                        throw new System.InvalidOperationException();
                    }
                }
            default:
                throw new System.InvalidOperationException();
            }
        }
        private bool Az22CAU6BPtwUKhn(long value, uint start, uint length)
        {
            // The upper bound is inclusive: with start 10 and length 5, both 10 and 15 pass and 16
            // fails. start + length is computed in uint and wraps before widening, so 0xFFFFFFF0 +
            // 0x20 becomes 0x10.
            return value >= (long)(ulong)start && !(value > (long)(ulong)(start + length));
        }
        private void BCK78UzqltznsXA4xAE8LYephCHdN(H operand)
        {
            w2FMUzATDcPrUoNfR3OFxPGKm7nx(true);
        }
        private void unhrs08Mus5xo5f8WCw0SE9Pro(H operand)
        {
            throw new System.NotSupportedException("Initblk not supported.");
        }
        private void pmLMLVaYKnLLI(H operand)
        {
            H constant = new Q();
            ((Q)constant).a = 2;
            H pushed = constant;
            if9JIwZX9XYthG1Z4itpNTFfoF(pushed);
        }
        private void IOjzmlJSeWCWXzLC(H operand)
        {
            H right = bHj7PT06YDS();
            H left = bHj7PT06YDS();
            H result = Fk9IShljyFDb2DwknA(left, right);
            if9JIwZX9XYthG1Z4itpNTFfoF(result);
        }
        private void Brr7ZxjQeuCcErI(H operand)
        {
            H right = bHj7PT06YDS();
            H left = bHj7PT06YDS();
            if9JIwZX9XYthG1Z4itpNTFfoF(SM3K2FMxR26hAZVuAmvP4K3nDh(left, right, true, true));
        }
        private void sXh2gEonvkq(H operand)
        {
            Q constant = new Q();
            ((Q)constant).a = 3;
            Q pushed = constant;
            if9JIwZX9XYthG1Z4itpNTFfoF(pushed);
        }
        private H fnKLKSQHP6m166qaozVfhtHU8(H left, H right, bool checkOverflow, bool isUnsigned)
        {
            if (left.b == 7)
            {
                if (right.b == 7)
                {
                    if (!isUnsigned)
                    {
                        Q sum = new Q();
                        if (checkOverflow)
                        {
                            sum.a = checked(((Q)left).a + ((Q)right).a);
                        }
                        else
                        {
                            sum.a = unchecked(((Q)left).a + ((Q)right).a);
                        }
                        return sum;
                    }
                    // Unsigned addition reinterprets the bits; with overflow checking, 0xFFFFFFFF
                    // + 1 throws, while without it the result wraps to 0.
                    uint leftValue = unchecked((uint)((Q)left).a);
                    uint rightValue = unchecked((uint)((Q)right).a);
                    uint unsignedResult;
                    if (checkOverflow)
                    {
                        unsignedResult = checked(leftValue + rightValue);
                    }
                    else
                    {
                        unsignedResult = unchecked(leftValue + rightValue);
                    }
                    Q unsignedSum = new Q();
                    // The unsigned result is stored back in the signed int slot bit for bit, so
                    // 0x80000000 is held as int.MinValue.
                    unsignedSum.a = unchecked((int)unsignedResult);
                    return unsignedSum;
                }
                if (right.b == 11)
                {
                    H widenedLeft = new R();
                    ((R)widenedLeft).a = ((Q)left).a;
                    return uBf3x4EFaMvSAVthrmRABk0mX9X(widenedLeft, right, checkOverflow, isUnsigned);
                }
                if (right.b == 24)
                {
                    System.Type underlyingType = System.Enum.GetUnderlyingType(right.a.GetType());
                    if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
                    {
                        H widenedLeft = new R();
                        ((R)widenedLeft).a = ((Q)left).a;
                        H enumRight = new R();
                        ((R)enumRight).a = System.Convert.ToInt64(right.a);
                        return uBf3x4EFaMvSAVthrmRABk0mX9X(widenedLeft, enumRight, checkOverflow, isUnsigned);
                    }
                    H intRight = new Q();
                    ((Q)intRight).a = System.Convert.ToInt32(right.a);
                    return fnKLKSQHP6m166qaozVfhtHU8(left, (H)intRight, checkOverflow, isUnsigned);
                }
            }
            if (left.b == 11)
            {
                if (right.b == 11)
                {
                    return uBf3x4EFaMvSAVthrmRABk0mX9X(left, right, checkOverflow, isUnsigned);
                }
                if (right.b == 7)
                {
                    H widenedRight = new R();
                    ((R)widenedRight).a = ((Q)right).a;
                    return uBf3x4EFaMvSAVthrmRABk0mX9X(left, (H)widenedRight, checkOverflow, isUnsigned);
                }
                if (right.b == 24)
                {
                    System.Type underlyingType = System.Enum.GetUnderlyingType(right.a.GetType());
                    if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
                    {
                        H enumRight = new R();
                        ((R)enumRight).a = System.Convert.ToInt64(right.a);
                        return uBf3x4EFaMvSAVthrmRABk0mX9X(left, (H)enumRight, checkOverflow, isUnsigned);
                    }
                    H intRight = new Q();
                    ((Q)intRight).a = System.Convert.ToInt32(right.a);
                    // An int-sized enum operand is handed on as a Q, while the long helper casts
                    // both operands to R, so this call succeeds only when that cast holds for the
                    // value passed.
                    return uBf3x4EFaMvSAVthrmRABk0mX9X(left, (H)intRight, checkOverflow, isUnsigned);
                }
            }
            if (left.b == 17 && right.b == 17)
            {
                H floatSum = new M();
                ((M)floatSum).a = ((M)left).a + ((M)right).a;
                return floatSum;
            }
            if (left.b == 24)
            {
                System.Type underlyingType = System.Enum.GetUnderlyingType(left.a.GetType());
                if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
                {
                    H enumLeft = new R();
                    ((R)enumLeft).a = System.Convert.ToInt64(left.a);
                    return fnKLKSQHP6m166qaozVfhtHU8((H)enumLeft, right, checkOverflow, isUnsigned);
                }
                H intLeft = new Q();
                ((Q)intLeft).a = System.Convert.ToInt32(left.a);
                return fnKLKSQHP6m166qaozVfhtHU8((H)intLeft, right, checkOverflow, isUnsigned);
            }
            throw new System.InvalidOperationException();
        }
        private static H uBf3x4EFaMvSAVthrmRABk0mX9X(H left, H right, bool checkOverflow, bool isUnsigned)
        {
            if (!isUnsigned)
            {
                long leftValue = ((R)left).a;
                long rightValue = ((R)right).a;
                R sum = new R();
                if (checkOverflow)
                {
                    sum.a = checked(leftValue + rightValue);
                }
                else
                {
                    sum.a = unchecked(leftValue + rightValue);
                }
                return sum;
            }
            // Same bit reinterpretation for 64 bits; ulong.MaxValue + 1 throws only when
            // checkOverflow is set.
            ulong leftUnsigned = unchecked((ulong)((R)left).a);
            ulong rightUnsigned = unchecked((ulong)((R)right).a);
            ulong unsignedResult;
            if (checkOverflow)
            {
                unsignedResult = checked(leftUnsigned + rightUnsigned);
            }
            else
            {
                unsignedResult = unchecked(leftUnsigned + rightUnsigned);
            }
            R unsignedSum = new R();
            unsignedSum.a = unchecked((long)unsignedResult);
            return unsignedSum;
        }
        private void uAZEfRz8zatDgteqEGkvWz8F8lO(H operand)
        {
            System.Reflection.MethodBase method = n88pmAChvAdudbUZvOwAh5QP(((Q)operand).a);
            // The object is popped to learn its type and is not pushed back.
            System.Type instanceType = bHj7PT06YDS().a.GetType();
            System.Reflection.ParameterInfo[] parameters = method.GetParameters();
            System.Type[] parameterTypes = new System.Type[parameters.Length];
            int index;
            for (index = 0; index < parameters.Length; index++)
            {
                parameterTypes[index] = parameters[index].ParameterType;
            }
            System.Reflection.MethodBase resolved = null;
            // Searches from the runtime type of the object up to, but not including, the declaring
            // type for a declared override whose base definition is this method; when none is
            // found the method itself is used.
            for (System.Type current = instanceType; current != null && current != method.DeclaringType; current = current.BaseType)
            {
                System.Reflection.MethodInfo candidate = current.GetMethod(method.Name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.ExactBinding | System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.SetProperty, null, System.Reflection.CallingConventions.Any, parameterTypes, null); if (candidate != null && candidate.GetBaseDefinition() == method)
                {
                    resolved = candidate; break;
                }
            }
            if (resolved == null)
            {
                resolved = method;
            }
            if9JIwZX9XYthG1Z4itpNTFfoF(new W()
            {
                a = resolved
            }
            );
        }
        private void fkEKZ0QgD6nrL(H operand)
        {
            int token = ((Q)operand).a;
            System.Reflection.MethodBase method = n88pmAChvAdudbUZvOwAh5QP(token);
            System.Type declaringType = method.DeclaringType;
            System.Reflection.ParameterInfo[] parameters = method.GetParameters();
            int count = parameters.Length;
            object[] arguments = new object[count];
            Dictionary<int, ca> references = new Dictionary<int, ca>();
            int index;
            // Arguments are popped from last to first, because the last argument is on top of the
            // stack.
            for (index = count - 1; index >= 0; index--)
            {
                H value = bHj7PT06YDS();
                ca reference;
                if ((reference = value as ca) != null)
                {
                    // By-reference arguments are remembered by position so that values the callee
                    // writes into the arguments array can be copied back after the call.
                    references.Add(index, reference);
                    value = Z5hnrgMAZRX7jj(reference);
                }
                if (value.c != null)
                {
                    value = Z.mK0e2NzsDn8uXaCNejGHa(null, value.c).hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LeoJhygSCIoylCP(value);
                }
                arguments[index] = Z.mK0e2NzsDn8uXaCNejGHa(null, parameters[index].ParameterType).hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LeoJhygSCIoylCP(value).a;
            }
            object result;
            try
            {
                result = AISF7wTlN7AsI5D1YIKPz7pwCC(method, null, arguments, false);
            }
            catch (TargetInvocationException invocationException)
            {
                // The reflection wrapper is removed so the emulated code sees the callee's own
                // exception; with no inner exception the wrapper itself is passed on.
                System.Exception exception = invocationException.InnerException ?? invocationException;
                bEAa0MAGv7NliZTEQBZdcaW(exception);
                // After the handler is raised nothing is written back and nothing is pushed.
                return;
            }
            foreach (System.Collections.Generic.KeyValuePair<int, ca> pair in references)
            {
                g8i4mrXbnnqk4v9zAYVkgINllaNoDt(pair.Value, Z.mK0e2NzsDn8uXaCNejGHa(arguments[pair.Key], null));
            }
            H returned = Z.mK0e2NzsDn8uXaCNejGHa(result, declaringType);
            if9JIwZX9XYthG1Z4itpNTFfoF(returned);
        }
        private void BNfMcbxXoDT(H operand)
        {
            throw new System.NotSupportedException("Mkrefany is not supported.");
        }
        private void xKaafLsMGuGnHMGgaAuJnTAOn(H operand)
        {
            aOKeATdferYW6a042(typeof(sbyte));
        }
        private void Vtc1LrABB1uwJqvxR5xq8oB(H operand)
        {
            H local = qz[3];
            H value = local.hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LebIrvkcgZYzM14Bxt3MHWE();
            H pushed = value;
            if9JIwZX9XYthG1Z4itpNTFfoF(pushed);
        }
        private void Hsu7SOol5lpQCP0al(bool checkOverflow)
        {
            H value = bHj7PT06YDS();
            ushort converted;
            switch (value.b)
            {
            case 7:
                if (checkOverflow)
                {
                    // Checked conversion goes through uint, so -1 becomes 0xFFFFFFFF and fails the
                    // ushort range check, while an unchecked conversion simply keeps the low 16
                    // bits and gives 65535.
                    converted = checked((ushort)((uint)((Q)value).a));
                }
                else
                {
                    converted = (ushort)((Q)value).a;
                }
                break;
            case 11:
                if (checkOverflow)
                {
                    // The long is reinterpreted as ulong first, so a negative value overflows
                    // rather than wrapping.
                    converted = checked((ushort)(ulong)((R)value).a);
                }
                else
                {
                    converted = (ushort)((R)value).a;
                }
                break;
            case 24:
                if (checkOverflow)
                {
                    converted = checked((ushort)System.Convert.ToUInt64(((L)value).a));
                }
                else
                {
                    converted = (ushort)System.Convert.ToUInt64(((L)value).a);
                }
                break;
            case 17:
                if (checkOverflow)
                {
                    converted = checked((ushort)((M)value).a);
                }
                else
                {
                    converted = (ushort)((M)value).a;
                }
                break;
            default:
                throw new System.InvalidOperationException();
            }
            H result = new Q();
            ((Q)result).a = converted;
            H pushed = result;
            if9JIwZX9XYthG1Z4itpNTFfoF(pushed);
        }
        private void rUBazrqw98Nz5Dc4LwbDDaztSr(H operand)
        {
            TjGpTrDHgcy5();
        }
        private void kQkmH8iTEFNm2rj3HQWaXt6MCYgt(H operand)
        {
            H right = bHj7PT06YDS();
            if (!drAYBz3uWi9rtN39EEqA9OkWKJa6r(bHj7PT06YDS(), right))
            {
                uint target = ((U)operand).a;
                fPZDJ723JpK9HEe(target);
            }
        }
        private void cM64SSpJiUOav8h9HK8gGt(H operand)
        {
            H right = bHj7PT06YDS();
            if (!PcxiZTBfvJG8ZG9j6JjVpzmK(bHj7PT06YDS(), right))
            {
                uint target = ((U)operand).a;
                fPZDJ723JpK9HEe(target);
            }
        }
        private void LqoW3Bdy4OE(H operand)
        {
            O index = (O)operand;
            H value = rj[(int)index.a].hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LebIrvkcgZYzM14Bxt3MHWE();
            H pushed = value;
            if9JIwZX9XYthG1Z4itpNTFfoF(pushed);
        }
        private void kElTjcju3nRfHKBTp6F(Type elementType)
        {
            object value = bHj7PT06YDS().a;
            long index = HCedL36t5jVjZ4iof9u0Mkpi();
            System.Array array = (System.Array)bHj7PT06YDS().a;
            gT2IWZWzr0JvgfQCZF5jQd(elementType, value, index, array);
        }
        private void mZO4ztoZzfIwyDN(H operand)
        {
            kElTjcju3nRfHKBTp6F(oa.a);
        }
        private void VaXQCxoVh1p(H operand)
        {
            H constant = new Q();
            ((Q)constant).a = 6;
            H pushed = constant;
            if9JIwZX9XYthG1Z4itpNTFfoF(pushed);
        }
        private void AY1zDdIkiPwrAaTAEJLqrLfjXerg7(H operand)
        {
            // A null array reference throws NullReferenceException on the Length access.
            System.Array array = (System.Array)bHj7PT06YDS().a;
            H length = new Q();
            ((Q)length).a = array.Length;
            H pushed = length;
            if9JIwZX9XYthG1Z4itpNTFfoF(pushed);
        }
        private void cIo9nbAO8xmJbsIjOAWgozv(H operand)
        {
            Q token = (Q)operand;
            System.Reflection.MethodBase method = n88pmAChvAdudbUZvOwAh5QP(token.a);
            // Every local is pushed as an argument before the call, in the order of qz.
            foreach (H local in qz)
            {
                if9JIwZX9XYthG1Z4itpNTFfoF(local);
            }
            zkxeml1RCcjU(method, false);
        }
        private void OD3fudioIqV9KoBDj(H operand)
        {
            T index = (T)operand;
            H local = rj[(int)index.a];
            H value = local.hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LebIrvkcgZYzM14Bxt3MHWE();
            if9JIwZX9XYthG1Z4itpNTFfoF(value);
        }
        private void N6b3qSUOnFniaHqn6imgpEykAsq(System.Reflection.MemberInfo member)
        {
            // The check runs only when b is set and rg.h is false; otherwise every member is let
            // through.
            if (b && !rg.h)
            {
                bool isCritical = false;
                bool decided = false;
                System.Reflection.Assembly assembly = typeof(System.Security.SecurityCriticalAttribute).Assembly;
                // Walks from the member out through its declaring types; the nearest
                // SecurityCritical or SecuritySafeCritical attribute decides, and SafeCritical
                // stops the walk without marking the member critical.
                for (System.Reflection.MemberInfo current = member; current != null && !decided; current = current.DeclaringType)
                {
                    object[] customAttributes = current.GetCustomAttributes(false);
                    for (int i = 0; i < customAttributes.Length; i++)
                    {
                        System.Type type = customAttributes[i].GetType();
                        // Only attribute types from the same assembly as SecurityCriticalAttribute
                        // count, so a look-alike type with the same full name defined elsewhere is
                        // ignored.
                        if (type.Assembly == assembly)
                        {
                            string fullName = type.FullName;
                            // Names are compared ordinally against full names, so the check never
                            // depends on the current culture.
                            if ("System.Security.SecurityCriticalAttribute".Equals(fullName, System.StringComparison.Ordinal))
                            {
                                isCritical = true;
                                decided = true;
                                break;
                            }
                            if ("System.Security.SecuritySafeCriticalAttribute".Equals(fullName, System.StringComparison.Ordinal))
                            {
                                decided = true;
                                break;
                            }
                        }
                    }
                }
                if (isCritical)
                {
                    if (member is System.Reflection.MethodBase)
                    {
                        string message = Cvxms9ItbCADE1oa98op((System.Reflection.MethodBase)member);
                        throw uJCLlIk5mA9ueP(PkcDfKql28Kh78udxTsf(rg), message);
                    }
                    if (member is System.Reflection.FieldInfo)
                    {
                        System.Type declaringType = member.DeclaringType;
                        string message2 = string.Format("{0}.{1}", declaringType.FullName, member.Name);
                        throw k6yFIyM1otJTLq1kpruLGo(PkcDfKql28Kh78udxTsf(rg), message2);
                    }
                    if (member is System.Type)
                    {
                        string message3 = ((System.Type)member).FullName;
                        throw HARFPowlxE7RZtq(PkcDfKql28Kh78udxTsf(rg), message3);
                    }
                    // A critical member that is neither a method, a field nor a type still ends in
                    // a SecurityException.
                    throw new System.Security.SecurityException("A caller does not have the permissions required to access a resource.");
                }
            }
        }
        private System.Reflection.FieldInfo OgZxGqH8zWD(int token, B entry, ref bool canCache)
        {
            // Fields resolved from the module and fields on generic types are reported as not
            // cacheable, since the same token can map to different fields.
            if (entry.a == 1)
            {
                canCache = false;
                return this.x.ResolveField(entry.b);
            }
            t reference = (t)entry.c;
            System.Type type = hcBY7IMY2DoVtfq0VtjxkYs(reference.a.b, false);
            if (type.IsGenericType)
            {
                canCache = false;
            }
            System.Reflection.BindingFlags bindingFlags = TuBlcJRk9ejS(reference.c);
            return type.GetField(reference.b, bindingFlags);
        }
        private void WI8U6HkEbTyTX7lmAERkfjvW6(H operand)
        {
            H value = bHj7PT06YDS();
            uint converted;
            switch (value.b)
            {
            case 7:
                // Checked conversion of a negative int to uint throws OverflowException; a float
                // outside 0 to uint.MaxValue throws too.
                converted = checked((uint)((Q)value).a);
                break;
            case 11:
                converted = checked((uint)(ulong)((R)value).a);
                break;
            case 24:
                converted = checked((uint)System.Convert.ToUInt64(((L)value).a));
                break;
            case 17:
                converted = checked((uint)((M)value).a);
                break;
            default:
                throw new System.InvalidOperationException();
            }
            H result = new Q();
            ((Q)result).a = (int)converted;
            H pushed = result;
            if9JIwZX9XYthG1Z4itpNTFfoF(pushed);
        }
        private void Wm0FTLY3rJQdJ()
        {
            // Execution stops when the position reaches the end offset with no branch pending, or
            // when z is set. A pending branch target in v is applied before the next instruction
            // runs.
            long end = this.y.a.d;
            while (!this.z)
            {
                if (this.v.HasValue)
                {
                    this.y.a.e = this.v.Value;
                    this.v = null;
                }
                sg07BikfgqAqRq3qdSZ();
                if (this.y.a.e >= end && !this.v.HasValue)
                {
                    break;
                }
            }
        }
        private static bool a
        {
            get
            {
                return false;
            }
        }
        private H HruDtveDFHUNkglPAzCrT7L(H value)
        {
            if (value.b == 7)
            {
                H intResult = new Q();
                ((Q)intResult).a = ~((Q)value).a;
                return intResult;
            }
            if (value.b == 11)
            {
                H longResult = new R();
                ((R)longResult).a = ~((R)value).a;
                return longResult;
            }
            if (value.b == 24)
            {
                System.Type underlyingType = System.Enum.GetUnderlyingType(value.a.GetType());
                if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
                {
                    long longValue = System.Convert.ToInt64(value.a);
                    H enumLongResult = new R();
                    ((R)enumLongResult).a = ~longValue;
                    return enumLongResult;
                }
                int intValue = System.Convert.ToInt32(value.a);
                H enumIntResult = new Q();
                ((Q)enumIntResult).a = ~intValue;
                return enumIntResult;
            }
            throw new System.InvalidOperationException();
        }
        private H oQWfUx211A2ovPCs9bZ(H value)
        {
            if (value.b == 7)
            {
                int intValue = ((Q)value).a;
                H intResult = new Q();
                ((Q)intResult).a = -intValue;
                return intResult;
            }
            if (value.b == 11)
            {
                long longValue = ((R)value).a;
                H longResult = new R();
                ((R)longResult).a = -longValue;
                return longResult;
            }
            if (value.b == 17)
            {
                H floatResult = new M();
                ((M)floatResult).a = -((M)value).a;
                return floatResult;
            }
            if (value.b == 24)
            {
                System.Type underlyingType = System.Enum.GetUnderlyingType(value.a.GetType());
                if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
                {
                    H enumLong = new R();
                    ((R)enumLong).a = System.Convert.ToInt64(value.a);
                    return oQWfUx211A2ovPCs9bZ(enumLong);
                }
                H enumInt = new Q();
                ((Q)enumInt).a = System.Convert.ToInt32(value.a);
                return oQWfUx211A2ovPCs9bZ(enumInt);
            }
            throw new System.InvalidOperationException();
        }
        public void WF4WEiyfFTcm1QwIGfnQH7jWQ3ks(Stream a, string b, object[] c)
        {
            kdpCPtoT1SfQbhXSR6xMsFiKl(a, b, c);
        }
        private static byte[] tPTZXO7tzoA(ra reader)
        {
            int length = reader.a6LxVCLqXtsYoxGCtkt7();
            // The length prefix is trusted as given, and a negative length makes the array
            // allocation throw.
            byte[] buffer = new byte[length];
            reader.G0aS0A0g8vEJMRAyqPasj6Smm9KJWb(buffer, 0, length);
            return buffer;
        }
        private void zw76RkApWNCgZVad2XDkT(H operand)
        {
            int token = ((Q)operand).a;
            System.Type type = hcBY7IMY2DoVtfq0VtjxkYs(token, true);
            H value = bHj7PT06YDS();
            if (f1B8NTF4TCJzFa2hYyjtpuFw(value, type))
            {
                if9JIwZX9XYthG1Z4itpNTFfoF(value);
                return;
            }
            // A failing type test throws InvalidCastException, and the popped value is not pushed
            // back.
            throw new System.InvalidCastException();
        }
        private string zxMIVRn0GOi(int token)
        {
            lock (q)
            {
                object cached;
                if (q.TryGetValue(token, out cached))
                {
                    return (string)cached;
                }
                // Only strings that come from literal entries are cached; entries of kind 1 are
                // resolved from the module on every call.
                B entry = afP6M4elRNF3CoQrJjvQODOwb0P(token);
                if (entry.a == 1)
                {
                    return this.x.ResolveString(entry.b);
                }
                x literal = (x)entry.c;
                string text = literal.a;
                q.Add(token, text);
                return text;
            }
        }
        private o bcutn8qGW7uJiRUTrziYoP(int token)
        {
            foreach (o entry in E.TwYp8ucRwMFAiBJG8N7wdhalGjMXiM())
            {
                if (entry.a == token)
                {
                    return entry;
                }
            }
            return null;
        }
        /// <summary>
        /// The argument must be an Exception, otherwise the cast itself throws
        /// InvalidCastException.
        /// </summary>
        private static void E7f137tfBqvTIC(object exception)
        {
            throw (System.Exception)exception;
        }
        private H aIV9ytoNaiZzqpe(H left, H right, bool isUnsigned)
        {
            if (left.b == 7)
            {
                if (right.b == 7)
                {
                    if (!isUnsigned)
                    {
                        Q quotient = new Q();
                        ((Q)quotient).a = ((Q)left).a / ((Q)right).a;
                        return quotient;
                    }
                    Q unsignedQuotient = new Q();
                    ((Q)unsignedQuotient).a = (int)(((uint)((Q)left).a) / ((uint)((Q)right).a));
                    return unsignedQuotient;
                }
                if (right.b == 11)
                {
                    R widenedLeft = new R();
                    widenedLeft.a = ((Q)left).a;
                    return aUlNEEzTqwCy1Lm5EhCud(widenedLeft, right, isUnsigned);
                }
                if (right.b == 24)
                {
                    System.Type underlyingType = System.Enum.GetUnderlyingType(right.a.GetType());
                    if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
                    {
                        R widenedLeft = new R();
                        widenedLeft.a = ((Q)left).a;
                        R enumRight = new R();
                        enumRight.a = System.Convert.ToInt64(right.a);
                        return aUlNEEzTqwCy1Lm5EhCud(widenedLeft, enumRight, isUnsigned);
                    }
                    Q intRight = new Q();
                    intRight.a = System.Convert.ToInt32(right.a);
                    return aIV9ytoNaiZzqpe(left, intRight, isUnsigned);
                }
            }
            if (left.b == 11)
            {
                if (right.b == 11)
                {
                    return aUlNEEzTqwCy1Lm5EhCud(left, right, isUnsigned);
                }
                if (right.b == 7)
                {
                    R widenedRight = new R();
                    widenedRight.a = ((Q)right).a;
                    return aUlNEEzTqwCy1Lm5EhCud(left, widenedRight, isUnsigned);
                }
                if (right.b == 24)
                {
                    System.Type underlyingType = System.Enum.GetUnderlyingType(right.a.GetType());
                    if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
                    {
                        R enumRight = new R();
                        enumRight.a = System.Convert.ToInt64(right.a);
                        return aUlNEEzTqwCy1Lm5EhCud(left, enumRight, isUnsigned);
                    }
                    Q intRight = new Q();
                    intRight.a = System.Convert.ToInt32(right.a);
                    // As with addition, an int-sized enum operand is passed as a Q to the long
                    // divide helper, which receives a mixed pair here.
                    return aUlNEEzTqwCy1Lm5EhCud(left, intRight, isUnsigned);
                }
            }
            if (left.b == 17 && right.b == 17)
            {
                M floatQuotient = new M();
                floatQuotient.a = ((M)left).a / ((M)right).a;
                return floatQuotient;
            }
            if (left.b == 24)
            {
                System.Type underlyingType = System.Enum.GetUnderlyingType(left.a.GetType());
                if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
                {
                    H enumLeft = new R();
                    ((R)enumLeft).a = System.Convert.ToInt64(left.a);
                    return aIV9ytoNaiZzqpe(enumLeft, right, isUnsigned);
                }
                H intLeft = new Q();
                ((Q)intLeft).a = System.Convert.ToInt32(left.a);
                return aIV9ytoNaiZzqpe(intLeft, right, isUnsigned);
            }
            throw new System.InvalidOperationException();
        }
        private static H SIeCwTEhnwvaYx(H left, H right, bool checkOverflow, bool isUnsigned)
        {
            if (!isUnsigned)
            {
                long leftValue = ((R)left).a;
                long rightValue = ((R)right).a;
                R product = new R();
                if (checkOverflow)
                {
                    product.a = checked(leftValue * rightValue);
                }
                else
                {
                    product.a = unchecked(leftValue * rightValue);
                }
                return product;
            }
            ulong leftUnsigned = unchecked((ulong)((R)left).a);
            ulong rightUnsigned = unchecked((ulong)((R)right).a);
            ulong unsignedResult;
            if (checkOverflow)
            {
                unsignedResult = checked(leftUnsigned * rightUnsigned);
            }
            else
            {
                unsignedResult = unchecked(leftUnsigned * rightUnsigned);
            }
            R unsignedProduct = new R();
            unsignedProduct.a = unchecked((long)unsignedResult);
            return unsignedProduct;
        }
    }
    #endregion
}
