// Stand-in of the Visual J# runtime library (vjslib): java.util,
// only the types and members the project calls, with the work handed to .NET.
using System.Collections;
using System.Collections.Specialized;
using System.Text;

namespace java.util
{
	public interface Enumeration
	{
		bool hasMoreElements();
		object nextElement();
	}

	/// <summary>Enumerates a snapshot, so that the collection may change meanwhile (as Java's enumerations allow).</summary>
	internal sealed class SnapshotEnumeration : Enumeration
	{
		private readonly object[] _items;
		private int _next;

		internal SnapshotEnumeration(ICollection items)
		{
			_items = new object[items.Count];
			items.CopyTo(_items, 0);
		}

		public bool hasMoreElements() { return _next < _items.Length; }

		public object nextElement()
		{
			// Throws .NET InvalidOperationException rather than Java's NoSuchElementException.
			if (_next >= _items.Length) throw new System.InvalidOperationException("NoSuchElementException");
			return _items[_next++];
		}
	}

	public class Vector
	{
		private readonly ArrayList _items;

		public Vector() { _items = new ArrayList(); }

		public Vector(int initialCapacity) { _items = new ArrayList(initialCapacity); }

		public virtual void addElement(object o) { _items.Add(o); }

		public virtual void insertElementAt(object o, int index) { _items.Insert(index, o); }

		public virtual void setElementAt(object o, int index) { _items[index] = o; }

		public virtual object elementAt(int index) { return _items[index]; }

		public virtual bool removeElement(object o)
		{
			int index = indexOf(o);
			if (index < 0) return false;
			_items.RemoveAt(index);
			return true;
		}

		public virtual void removeElementAt(int index) { _items.RemoveAt(index); }

		public virtual void removeAllElements() { _items.Clear(); }

		public virtual bool contains(object o) { return indexOf(o) >= 0; }

		public virtual int indexOf(object o)
		{
			for (int i = 0; i < _items.Count; i++)
				if (o == null ? _items[i] == null : o.Equals(_items[i])) return i;
			return -1;
		}

		public virtual int size() { return _items.Count; }

		public virtual bool isEmpty() { return _items.Count == 0; }

		public virtual void copyInto(System.Array anArray) { _items.CopyTo(anArray, 0); }

		public virtual Enumeration elements() { return new SnapshotEnumeration(_items); }
	}

	/// <summary>A Hashtable; it enumerates in insertion order.</summary>
	public class Hashtable
	{
		private readonly OrderedDictionary _map = new OrderedDictionary();

		public Hashtable() { }

		public Hashtable(int initialCapacity) { }

		public virtual object put(object key, object value)
		{
			object old = _map[key];
			// A null value is stored here, whereas Java's Hashtable throws NullPointerException
			// for it.
			_map[key] = value;
			return old;
		}

		public virtual object get(object key) { return _map[key]; }

		public virtual object remove(object key)
		{
			object old = _map[key];
			_map.Remove(key);
			return old;
		}

		public virtual bool containsKey(object key) { return _map.Contains(key); }

		/// <summary>Java's contains: whether some key maps onto this value.</summary>
		public virtual bool contains(object value)
		{
			foreach (object v in _map.Values)
				if (value.Equals(v)) return true;
			return false;
		}

		public virtual int size() { return _map.Count; }

		public virtual void clear() { _map.Clear(); }

		public virtual Enumeration keys() { return new SnapshotEnumeration(_map.Keys); }

		public virtual Enumeration elements() { return new SnapshotEnumeration(_map.Values); }
	}

	/// <summary>Properties in the Java format, with defaults.</summary>
	public class Properties : Hashtable
	{
		protected Properties defaults;

		public Properties() { }

		public Properties(Properties defaults) { this.defaults = defaults; }

		public virtual object setProperty(string key, string value) { return put(key, value); }

		public virtual string getProperty(string key)
		{
			string value = get(key) as string;
			return value == null && defaults != null ? defaults.getProperty(key) : value;
		}

		public virtual string getProperty(string key, string defaultValue) { return getProperty(key) ?? defaultValue; }

		/// <summary>Reads key/value lines: '#' or '!' comments, '=', ':' or blank separators, '\' continuations and escapes.</summary>
		public virtual void load(java.io.Reader reader)
		{
			string text = java.io.Reader.readAll(reader);
			string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].TrimStart(' ', '\t', '\f');
				if (line.Length == 0 || line[0] == '#' || line[0] == '!') continue;
				while (endsWithContinuation(line) && i + 1 < lines.Length)
					line = line.Substring(0, line.Length - 1) + lines[++i].TrimStart(' ', '\t', '\f');
				int end = 0;
				while (end < line.Length && " \t\f=:".IndexOf(line[end]) < 0)
					end += line[end] == '\\' ? 2 : 1;
				end = System.Math.Min(end, line.Length);
				int start = end;
				while (start < line.Length && " \t\f".IndexOf(line[start]) >= 0) start++;
				if (start < line.Length && (line[start] == '=' || line[start] == ':')) start++;
				while (start < line.Length && " \t\f".IndexOf(line[start]) >= 0) start++;
				put(unescape(line.Substring(0, end)), unescape(line.Substring(start)));
			}
		}

		private static bool endsWithContinuation(string line)
		{
			int slashes = 0;
			for (int i = line.Length - 1; i >= 0 && line[i] == '\\'; i--) slashes++;
			return slashes % 2 == 1;
		}

		private static string unescape(string text)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c != '\\' || i + 1 >= text.Length) { sb.Append(c); continue; }
				c = text[++i];
				switch (c)
				{
					case 't': sb.Append('\t'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (i + 4 < text.Length)
						{
							sb.Append((char)System.Convert.ToInt32(text.Substring(i + 1, 4), 16));
							i += 4;
						}
						break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}

	public class Date
	{
		private readonly long _time;

		/// <summary>Milliseconds since 1970-01-01 UTC.</summary>
		public Date(long time) { _time = time; }

		public virtual long getTime() { return _time; }

		public virtual bool before(Date when) { return _time < when._time; }

		public override bool Equals(object obj) { return obj is Date d && d._time == _time; }

		public override int GetHashCode() { return _time.GetHashCode(); }

		public override string ToString()
		{
			// zzz writes an offset such as +01:00, where Java's Date.toString writes a zone
			// abbreviation such as CET.
			return System.DateTimeOffset.FromUnixTimeMilliseconds(_time).ToLocalTime().ToString("ddd MMM dd HH:mm:ss zzz yyyy",
				System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
