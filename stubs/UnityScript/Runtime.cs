// Replacement for Unity's UnityScript runtime: the members of Boo.Lang.Runtime.RuntimeServices and
// UnityScript.Lang.Array that the game's scripts call.
using System;
using System.Collections;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Boo's + with a string operand: concatenation of the values' invariant text
		public static string op_Addition(object left, object right) => Text(left) + Text(right);

		// as Unity's runtime writes numbers: a negative zero is "0"
		static string Text(object value) => value is float f && f == 0 ? "0" : Convert.ToString(value, CultureInfo.InvariantCulture);

		public static int UnboxInt32(object value) => Convert.ToInt32(value, CultureInfo.InvariantCulture);

		public static bool EqualityOperator(object left, object right) => Equals(left, right);
	}
}

namespace UnityScript.Lang
{
	// UnityScript's dynamic array
	public class Array : IEnumerable
	{
		readonly ArrayList items;

		public Array() => items = new ArrayList();
		public Array(IEnumerable values)
		{
			items = new ArrayList();
			foreach (object value in values) items.Add(value);
		}

		public int length => items.Count;
		public object this[int index] { get => items[index]; set => items[index] = value; }
		public void Add(object value) => items.Add(value);
		public void RemoveAt(int index) => items.RemoveAt(index);
		public System.Array ToBuiltin(Type type) => items.ToArray(type);
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}
}
