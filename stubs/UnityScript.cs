// Stand-in of UnityScript's Array: the few members the scripts call, as a small working replacement.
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
