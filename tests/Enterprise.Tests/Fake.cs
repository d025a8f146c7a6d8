using System;
using System.Collections.Generic;
using System.Reflection;

namespace Enterprise.Tests
{
    /// <summary>
    /// A fake of interface T: Answer(member, args) answers each call (null gives the default value); Calls keeps them.
    /// </summary>
    public class Fake<T> : DispatchProxy where T : class
    {
        private Func<string, object[], object> answer;
        public readonly List<(string Member, object[] Args)> Calls = new List<(string, object[])>();

        public static T Of(Func<string, object[], object> answer)
        {
            T fake = Create<T, Fake<T>>();
            ((Fake<T>)(object)fake).answer = answer;
            return fake;
        }

        public static List<(string Member, object[] Args)> CallsOf(T fake) => ((Fake<T>)(object)fake).Calls;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Add((method.Name, args));
            object value = answer(method.Name.Replace("get_", ""), args);
            if (value == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                return Activator.CreateInstance(method.ReturnType);
            return value;
        }
    }
}
