// Stand-in of the Visual J# runtime library (vjslib): com.ms.vjsharp.lang (the helpers the J# compiler
// calls for strings, objects and exceptions) and com.ms.vjsharp.cor (the J# metadata attributes).
using System;
using System.Reflection;
using System.Text;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("catj")]

namespace com.ms.vjsharp.lang
{
	/// <summary>java.lang.String methods on System.String; bytes are UTF-8.</summary>
	public static class StringImpl
	{
		public static bool equals(string s, object other) { return s.Equals(other); }

		public static int length(string s) { return s.Length; }

		public static int lastIndexOf(string s, string str) { return lastIndexOf(s, str, s.Length); }

		/// <summary>Java's lastIndexOf: the last match starting at or before fromIndex.</summary>
		public static int lastIndexOf(string s, string str, int fromIndex)
		{
			for (int i = Math.Min(fromIndex, s.Length - str.Length); i >= 0; i--)
				if (string.CompareOrdinal(s, i, str, 0, str.Length) == 0) return i;
			return -1;
		}

		public static string substring(string s, int beginIndex) { return s.Substring(beginIndex); }

		public static char charAt(string s, int index) { return s[index]; }

		public static sbyte[] getBytes(string s) { return toSigned(Encoding.UTF8.GetBytes(s)); }

		public static string createString(sbyte[] bytes) { return Encoding.UTF8.GetString(toUnsigned(bytes)); }

		internal static sbyte[] toSigned(byte[] bytes)
		{
			sbyte[] signed = new sbyte[bytes.Length];
			Buffer.BlockCopy(bytes, 0, signed, 0, bytes.Length);
			return signed;
		}

		internal static byte[] toUnsigned(sbyte[] bytes)
		{
			byte[] unsigned = new byte[bytes.Length];
			Buffer.BlockCopy(bytes, 0, unsigned, 0, bytes.Length);
			return unsigned;
		}
	}

	public static class ObjectImpl
	{
		private static readonly MethodInfo _memberwiseClone =
			typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		/// <summary>A shallow copy of the object, as java.lang.Object.clone makes it.</summary>
		public static object clone(object o) { return _memberwiseClone.Invoke(o, null); }

		/// <summary>Java's Object.toString: "full.class.Name@hexhash".</summary>
		public static string jloToString(object o) { return o.GetType().FullName + "@" + o.GetHashCode().ToString("x"); }

		/// <summary>The class of the object; a null object raises, as the J# compiler expects.</summary>
		public static java.lang.Class getClass(object o)
		{
			if (o == null) throw new NullReferenceException();
			return new java.lang.Class(o.GetType());
		}
	}

	public static class ThrowableWrapper
	{
		/// <summary>A Throwable as it is; any other exception wrapped with its message.</summary>
		public static java.lang.Throwable wrapThrowable(Exception e)
		{
			return e as java.lang.Throwable ?? new java.lang.Throwable(e.Message, e);
		}
	}
}

namespace com.ms.vjsharp.cor
{
	/// <summary>The Java access flags of a member.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class JavaFlags : Attribute
	{
		public JavaFlags(int flags) { Flags = flags; }
		public int Flags { get; }
	}

	/// <summary>The Java interfaces a class implements.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class JavaInterfaces : Attribute
	{
		public JavaInterfaces(string interfaces) { Interfaces = interfaces; }
		public string Interfaces { get; }
	}

	/// <summary>The checked exceptions a Java method declares.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class JavaThrownExceptions : Attribute
	{
		public JavaThrownExceptions(string exceptions) { Exceptions = exceptions; }
		public string Exceptions { get; }
	}

	/// <summary>Marks a Java inner class.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class InnerAttribute : Attribute
	{
	}
}
