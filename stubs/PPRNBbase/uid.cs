// Stand-in of the PPR Navigator base framework: com.quavanex.PPRNBbase.uid (portal object identifiers)
// and com.quavanex.PPRNBbase.exception (the navigator's errors), only what the project calls.
using System;
using System.Collections.Generic;
using System.Text;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBbase.uid
{
	/// <summary>
	/// The identifier of a portal object: adapter, environment, type, id and parameters. Its text form is
	/// PPRUID:adapter/environment/type/id[?name=value&amp;...] with every part escaped, so that ids may hold separators.
	/// </summary>
	public class PortalUID
	{
		private const string PREFIX = "PPRUID:";
		private readonly string _adapter;
		private readonly string _environment;
		private readonly string _id;
		private readonly string _type;
		private readonly SortedDictionary<string, string> _parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);

		private PortalUID(string adapter, string environment, string id, string type)
		{
			_adapter = adapter ?? "";
			_environment = environment ?? "";
			_id = id ?? "";
			_type = type ?? "";
		}

		public static PortalUID getPortalUID(string adapter, string environment, string id, string type)
		{
			return new PortalUID(adapter, environment, id, type);
		}

		/// <summary>The UID of a text form; null when the text is no UID.</summary>
		public static PortalUID getPortalUID(string text)
		{
			if (text == null || !text.StartsWith(PREFIX, StringComparison.Ordinal)) return null;
			string body = text.Substring(PREFIX.Length);
			int query = body.IndexOf('?');
			string[] parts = (query < 0 ? body : body.Substring(0, query)).Split('/');
			if (parts.Length != 4) return null;
			try
			{
				PortalUID uid = new PortalUID(unescape(parts[0]), unescape(parts[1]), unescape(parts[3]), unescape(parts[2]));
				if (query >= 0)
					foreach (string pair in body.Substring(query + 1).Split('&'))
					{
						int eq = pair.IndexOf('=');
						if (eq <= 0) return null;
						uid._parameters[unescape(pair.Substring(0, eq))] = unescape(pair.Substring(eq + 1));
					}
				return uid;
			}
			catch (UriFormatException)
			{
				return null;
			}
		}

		public static bool isUIDFormat(string text) { return getPortalUID(text) != null; }

		private static string escape(string s) { return Uri.EscapeDataString(s); }

		private static string unescape(string s) { return Uri.UnescapeDataString(s); }

		public virtual string getAdapter() { return _adapter; }

		public virtual string getEnvironment() { return _environment; }

		public virtual string getID() { return _id; }

		public virtual string getType() { return _type; }

		public virtual void addParameter(string name, string value) { _parameters[name] = value ?? ""; }

		/// <summary>A copy of the parameters; null when there are none.</summary>
		public virtual java.util.Hashtable extractParameters()
		{
			if (_parameters.Count == 0) return null;
			java.util.Hashtable parameters = new java.util.Hashtable();
			foreach (KeyValuePair<string, string> p in _parameters) parameters.put(p.Key, p.Value);
			return parameters;
		}

		/// <summary>The Extension parameter; null without one.</summary>
		public virtual string getExtension()
		{
			string extension;
			return _parameters.TryGetValue("Extension", out extension) ? extension : null;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(PREFIX).Append(escape(_adapter)).Append('/').Append(escape(_environment))
				.Append('/').Append(escape(_type)).Append('/').Append(escape(_id));
			char separator = '?';
			foreach (KeyValuePair<string, string> p in _parameters)
			{
				sb.Append(separator).Append(escape(p.Key)).Append('=').Append(escape(p.Value));
				separator = '&';
			}
			return sb.ToString();
		}

		public override bool Equals(object obj) { return obj is PortalUID uid && uid.ToString() == ToString(); }

		public override int GetHashCode() { return ToString().GetHashCode(); }
	}

	public static class PortalUIDServices
	{
		/// <summary>The UID of a text form; null for text that is no UID.</summary>
		public static PortalUID convertToUID(string text) { return PortalUID.getPortalUID(text); }
	}
}

namespace com.quavanex.PPRNBbase.exception
{
	/// <summary>The message of a navigator error: the catalog text of its key, /p1, /p2... replaced by its parameters.</summary>
	internal sealed class PPRErrorMessage
	{
		private readonly string _catalog;
		private readonly string _key;
		private readonly SortedDictionary<int, string> _parameters = new SortedDictionary<int, string>();

		internal PPRErrorMessage(string catalog, string key)
		{
			_catalog = catalog;
			_key = key;
		}

		internal void setParameter(int index, string value) { _parameters[index] = value; }

		internal string text()
		{
			CATSession session = CATSession.getCurrentSession();
			string text = session != null ? session.getMessageCatalog().get(_catalog, _key) : null;
			if (text == null)
				return _parameters.Count == 0 ? _key : _key + " (" + string.Join(", ", _parameters.Values) + ")";
			foreach (KeyValuePair<int, string> p in _parameters) text = text.Replace("/p" + p.Key, p.Value);
			return text;
		}
	}

	/// <summary>An error of access to the navigator's data.</summary>
	public class CATPPRAccessError : java.lang.Exception
	{
		private readonly PPRErrorMessage _message;

		public CATPPRAccessError(java.lang.Throwable cause, string catalog, string key) : base(key, cause)
		{
			_message = new PPRErrorMessage(catalog, key);
		}

		public virtual void setParameter(int index, string value) { _message.setParameter(index, value); }

		public override string getMessage() { return _message.text(); }
	}

	/// <summary>An error of the navigator's controller (processes, adapters' start).</summary>
	public class CATPPRCtrlError : java.lang.Exception
	{
		private readonly PPRErrorMessage _message;

		public CATPPRCtrlError(java.lang.Throwable cause, string catalog, string key) : base(key, cause)
		{
			_message = new PPRErrorMessage(catalog, key);
		}

		public virtual void setParameter(int index, string value) { _message.setParameter(index, value); }

		public override string getMessage() { return _message.text(); }
	}
}
