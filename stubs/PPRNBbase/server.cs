// Stand-in of the PPR Navigator base framework: com.quavanex.PPRNBbase.server.CATPPRNavServer, the server
// of the installation's adapters, only what the project calls.
using System;
using System.Collections.Generic;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.interfaces.implementation;

namespace com.quavanex.PPRNBbase.server
{
	/// <summary>
	/// Started as server CATPPRNavigator. Reads one declaration a file from &lt;CATInstallPath&gt;/resources/adapters/*.xml:
	/// &lt;Adapter name=".." catalog=".."&gt;
	///   &lt;Impl id=".." value=".."/&gt;...
	///   &lt;AccessWidget id=".." command=".." [environment=".."] [type=".."]/&gt;...
	///   &lt;Settings&gt;&lt;Setting name=".." default=".."/&gt;&lt;SettingsGroup&gt;...&lt;/SettingsGroup&gt;&lt;/Settings&gt;
	/// &lt;/Adapter&gt;
	/// </summary>
	public class CATPPRNavServer : CATServer
	{
		private readonly Dictionary<string, CATXMLNode> _adapters = new Dictionary<string, CATXMLNode>();
		private readonly List<string> _names = new List<string>();

		public override void init(CATEnvironment iEnv)
		{
			foreach (java.io.File file in CATUtilities.searchFiles(iEnv.getValue("CATInstallPath", null), "resources/adapters", ".xml"))
			{
				CATXMLNode adapter = CATXMLNode.createNode(file);
				string name = adapter.getAttributeValue("name");
				if (!adapter.tagIs("Adapter") || name == null) continue;
				if (!_adapters.ContainsKey(name)) _names.Add(name);
				_adapters[name] = adapter;
			}
		}

		public override void destroy()
		{
			_adapters.Clear();
			_names.Clear();
		}

		private IEnumerable<CATXMLNode> children(string iAdapter, string iTag)
		{
			CATXMLNode adapter;
			if (iAdapter == null || !_adapters.TryGetValue(iAdapter, out adapter)) yield break;
			for (java.util.Enumeration e = adapter.getChildren(); e.hasMoreElements();)
			{
				CATXMLNode child = (CATXMLNode)e.nextElement();
				if (child.tagIs(iTag)) yield return child;
			}
		}

		public virtual java.util.Enumeration getAdapterList(CATSession iSession)
		{
			java.util.Vector names = new java.util.Vector();
			foreach (string name in _names) names.addElement(name);
			return names.elements();
		}

		public virtual string getMessageCatalogNameForAdapter(CATSession iSession, string iAdapter)
		{
			CATXMLNode adapter;
			return iAdapter != null && _adapters.TryGetValue(iAdapter, out adapter) ? adapter.getAttributeValue("catalog") : null;
		}

		/// <summary>A fresh copy of the adapter's settings layout; null without one.</summary>
		public virtual CATXMLNode getSettingsLayout(CATSession iSession, string iAdapter)
		{
			foreach (CATXMLNode settings in children(iAdapter, "Settings"))
			{
				java.io.StringWriter writer = new java.io.StringWriter();
				settings.streamNode(writer);
				return CATXMLNode.createNode(new java.io.StringReader(writer.ToString()));
			}
			return null;
		}

		public virtual string getImplPropertyForAdapter(CATSession iSession, string iAdapter, string iImplId)
		{
			foreach (CATXMLNode impl in children(iAdapter, "Impl"))
				if (impl.getAttributeValue("id") == iImplId) return impl.getAttributeValue("value");
			return null;
		}

		private IEnumerable<CATXMLNode> widgets(string iAdapter, string iEnvironment, string iType, bool iFilter)
		{
			foreach (CATXMLNode widget in children(iAdapter, "AccessWidget"))
			{
				string env = widget.getAttributeValue("environment"), type = widget.getAttributeValue("type");
				if (!iFilter || ((env == null || env == iEnvironment) && (type == null || type == iType))) yield return widget;
			}
		}

		private static string[] ids(IEnumerable<CATXMLNode> widgets)
		{
			List<string> ids = new List<string>();
			foreach (CATXMLNode widget in widgets) ids.Add(widget.getAttributeValue("id"));
			return ids.ToArray();
		}

		private static java.util.Hashtable commands(IEnumerable<CATXMLNode> widgets)
		{
			java.util.Hashtable commands = new java.util.Hashtable();
			foreach (CATXMLNode widget in widgets) commands.put(widget.getAttributeValue("id"), widget.getAttr("command", ""));
			return commands;
		}

		public virtual string[] getSupportedAccessWidgets(CATSession iSession, string iAdapter)
		{
			return ids(widgets(iAdapter, null, null, false));
		}

		public virtual string[] getSupportedAccessWidgets(CATSession iSession, string iAdapter, string iEnvironment, string iType)
		{
			return ids(widgets(iAdapter, iEnvironment, iType, true));
		}

		public virtual java.util.Hashtable getSupportedAccessWidgetsWithCommand(CATSession iSession, string iAdapter)
		{
			return commands(widgets(iAdapter, null, null, false));
		}

		public virtual java.util.Hashtable getSupportedAccessWidgetsWithCommand(CATSession iSession, string iAdapter, string iEnvironment, string iType)
		{
			return commands(widgets(iAdapter, iEnvironment, iType, true));
		}

		public virtual bool isWidgetSupported(CATSession iSession, string iWidgetId, string iAdapter, string iEnvironment, string iType)
		{
			return Array.IndexOf(getSupportedAccessWidgets(iSession, iAdapter, iEnvironment, iType), iWidgetId) >= 0;
		}

		public virtual PPRNLSStringArrayIF getAdaptersSupportingAccessWidget(CATSession iSession, string iAccessWidgetID)
		{
			return getAdaptersSupportingAccessWidgets(iSession, new[] { iAccessWidgetID }, new string[0]);
		}

		/// <summary>The adapters supporting one of the widgets that are not excluded, with their catalog names.</summary>
		public virtual PPRNLSStringArrayIF getAdaptersSupportingAccessWidgets(CATSession iSession, string[] iSupported, string[] iExcluded)
		{
			java.util.Vector names = new java.util.Vector(), nlsNames = new java.util.Vector();
			foreach (string name in _names)
			{
				string[] supported = getSupportedAccessWidgets(iSession, name);
				if (!Array.Exists(supported, w => Array.IndexOf(iSupported, w) >= 0 && (iExcluded == null || Array.IndexOf(iExcluded, w) < 0))) continue;
				names.addElement(name);
				string nls = iSession.getMessageCatalog().get(getMessageCatalogNameForAdapter(iSession, name), "Adapter");
				nlsNames.addElement(nls ?? name);
			}
			return new PPRNLSStringArray(names, nlsNames);
		}
	}
}
