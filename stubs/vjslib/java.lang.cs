// Stand-in of the Visual J# runtime library (vjslib): java.lang and java.lang.reflect,
// only the types and members the project calls, with the work handed to .NET.
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;

namespace java.lang
{
	/// <summary>J# maps java.lang.Throwable onto System.Exception.</summary>
	public class Throwable : global::System.Exception
	{
		private readonly string _message;

		public Throwable() { }

		public Throwable(string message) : base(message) { _message = message; }

		public Throwable(string message, global::System.Exception cause) : base(message, cause) { _message = message; }

		public virtual string getMessage() { return _message; }

		public override string Message { get { return getMessage() ?? GetType().FullName; } }

		public override string ToString()
		{
			string message = getMessage();
			return GetType().FullName + (message != null ? ": " + message : "");
		}

		public virtual void printStackTrace() { printStackTrace(System.err); }

		public virtual void printStackTrace(java.io.PrintStream s)
		{
			s.println(ToString());
			// Prints the .NET StackTrace text and nothing of the cause, whereas Java prints one
			// "at" line per frame and a "Caused by" chain.
			if (StackTrace != null) s.println(StackTrace);
		}

		public virtual void printStackTrace(java.io.PrintWriter s)
		{
			s.println(ToString());
			if (StackTrace != null) s.println(StackTrace);
		}

		public new virtual object MemberwiseClone() { return base.MemberwiseClone(); }
	}

	public class Exception : Throwable
	{
		public Exception() { }
		public Exception(string message) : base(message) { }
		public Exception(string message, global::System.Exception cause) : base(message, cause) { }
	}

	public class ClassNotFoundException : Exception
	{
		public ClassNotFoundException(string message) : base(message) { }
	}

	public sealed class Boolean
	{
		public static readonly Boolean TRUE = new Boolean(true);
		public static readonly Boolean FALSE = new Boolean(false);
		private readonly bool _value;

		public Boolean(bool value) { _value = value; }

		/// <summary>True when the text is "true", ignoring case, as Java reads it.</summary>
		public Boolean(string value) { _value = "true".Equals(value, global::System.StringComparison.OrdinalIgnoreCase); }

		public bool booleanValue() { return _value; }

		public override bool Equals(object obj) { return obj is Boolean b && b._value == _value; }

		public override int GetHashCode() { return _value ? 1231 : 1237; }

		public override string ToString() { return _value ? "true" : "false"; }
	}

	public sealed class Integer
	{
		private readonly int _value;

		public Integer(int value) { _value = value; }

		public int intValue() { return _value; }

		public override bool Equals(object obj) { return obj is Integer i && i._value == _value; }

		public override int GetHashCode() { return _value; }

		public override string ToString() { return _value.ToString(global::System.Globalization.CultureInfo.InvariantCulture); }
	}

	public static class Character
	{
		public static bool isDigit(char ch) { return char.IsDigit(ch); }
	}

	public sealed class StringBuffer
	{
		private readonly global::System.Text.StringBuilder _buffer;

		public StringBuffer(string text) { _buffer = new global::System.Text.StringBuilder(text); }

		public StringBuffer append(string text) { _buffer.Append(text ?? "null"); return this; }

		public StringBuffer append(object o) { return append(o == null ? "null" : o.ToString()); }

		public StringBuffer append(bool b) { return append(b ? "true" : "false"); }

		public StringBuffer append(char c) { _buffer.Append(c); return this; }

		public override string ToString() { return _buffer.ToString(); }
	}

	public static class System
	{
		public static readonly java.io.PrintStream @out = new java.io.PrintStream(() => global::System.Console.Out);
		public static readonly java.io.PrintStream err = new java.io.PrintStream(() => global::System.Console.Error);
		private static readonly java.util.Properties _properties = createProperties();

		private static java.util.Properties createProperties()
		{
			java.util.Properties properties = new java.util.Properties();
			// Only the three separators are set, so any other name, such as user.dir or
			// java.version, gives null here, while Java fills in many more.
			properties.setProperty("file.separator", Path.DirectorySeparatorChar.ToString());
			properties.setProperty("path.separator", Path.PathSeparator.ToString());
			properties.setProperty("line.separator", global::System.Environment.NewLine);
			return properties;
		}

		public static string getProperty(string name) { return _properties.getProperty(name); }

		public static java.util.Properties getProperties() { return _properties; }

		public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
		{
			global::System.Array.Copy((global::System.Array)src, srcPos, (global::System.Array)dest, destPos, length);
		}
	}

	/// <summary>A Java class: a .NET type found by its full name.</summary>
	public sealed class Class
	{
		private readonly global::System.Type _type;

		internal Class(global::System.Type type) { _type = type; }

		internal global::System.Type netType() { return _type; }

		/// <summary>Finds the type in the loaded assemblies, then in the assemblies beside the program.</summary>
		public static Class forName(string className)
		{
			global::System.Type type = findType(global::System.AppDomain.CurrentDomain.GetAssemblies(), className);
			if (type == null)
			{
				var loaded = new global::System.Collections.Generic.HashSet<string>(
					global::System.AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
				foreach (string file in Directory.GetFiles(global::System.AppContext.BaseDirectory, "*.dll"))
				{
					if (loaded.Contains(Path.GetFileNameWithoutExtension(file))) continue;
					try
					{
						type = AssemblyLoadContext.Default.LoadFromAssemblyPath(file).GetType(className);
					}
					catch (global::System.BadImageFormatException) { }
					catch (FileLoadException) { }
					if (type != null) break;
				}
			}
			if (type == null) throw new ClassNotFoundException(className);
			return new Class(type);
		}

		private static global::System.Type findType(Assembly[] assemblies, string className)
		{
			foreach (Assembly assembly in assemblies)
			{
				global::System.Type type = assembly.GetType(className);
				if (type != null) return type;
			}
			return null;
		}

		public bool isInstance(object o) { return o != null && _type.IsInstanceOfType(o); }

		public string getName() { return _type.FullName; }

		public object newInstance()
		{
			try
			{
				// A type that cannot be built, such as one without a public parameterless
				// constructor, raises a .NET exception such as MissingMethodException here. Java
				// raises InstantiationException or IllegalAccessException instead.
				return global::System.Activator.CreateInstance(_type);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		public override bool Equals(object obj) { return obj is Class c && c._type == _type; }

		public override int GetHashCode() { return _type.GetHashCode(); }

		public override string ToString() { return (_type.IsInterface ? "interface " : "class ") + getName(); }
	}
}

namespace java.lang.reflect
{
	/// <summary>A reflected method; the project only holds fields of this type.</summary>
	public sealed class Method
	{
	}
}
