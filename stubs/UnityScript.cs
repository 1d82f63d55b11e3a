// Stand-in of UnityScript's Array and Boo's RuntimeServices: the few members the scripts call, as small working replacements.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {
		List<object> items = new List<object>();
		public void Push(object value) { items.Add(value); }
		public System.Array ToBuiltin(System.Type type) {
			var a = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return a;
		}
	}
}

namespace Boo.Lang.Runtime {
	public static class RuntimeServices {
		// Is the item in the array (or any enumerable)?
		public static bool op_Member(object lhs, object rhs) {
			foreach (var o in (IEnumerable)rhs) if (Equals(o, lhs)) return true;
			return false;
		}
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
	}
}
