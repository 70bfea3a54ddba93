// Stand-in of the CATIA Java platform: com.quavanex.catjsystem (session, servers, settings,
// message catalogs, tracing, XML nodes and utilities), only what the project calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsysetting;
using com.quavanex.catjsystem.catjsyxmlapp;

namespace com.quavanex.catjsystem
{
	public interface CATISessionListener
	{
		/// <summary>Called when the session closes.</summary>
		void close(CATSession session);
	}

	public class CATUser
	{
		private readonly string _name;

		internal CATUser(string name) { _name = name; }

		public virtual string getName() { return _name; }
	}

	/// <summary>A user session in an environment; the host creates it and it becomes the current one.</summary>
	public class CATSession
	{
		[ThreadStatic] private static CATSession _current;
		private readonly CATEnvironment _env;
		private readonly CATUser _user;
		private readonly java.util.Hashtable _properties = new java.util.Hashtable();
		private readonly java.util.Hashtable _volatileProperties = new java.util.Hashtable();
		private readonly java.util.Vector _listeners = new java.util.Vector();
		private readonly CATMessageCatalog _catalog;

		public CATSession(CATEnvironment env, string userName)
		{
			_env = env;
			_user = new CATUser(userName);
			_catalog = new CATMessageCatalog(env);
			_current = this;
		}

		public static CATSession getCurrentSession() { return _current; }

		public virtual CATEnvironment getEnv() { return _env; }

		public virtual CATUser getUser() { return _user; }

		public virtual CATMessageCatalog getMessageCatalog() { return _catalog; }

		public virtual CultureInfo getLocale() { return CultureInfo.CurrentUICulture; }

		public virtual object getProperty(string name) { return _properties.get(name); }

		public virtual void setProperty(string name, object value) { _properties.put(name, value); }

		public virtual object getVolatileProperty(string name) { return _volatileProperties.get(name); }

		public virtual void setVolatileProperty(string name, object value) { _volatileProperties.put(name, value); }

		public virtual void removeVolatileProperty(string name) { _volatileProperties.remove(name); }

		public virtual void addSessionListener(CATISessionListener listener)
		{
			if (!_listeners.contains(listener)) _listeners.addElement(listener);
		}

		public virtual void removeSessionListener(CATISessionListener listener) { _listeners.removeElement(listener); }

		/// <summary>Closes the session: every listener's close(session) runs.</summary>
		public virtual void close()
		{
			for (java.util.Enumeration e = _listeners.elements(); e.hasMoreElements();)
				((CATISessionListener)e.nextElement()).close(this);
			_listeners.removeAllElements();
			if (_current == this) _current = null;
		}
	}

	public abstract class CATServer
	{
		public abstract void init(CATEnvironment iEnv);

		public abstract void destroy();

		public new virtual object MemberwiseClone() { return base.MemberwiseClone(); }
	}

	/// <summary>Starts the servers declared in &lt;CATInstallPath&gt;/resources/CATServers.properties, once per environment.</summary>
	public static class CATServerManager
	{
		private static readonly ConditionalWeakTable<CATEnvironment, Dictionary<string, CATServer>> _servers =
			new ConditionalWeakTable<CATEnvironment, Dictionary<string, CATServer>>();

		public static CATServer getServer(CATEnvironment env, string name)
		{
			Dictionary<string, CATServer> servers = _servers.GetOrCreateValue(env);
			lock (servers)
			{
				CATServer server;
				if (servers.TryGetValue(name, out server)) return server;
				string file = CATUtilities.resolve(env.getValue("CATInstallPath", null), "resources/CATServers.properties");
				if (file == null || !File.Exists(file)) return null;
				java.util.Properties declared = new java.util.Properties();
				declared.load(new java.io.StringReader(File.ReadAllText(file)));
				string className = declared.getProperty(name);
				if (className == null) return null;
				server = (CATServer)java.lang.Class.forName(className.Trim()).newInstance();
				servers[name] = server;
				server.init(env);
				return server;
			}
		}
	}

	/// <summary>
	/// Settings repositories: one file &lt;repository&gt;.CATSettings per repository in the folder named by
	/// CATUserSettingPath. Changes stay in this object until saveRepo writes the repository.
	/// </summary>
	public class CATSetting
	{
		private readonly string _folder;
		private readonly Dictionary<string, Dictionary<string, string>> _repositories = new Dictionary<string, Dictionary<string, string>>();

		public CATSetting(CATEnvironment env, bool iFlag) { _folder = env.getValue("CATUserSettingPath", null); }

		private Dictionary<string, string> getRepo(string repo)
		{
			Dictionary<string, string> values;
			if (_repositories.TryGetValue(repo, out values)) return values;
			values = new Dictionary<string, string>();
			string file = _folder == null ? null : Path.Combine(_folder, repo + ".CATSettings");
			if (file != null && File.Exists(file))
			{
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(file);
					foreach (XmlElement setting in doc.DocumentElement.SelectNodes("Setting"))
						values[setting.GetAttribute("name")] = setting.InnerText;
				}
				catch (XmlException e)
				{
					throw new CATSettingException("unreadable repository " + file + ": " + e.Message);
				}
			}
			_repositories[repo] = values;
			return values;
		}

		public virtual sbyte[] getXML(string repo, string name, sbyte[] defaultValue)
		{
			string value;
			return getRepo(repo).TryGetValue(name, out value) ? com.ms.vjsharp.lang.StringImpl.getBytes(value) : defaultValue;
		}

		public virtual void setXML(string repo, string name, sbyte[] data, int iFlag)
		{
			getRepo(repo)[name] = com.ms.vjsharp.lang.StringImpl.createString(data);
		}

		public virtual string getString(string repo, string name, string defaultValue)
		{
			string value;
			return getRepo(repo).TryGetValue(name, out value) ? value : defaultValue;
		}

		public virtual bool getBoolean(string repo, string name, bool defaultValue)
		{
			string value = getString(repo, name, null);
			return value == null ? defaultValue : new java.lang.Boolean(value.Trim()).booleanValue();
		}

		public virtual void saveRepo(string repo)
		{
			if (_folder == null) throw new CATSettingException("CATUserSettingPath is not set");
			Directory.CreateDirectory(_folder);
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Repository");
			root.SetAttribute("name", repo);
			doc.AppendChild(root);
			foreach (KeyValuePair<string, string> entry in getRepo(repo))
			{
				XmlElement setting = doc.CreateElement("Setting");
				setting.SetAttribute("name", entry.Key);
				setting.InnerText = entry.Value;
				root.AppendChild(setting);
			}
			doc.Save(Path.Combine(_folder, repo + ".CATSettings"));
		}
	}

	/// <summary>Message catalogs &lt;CATInstallPath&gt;/resources/msgcatalog/&lt;catalog&gt;.CATNls of key = "value"; lines,
	/// found whatever the case of the catalog name, as on the platform's Windows.</summary>
	public class CATMessageCatalog
	{
		private static readonly Regex _line = new Regex("^\\s*([^\\s=]+)\\s*=\\s*\"((?:[^\"\\\\]|\\\\.)*)\"\\s*;", RegexOptions.Multiline);
		private readonly string _installPath;
		private readonly Dictionary<string, Dictionary<string, string>> _catalogs = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

		internal CATMessageCatalog(CATEnvironment env) { _installPath = env.getValue("CATInstallPath", null); }

		/// <summary>The text of the key in the catalog; null when either is absent.</summary>
		public virtual string get(string catalog, string key)
		{
			if (catalog == null || key == null) return null;
			Dictionary<string, string> texts;
			lock (_catalogs)
			{
				if (!_catalogs.TryGetValue(catalog, out texts))
				{
					texts = new Dictionary<string, string>();
					string file = Array.Find(CATUtilities.files(_installPath, "resources/msgcatalog", ".CATNls") ?? new string[0],
						f => string.Equals(Path.GetFileName(f), catalog + ".CATNls", StringComparison.OrdinalIgnoreCase));
					if (file != null)
						foreach (Match m in _line.Matches(File.ReadAllText(file)))
							texts[m.Groups[1].Value] = Regex.Replace(m.Groups[2].Value, "\\\\(.)", "$1");
					_catalogs[catalog] = texts;
				}
			}
			string text;
			return texts.TryGetValue(key, out text) ? text : null;
		}
	}

	/// <summary>A trace; silent unless the process environment variable CATJ_TRACE is set.</summary>
	public class CATTrace
	{
		private readonly string _name;

		public CATTrace(string name) { _name = name; }

		/// <summary>The trace level of the process, read once at start.</summary>
		internal static readonly int level = readLevel();

		private static int readLevel()
		{
			string value = Environment.GetEnvironmentVariable("CATJ_TRACE");
			int level;
			if (string.IsNullOrEmpty(value)) return 0;
			return int.TryParse(value, out level) ? level : 1;
		}

		public virtual void println(string text)
		{
			if (level > 0) Console.Error.WriteLine("[" + _name + "] " + text);
		}
	}

	public interface CATIComparator
	{
		int compare(object o1, object o2);
	}

	public static class CATSortServices
	{
		/// <summary>Sorts the array in place (stable), ascending or descending.</summary>
		public static void sort(object[] array, CATIComparator comparator, bool ascending)
		{
			object[] sorted = new object[array.Length];
			Array.Copy(array, sorted, array.Length);
			int[] order = new int[array.Length];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			Array.Sort(order, (a, b) =>
			{
				int c = comparator.compare(sorted[a], sorted[b]);
				if (!ascending) c = -c;
				return c != 0 ? c : a.CompareTo(b);
			});
			for (int i = 0; i < order.Length; i++) array[i] = sorted[order[i]];
		}

		/// <summary>Compares strings with a collator of the current locale, ignoring case unless asked.</summary>
		public static CATIComparator getStringComparator(bool iCaseSensitive) { return new StringComparator(iCaseSensitive); }

		private sealed class StringComparator : CATIComparator
		{
			private readonly java.text.Collator _collator = java.text.Collator.getInstance();

			internal StringComparator(bool caseSensitive)
			{
				_collator.setStrength(caseSensitive ? java.text.Collator.TERTIARY : java.text.Collator.SECONDARY);
			}

			public int compare(object o1, object o2) { return _collator.compare(o1 == null ? "" : o1.ToString(), o2 == null ? "" : o2.ToString()); }
		}
	}

	public static class CATUtilities
	{
		/// <summary>The path of a relative name under the install path; null without an install path.</summary>
		internal static string resolve(string installPath, string relative)
		{
			return installPath == null ? null : Path.Combine(installPath, relative.TrimStart('/', '\\').Replace('/', Path.DirectorySeparatorChar));
		}

		internal static string[] files(string installPath, string folder, string extension)
		{
			string dir = resolve(installPath, folder);
			if (dir == null || !Directory.Exists(dir)) return null;
			string[] found = Directory.GetFiles(dir, "*" + extension);
			Array.Sort(found, StringComparer.Ordinal);
			return found;
		}

		/// <summary>The base names of the files with the extension in the folder; null when the folder is absent.</summary>
		public static string[] searchFileNames(string installPath, string folder, string extension)
		{
			string[] found = files(installPath, folder, extension);
			if (found == null) return null;
			string[] names = new string[found.Length];
			for (int i = 0; i < found.Length; i++) names[i] = Path.GetFileNameWithoutExtension(found[i]);
			return names;
		}

		/// <summary>The files with the extension in the folder (none when the folder is absent).</summary>
		public static java.io.File[] searchFiles(string installPath, string folder, string extension)
		{
			string[] found = files(installPath, folder, extension) ?? new string[0];
			java.io.File[] result = new java.io.File[found.Length];
			for (int i = 0; i < found.Length; i++) result[i] = new java.io.File(found[i]);
			return result;
		}

		/// <summary>The file at the relative path under the install path, or null when it does not exist.</summary>
		public static object searchFile(string installPath, string relativePath)
		{
			string path = resolve(installPath, relativePath);
			return path != null && File.Exists(path) ? new java.io.File(path) : null;
		}
	}

	public class CATUUID
	{
		private readonly Guid _uuid = Guid.NewGuid();

		public override string ToString() { return _uuid.ToString(); }
	}

	public static class CATBase64Utils
	{
		public static string encode(sbyte[] data) { return Convert.ToBase64String(com.ms.vjsharp.lang.StringImpl.toUnsigned(data)); }

		public static sbyte[] decode(string text) { return com.ms.vjsharp.lang.StringImpl.toSigned(Convert.FromBase64String(text.Trim())); }
	}

	/// <summary>A calendar date of the platform.</summary>
	public class CATDate
	{
		private readonly DateTime _date;

		public CATDate(java.util.Date date) { _date = DateTimeOffset.FromUnixTimeMilliseconds(date.getTime()).LocalDateTime.Date; }

		public override bool Equals(object obj) { return obj is CATDate d && d._date == _date; }

		public override int GetHashCode() { return _date.GetHashCode(); }

		public override string ToString() { return _date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
	}

	public static class CATCodePageV5Map
	{
		/// <summary>The V5 language folder name of a locale ("English", "French", ...); English by default.</summary>
		public static string getLanguage(CultureInfo locale)
		{
			if (locale == null || locale.Equals(CultureInfo.InvariantCulture)) return "English";
			CultureInfo neutral = locale.IsNeutralCulture ? locale : locale.Parent;
			return neutral.Equals(CultureInfo.InvariantCulture) ? "English" : neutral.EnglishName;
		}
	}

	/// <summary>An XML element: tag, attributes in their order, text content and child elements.</summary>
	public class CATXMLNode
	{
		private string _tag;
		private readonly List<KeyValuePair<string, string>> _attributes = new List<KeyValuePair<string, string>>();
		private string _content;
		private readonly java.util.Vector _children = new java.util.Vector();

		public CATXMLNode(string tag) { _tag = tag; }

		public static CATXMLNode createNode(java.io.File file)
		{
			return createNode(new java.io.StringReader(File.ReadAllText(file.getPath())));
		}

		/// <summary>Reads an XML document; raises java.io.IOException when the text is no XML.</summary>
		public static CATXMLNode createNode(java.io.Reader reader)
		{
			StringBuilder sb = new StringBuilder();
			char[] buffer = new char[4096];
			int n;
			while ((n = reader.read(buffer, 0, buffer.Length)) > 0) sb.Append(buffer, 0, n);
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.LoadXml(sb.ToString().TrimStart('\uFEFF'));
			}
			catch (XmlException e)
			{
				throw new java.io.IOException(e.Message);
			}
			return fromElement(doc.DocumentElement);
		}

		private static CATXMLNode fromElement(XmlElement element)
		{
			CATXMLNode node = new CATXmlDefaultNode(element.Name);
			foreach (XmlAttribute attr in element.Attributes) node.setAttr(attr.Name, attr.Value);
			StringBuilder text = null;
			foreach (XmlNode child in element.ChildNodes)
			{
				if (child is XmlElement e) node.addChild(fromElement(e));
				else if (child is XmlText || child is XmlCDataSection) (text ??= new StringBuilder()).Append(child.Value);
			}
			if (text != null && (node._children.isEmpty() || text.ToString().Trim().Length > 0)) node._content = text.ToString();
			return node;
		}

		public virtual string getTag() { return _tag; }

		public virtual bool tagIs(string tag) { return _tag.Equals(tag); }

		public virtual void setTag(string tag) { _tag = tag; }

		public virtual string getAttributeValue(string name)
		{
			foreach (KeyValuePair<string, string> attr in _attributes)
				if (attr.Key == name) return attr.Value;
			return null;
		}

		public virtual string getAttr(string name, string defaultValue) { return getAttributeValue(name) ?? defaultValue; }

		public virtual void setAttr(string name, string value)
		{
			int index = _attributes.FindIndex(a => a.Key == name);
			KeyValuePair<string, string> attr = new KeyValuePair<string, string>(name, value);
			if (index >= 0) _attributes[index] = attr; else _attributes.Add(attr);
		}

		public virtual string getContent() { return _content; }

		public virtual void setContent(string content) { _content = content; }

		public virtual java.util.Enumeration getChildren() { return _children.elements(); }

		public virtual void addChild(CATXMLNode child) { _children.addElement(child); }

		public virtual void removeNode(CATXMLNode child) { _children.removeElement(child); }

		public virtual int countChildren() { return _children.size(); }

		public virtual void streamNode(java.io.Writer writer) { streamNode(writer, null); }

		/// <summary>Writes the element; with an indent, one element a line, children indented further.</summary>
		public virtual void streamNode(java.io.Writer writer, string indent)
		{
			StringBuilder sb = new StringBuilder();
			write(sb, indent);
			writer.write(sb.ToString());
		}

		private void write(StringBuilder sb, string indent)
		{
			if (indent != null && sb.Length > 0) sb.Append('\n').Append(indent);
			sb.Append('<').Append(_tag);
			foreach (KeyValuePair<string, string> attr in _attributes)
				if (attr.Value != null) sb.Append(' ').Append(attr.Key).Append("=\"").Append(escape(attr.Value, true)).Append('"');
			if (_content == null && _children.isEmpty()) { sb.Append("/>"); return; }
			sb.Append('>');
			if (_content != null) sb.Append(escape(_content, false));
			for (java.util.Enumeration e = _children.elements(); e.hasMoreElements();)
				((CATXMLNode)e.nextElement()).write(sb, indent == null ? null : indent + "  ");
			if (indent != null && !_children.isEmpty()) sb.Append('\n').Append(indent);
			sb.Append("</").Append(_tag).Append('>');
		}

		internal static string escape(string text, bool attribute)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in text)
			{
				switch (c)
				{
					case '&': sb.Append("&amp;"); break;
					case '<': sb.Append("&lt;"); break;
					case '>': sb.Append("&gt;"); break;
					case '"': sb.Append(attribute ? "&quot;" : "\""); break;
					case '\n': sb.Append(attribute ? "&#10;" : "\n"); break;
					case '\r': sb.Append("&#13;"); break;
					case '\t': sb.Append(attribute ? "&#9;" : "\t"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}
}
