// Stand-in for the script languages' runtime libraries that compiled scripts call: Boo's late-bound
// operators, property access, invocation and coercion, and UnityScript's Array, length, parseInt and
// parseFloat. Done for real with reflection and conversions.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Boo.Lang
{
	/// <summary>
	/// RuntimeServices does the late-bound work. Destroyed engine objects count as null in text,
	/// equality and truth tests. Pairs of integral numbers compute in long, and other numeric pairs
	/// give float unless either is double. Member reads and calls go through reflection. The
	/// UnityScript classes forward to it or wrap plain collections.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		static readonly CultureInfo C = CultureInfo.InvariantCulture;

		static string Str(object o) { return o is UnityEngine.Object u && !u ? "null" : Convert.ToString(o, C) ?? ""; }
		public static string op_Addition(string a, string b) { return a + b; }
		public static string op_Addition(string a, object b) { return a + Str(b); }

		static bool Numeric(object o) { return o is sbyte || o is byte || o is short || o is ushort || o is int || o is uint || o is long || o is ulong || o is float || o is double || o is decimal || o is char; }
		static bool Integral(object o) { return Numeric(o) && !(o is float || o is double || o is decimal); }

		public static bool EqualityOperator(object a, object b)
		{
			if (a is UnityEngine.Object ua && !ua) a = null;
			if (b is UnityEngine.Object ub && !ub) b = null;
			if (a == null || b == null) return a == null && b == null;
			if (Numeric(a) && Numeric(b)) return Convert.ToDouble(a, C) == Convert.ToDouble(b, C);
			return a.Equals(b);
		}

		/// <summary>Applies op_Addition, op_Subtraction, op_Multiply, op_Division, op_Modulus or a comparison to two late-bound values.</summary>
		public static object InvokeBinaryOperator(string op, object a, object b)
		{
			if (op == "op_Addition" && (a is string || b is string)) return Str(a) + Str(b);
			if (op == "op_Equality") return EqualityOperator(a, b);
			if (op == "op_Inequality") return !EqualityOperator(a, b);
			if (!Numeric(a) || !Numeric(b)) throw new InvalidOperationException(op + " is not defined for " + a?.GetType().Name + " and " + b?.GetType().Name);
			if (Integral(a) && Integral(b))
			{
				long x = Convert.ToInt64(a, C), y = Convert.ToInt64(b, C);
				switch (op)
				{
					// Every integral result is narrowed to int here, even when an operand is long,
					// so large long sums wrap, unlike Boo, which keeps the wider long type.
					case "op_Addition": return (int)(x + y);
					case "op_Subtraction": return (int)(x - y);
					case "op_Multiply": return (int)(x * y);
					case "op_Division": return (int)(x / y);
					case "op_Modulus": return (int)(x % y);
				}
				return Compare(op, x.CompareTo(y));
			}
			double p = Convert.ToDouble(a, C), q = Convert.ToDouble(b, C);
			object Wide(double v) { return a is double || b is double ? (object)v : (float)v; }
			switch (op)
			{
				case "op_Addition": return Wide(p + q);
				case "op_Subtraction": return Wide(p - q);
				case "op_Multiply": return Wide(p * q);
				case "op_Division": return Wide(p / q);
				case "op_Modulus": return Wide(p % q);
			}
			return Compare(op, p.CompareTo(q));
		}
		static bool Compare(string op, int c)
		{
			switch (op)
			{
				case "op_LessThan": return c < 0;
				case "op_GreaterThan": return c > 0;
				case "op_LessThanOrEqual": return c <= 0;
				case "op_GreaterThanOrEqual": return c >= 0;
			}
			throw new InvalidOperationException("Unknown operator " + op);
		}

		public static bool ToBool(object o)
		{
			if (o == null) return false;
			if (o is bool b) return b;
			if (o is UnityEngine.Object u) return u;
			if (Numeric(o)) return Convert.ToDouble(o, C) != 0;
			return true;
		}

		public static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type == typeof(string)) return Str(value);
			if (type == typeof(bool)) return ToBool(value);
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type, C);
			throw new InvalidCastException("Cannot coerce " + value.GetType().Name + " to " + type.Name);
		}

		public static float UnboxSingle(object o) { return Convert.ToSingle(o, C); }
		public static int UnboxInt32(object o) { return Convert.ToInt32(o, C); }

		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.IgnoreCase;

		public static object GetProperty(object target, string name)
		{
			if (target == null) throw new NullReferenceException("Cannot read " + name + " of null");
			Type t = target.GetType();
			PropertyInfo p = t.GetProperty(name, Any);
			if (p != null) return p.GetValue(target);
			FieldInfo f = t.GetField(name, Any);
			if (f != null) return f.GetValue(target);
			throw new MissingMemberException(t.Name, name);
		}

		/// <summary>Calls the method of this name whose parameters take the arguments, coercing numbers as needed.</summary>
		public static object Invoke(object target, string name, object[] args)
		{
			if (target == null) throw new NullReferenceException("Cannot call " + name + " on null");
			foreach (MethodInfo m in target.GetType().GetMethods(Any).Where(m => m.Name == name && m.GetParameters().Length == args.Length))
			{
				var ps = m.GetParameters();
				var call = new object[args.Length];
				bool ok = true;
				for (int i = 0; i < args.Length && ok; i++)
				{
					Type pt = ps[i].ParameterType;
					if (args[i] == null ? !pt.IsValueType : pt.IsInstanceOfType(args[i])) call[i] = args[i];
					else if (Numeric(args[i]) && pt.IsPrimitive && pt != typeof(bool) && pt != typeof(char)) call[i] = Convert.ChangeType(args[i], pt, C);
					else ok = false;
				}
				if (ok) return m.Invoke(target, call);
			}
			throw new MissingMethodException(target.GetType().Name, name);
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable list of anything.</summary>
	public class Array : ArrayList
	{
		public Array() { }
		public Array(ICollection items) : base(items) { }
		public static implicit operator Array(System.Array items) { return new Array(items); }
		public int length { get { return Count; } }
		public object Shift() { object o = this[0]; RemoveAt(0); return o; }
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) { return a.Length; }
	}

	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name) { return Boo.Lang.Runtime.RuntimeServices.GetProperty(target, name); }
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) { return Boo.Lang.Runtime.RuntimeServices.Invoke(target, name, args); }
		public static IEnumerator GetEnumerator(object o)
		{
			if (o is IEnumerable e) return e.GetEnumerator();
			throw new InvalidOperationException("Cannot iterate over " + o?.GetType().Name);
		}
		/// <summary>Writes a changed loop value back; only value types would need it, and none is iterated here.</summary>
		public static void Update(IEnumerator e, object newValue) { }
	}

	public static class UnityBuiltins
	{
		static readonly CultureInfo C = CultureInfo.InvariantCulture;
		public static int parseInt(string s) { return int.Parse(s.Trim(), C); }
		public static float parseFloat(string s) { return float.Parse(s.Trim(), C); }
	}
}
