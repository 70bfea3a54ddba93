// Stand-in of the PPR Navigator base framework: com.quavanex.PPRNBbase.utils, .attributes, .resource,
// .settings and .icon, only what the project calls.
using System.IO;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.catjsystem.catjsyxmlapp;
using com.quavanex.PPRNBbase.interfaces;

namespace com.quavanex.PPRNBbase.utils
{
	public static class PPRNLSStringServices
	{
		/// <summary>The text of the entry with the internal name; the name itself when there is none.</summary>
		public static string getNLSName(CATSession iSession, PPRNLSStringArrayIF iNames, string iInternalName)
		{
			if (iNames != null)
				for (int i = 0; i < iNames.getNameCount(); i++)
					if (iNames.getInternalName(i) == iInternalName) return iNames.getNLSName(iSession, i);
			return iInternalName;
		}

		/// <summary>Appends "name=text" entries, or only the names.</summary>
		public static void dumpNLSStrings(CATSession iSession, java.lang.StringBuffer oBuffer, PPRNLSStringArrayIF iNames, bool iWithNLS)
		{
			for (int i = 0; iNames != null && i < iNames.getNameCount(); i++)
			{
				if (i > 0) oBuffer.append(", ");
				oBuffer.append(iNames.getInternalName(i));
				if (iWithNLS) oBuffer.append("=").append(iNames.getNLSName(iSession, i));
			}
		}
	}

	public static class PPRPortalServices
	{
		/// <summary>The portal the session runs in: the environment variable PPRPortal, else PPRNavigator.</summary>
		public static string getCurrentPortal(CATSession iSession) { return iSession.getEnv().getValue("PPRPortal", "PPRNavigator"); }
	}

	public static class ParametersServices
	{
		/// <summary>The parameters of "key1=value1;key2=value2"; null for no text.</summary>
		public static java.util.Hashtable extractParameters(string iParameters)
		{
			if (iParameters == null) return null;
			java.util.Hashtable parameters = new java.util.Hashtable();
			foreach (string pair in iParameters.Split(';'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0) parameters.put(pair.Substring(0, eq).Trim(), pair.Substring(eq + 1));
			}
			return parameters;
		}
	}

	/// <summary>The base of the objects of the XML binding: their children.</summary>
	public abstract class PPRXmlBase : ICATXml
	{
		private java.util.Vector _children;

		protected PPRXmlBase() { }

		protected PPRXmlBase(ICATXml parent) { }

		public abstract object getObject();

		public virtual java.util.Enumeration getChildren() { return _children != null ? _children.elements() : null; }

		public virtual void setChildren(java.util.Vector children) { _children = children; }

		public virtual void addChild(ICATXml child)
		{
			if (_children == null) _children = new java.util.Vector();
			_children.addElement(child);
		}

		/// <summary>The base binds no attribute of its own.</summary>
		public static void contributeToXmlApplication(CATXmlElement element) { }
	}
}

namespace com.quavanex.PPRNBbase.attributes
{
	public static class PPRAttributes
	{
		/// <summary>The index of the attribute with the internal name; -1 when absent.</summary>
		public static int getAttributeIndex(PPRAttributesDefinitionIF iDefinition, string iName)
		{
			for (int i = 0; iDefinition != null && i < iDefinition.getAttributeCount(); i++)
				if (iDefinition.getAttributeName(i).getInternalName() == iName) return i;
			return -1;
		}
	}
}

namespace com.quavanex.PPRNBbase.resource
{
	/// <summary>Properties read from a file under &lt;CATInstallPath&gt;/resources/.</summary>
	public class JExtProperties : java.util.Properties
	{
		public JExtProperties(CATEnvironment iEnv, string iFile, java.util.Properties iDefaults) : base(iDefaults)
		{
			string installPath = iEnv.getValue("CATInstallPath", null);
			string path = installPath == null ? null : Path.Combine(installPath, "resources", iFile);
			if (path == null || !File.Exists(path)) throw new java.io.IOException("resource not found: " + iFile);
			load(new java.io.StringReader(File.ReadAllText(path)));
		}
	}
}

namespace com.quavanex.PPRNBbase.settings
{
	public static class SettingsDef
	{
		public const string DEFAULT_NUMBER_FORMAT_PATTERN = "#,##0.###";
	}
}

namespace com.quavanex.PPRNBbase.icon
{
	/// <summary>
	/// The type-to-icon table of the setting IconsMTSettings (repository PPRNavigator):
	/// &lt;IconsMTSettings&gt;&lt;Icon name="icon" types="type"/&gt;...&lt;/IconsMTSettings&gt;, kept in the session;
	/// the first row of a type counts, as in the icon settings dialog.
	/// </summary>
	public static class IconsServices
	{
		private const string PROPERTY = "IconsServices.Table";

		public static void reloadIconsTable(CATSession iSession, bool iForce)
		{
			if (!iForce && iSession.getVolatileProperty(PROPERTY) != null) return;
			java.util.Hashtable table = new java.util.Hashtable();
			sbyte[] xml = new CATSetting(iSession.getEnv(), false).getXML("PPRNavigator", "IconsMTSettings", null);
			if (xml != null)
			{
				CATXMLNode root = CATXMLNode.createNode(new java.io.StringReader(com.ms.vjsharp.lang.StringImpl.createString(xml)));
				for (java.util.Enumeration e = root.getChildren(); e.hasMoreElements();)
				{
					CATXMLNode icon = (CATXMLNode)e.nextElement();
					string type = icon.getAttributeValue("types");
					if (icon.tagIs("Icon") && type != null && icon.getAttributeValue("name") != null && !table.containsKey(type.ToLowerInvariant()))
						table.put(type.ToLowerInvariant(), icon.getAttributeValue("name"));
				}
			}
			iSession.setVolatileProperty(PROPERTY, table);
		}

		/// <summary>The icon of a type (ignoring case); null when the table has none.</summary>
		public static string getIconName(CATSession iSession, string iType)
		{
			reloadIconsTable(iSession, false);
			return iType == null ? null : (string)((java.util.Hashtable)iSession.getVolatileProperty(PROPERTY)).get(iType.ToLowerInvariant());
		}
	}
}
