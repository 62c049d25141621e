// Unity engine stand-in (not Unity): the phone's Java side, a device stand-in. Each call is
// printed as `phone: NAME ARGS`. The Alipay purchase (BuyByAlipay) answers unpaid: it sends
// updateJinBi "no" to the scene's scripts; only a test's own call may set it to answer paid.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// <summary>What the Alipay purchase answers: "no" (unpaid) unless a test sets it.</summary>
        public static string AlipayAnswer = "no";
        public static Action<string> Output = Console.WriteLine;

        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string method, params object[] args)
        {
            Output("phone: " + method + " " + string.Join(" ", args.Select(a => a?.ToString())));
            if (method == "BuyByAlipay")
            {
                string answer = AlipayAnswer;
                Engine.Post(() =>
                {
                    foreach (var s in Engine.Scripts) Engine.Call(s, "updateJinBi", answer, true);
                });
            }
        }

        public T Call<T>(string method, params object[] args) { Call(method, args); return default; }
        public T GetStatic<T>(string field) => (T)(object)new AndroidJavaObject(field);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
