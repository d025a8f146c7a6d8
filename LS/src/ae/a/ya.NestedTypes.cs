/*
 * Supporting types and members of ya, which executes a method body read through a reader over re.
 * tSWZwYCbvcfO is the entry point: it stores the parameter and local types and the wrapped
 * arguments in instance fields, runs the body, converts whatever is left in H to the resolved
 * return type, and writes flagged arguments back. Because this state lives in fields, overlapping
 * calls on one instance would share it. Invokers are cached in B under keys of type h, each
 * pairing a method with a flag, and are read under a lock on that dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Threading;
using Microsoft.CSharp.RuntimeBinder;

namespace ae.a
{
	internal sealed partial class ya
	{
		private delegate object d(object target, object[] arguments);

		private struct h : IEquatable<ya.h>
		{
			private readonly MethodBase method;

			private readonly bool flag;

			public h(MethodBase method, bool flag)
			{
				this.method = method;
				this.flag = flag;
			}

			public MethodBase a => method;

			public bool b => flag;

			public override int GetHashCode()
			{
				return a.GetHashCode() ^ b.GetHashCode();
			}

			public override bool Equals(object obj)
			{
				if (obj is ya.h)
				{
					ya.h other = (ya.h)obj;
					return Equals(other);
				}
				return false;
			}

			public bool Equals(ya.h other)
			{
				// The method is compared by reference rather than by MethodBase.Equals, so
				// distinct MethodBase objects for one method count as different keys.
				if (object.ReferenceEquals(a, other.a))
				{
					return b == other.b;
				}
				return false;
			}
		}

		private sealed class i<T0> : IComparer<KeyValuePair<int, T0>>
		{
			private readonly Comparison<T0> comparison;

			public i(Comparison<T0> comparison)
			{
				this.comparison = comparison;
			}

			public int Compare(KeyValuePair<int, T0> x, KeyValuePair<int, T0> y)
			{
				int result = comparison(x.Value, y.Value);
				if (result == 0)
				{
					// On equal values the keys are compared in reverse. For example, (1,v) against
					// (2,v) returns 1, which puts key 2 first.
					return y.Key.CompareTo(x.Key);
				}
				return result;
			}
		}

		private struct ar
		{
			public bool a;
		}

		[Serializable]
		private sealed class aq
		{
			public static readonly aq a = new aq();

			public static Comparison<ae.a.i> b;

			internal int DOCcaJPlyBjkr3HXc6pH(ae.a.i x, ae.a.i y)
			{
				// Sorts by d ascending and breaks ties by f descending.
				if (x.d != y.d)
				{
					return x.d.CompareTo(y.d);
				}
				return y.f.CompareTo(x.f);
			}
		}

		private struct c
		{
			private readonly uint code;

			private readonly object operand;

			public uint a => code;

			public object b => operand;

			public c(uint code)
			{
				// Assigning default first sets operand to null, because every field must be
				// assigned before the constructor returns.
				this = default(ya.c);
				this.code = code;
			}

			public c(uint code, object operand)
			{
				this.code = code;
				this.operand = operand;
			}
		}

		private sealed class e
		{
			private string name;

			private Type type;

			public string a
			{
				get
				{
					return name;
				}
				set
				{
					name = value;
				}
			}

			public Type b
			{
				get
				{
					return type;
				}
				set
				{
					type = value;
				}
			}
		}

		private delegate void f(H operand);

		private sealed class g
		{
			public o a;

			public ya.f b;

			public g(o key, ya.f handler)
			{
				this.a = key;
				this.b = handler;
			}
		}

		/// <summary>
		/// Looks for a Reflection-invoked method in <see cref="F:ae.a.ya.B" />.
		/// </summary>
		/// <param name="key">Method key.</param>
		/// <returns>Found method invocation method. <b>null</b> otherwise.</returns>
		private d hDB36jR0aWtcj2gjNxj9pOlTZqSF(h key)
		{
			Dictionary<ya.h, ya.d> cache = B;
			// The lock is released on the same reference it was taken on, even if B is reassigned
			// in the meantime. TryGetValue leaves result null when the key is absent.
			Monitor.Enter(cache);
			d result;
			try
			{
				B.TryGetValue(key, out result);
			}
			finally
			{
				Monitor.Exit(cache);
			}
			return result;
		}

		/// <summary>
		/// Builds text such as "Ns.Type.Name(System.Int32 count, System.String s)" from the
		/// declaring type, the method name and each parameter's type and name.
		/// </summary>
		private static string Cvxms9ItbCADE1oa98op(MethodBase method)
		{
			int index;
			Type declaringType = method.DeclaringType;
			ParameterInfo[] parameters = method.GetParameters();
			string[] array = new string[parameters.Length];
			for (index = 0; index < parameters.Length; index++)
			{
				ParameterInfo parameterInfo = parameters[index];
				array[index] = $"{parameterInfo.ParameterType} {parameterInfo.Name}";
			}
			string parameterList = string.Join(", ", array);
			return $"{declaringType.FullName}.{method.Name}({parameterList})";
		}

		private void AjMbSngC3km4jW(H operand)
		{
			// The value taken first becomes the second operand, which restores left-to-right order
			// for the combining call.
			H second = bHj7PT06YDS();
			H first = bHj7PT06YDS();
			if9JIwZX9XYthG1Z4itpNTFfoF(lCLDyFxfhkEGB7mvpnEZWR(first, second, true, true));
		}

		private void FB4MMeVDhmXXUQKsS13fkc(H operand)
		{
			H second = bHj7PT06YDS();
			H first = bHj7PT06YDS();
			if9JIwZX9XYthG1Z4itpNTFfoF(fnKLKSQHP6m166qaozVfhtHU8(first, second, true, true));
		}

		private void bC3urR8LgSmw(H operand)
		{
			TjGpTrDHgcy5();
		}

		private void VDizkkyV0wxK53zXu7A1i8g4UaYpi(H operand)
		{
			// The operand is read as a Q that holds a type token, and the token is resolved to a
			// Type before being passed on.
			int token = ((Q)(object)operand).a;
			Type type = hcBY7IMY2DoVtfq0VtjxkYs(token, true);
			aOKeATdferYW6a042(type);
		}

		private object tSWZwYCbvcfO(object[] arguments, Type[] parameterTypes, Type[] localTypes, object[] parameterMapping)
		{
			// Null inputs are replaced with empty arrays, so later indexing and length checks need
			// no null tests.
			if (arguments == null)
			{
				arguments = b<object>.a;
			}
			if (parameterTypes == null)
			{
				parameterTypes = Type.EmptyTypes;
			}
			if (localTypes == null)
			{
				localTypes = Type.EmptyTypes;
			}
			l = parameterMapping;
			rh = parameterTypes;
			ri = localTypes;
			// qz holds one wrapper per argument, and the finally block reads these wrappers back.
			qz = CCYCAfMgUscV(arguments);
			rj = xsaQak0lIhulKtNsSf();
			int index;
			try
			{
				using (sa stream = new sa(re))
				{
					using (ra reader = y = new ra(stream))
					{
						z = false;
						v = null;
						H.MR8ygI1QuatQrQvCYDbqaKWfnw();
						NRS8nCZjuZvfYnFpB0jQB();
					}
				}
				Type type = hcBY7IMY2DoVtfq0VtjxkYs(rg.e, false);
				// A result is converted only when the return type differs from A and H still holds
				// a value; otherwise the method returns null.
				if (type != A && H.Count > 0)
				{
					return Z.mK0e2NzsDn8uXaCNejGHa(null, type).hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LeoJhygSCIoylCP(bHj7PT06YDS()).a;
				}
				return null;
			}
			finally
			{
				// This runs even when execution throws. For each parameter flagged in rg.b, it
				// converts the wrapper's value in qz to the element type of the parameter's
				// resolved type and stores it in arguments.
				for (index = 0; index < rg.b.Length; index++)
				{
					G parameter = rg.b[index];
					if (!parameter.b)
					{
						continue;
					}
					da local = (da)(object)qz[index];
					Type parameterType = hcBY7IMY2DoVtfq0VtjxkYs(parameter.a, false);
					arguments[index] = Z.mK0e2NzsDn8uXaCNejGHa(null, parameterType.GetElementType()).hz5nznqpqdpvvznx7pp6hs2d5s4ehcl4LeoJhygSCIoylCP(local.a).a;
				}
				// Clearing these fields drops references to arguments and locals after each run,
				// while rh and ri stay set.
				l = null;
				qz = null;
				rj = null;
			}
		}
	}
}
