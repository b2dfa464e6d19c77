// Stand-in for the Boo runtime's RuntimeServices (Boo.Lang.Runtime), which the scripts converted
// from UnityScript call: string joining and unboxing, as Boo's runtime does them.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
		public static float UnboxSingle(object value) { return Convert.ToSingle(value); }
	}
}
