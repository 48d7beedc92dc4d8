// Stand-in for the Android device bridge (AndroidJavaObject, AndroidJavaClass): every call is logged and
// kept on the object; object results are new stand-in objects, value results their default, so no store
// app is installed here.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public readonly string className;
		public readonly List<string> calls = new List<string>();

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("Android: new " + className);
		}

		T Result<T>(string kind, string member, object[] args)
		{
			string call = kind + " " + className + "." + member + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")";
			Debug.Log("Android: " + call);
			calls.Add(call);
			return typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(className + "." + member) : default(T);
		}

		public void Call(string methodName, params object[] args) { Result<object>("call", methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Result<T>("call", methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>("static call", methodName, args); }
		public T Get<T>(string fieldName) { return Result<T>("get", fieldName, new object[0]); }
		public T GetStatic<T>(string fieldName) { return Result<T>("static get", fieldName, new object[0]); }
		public override string ToString() { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
