using System;
using com.ms.vjsharp.lang;

using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.interfaces;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.PPRNBregistry.services.adapter;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem.catjsyxmlapp;

namespace com.quavanex.PPRNBregistry.services.query
{
	/// <summary>
	/// Root "Queries" element. Its children are PPRSettingQuery entries, read and written in either
	/// the old or the current attribute format.
	/// </summary>
	public class PPRSettingQueryGroup : PPRXmlBase
	{
		/// <summary>
		/// Declared before the XML applications, so static initialisation runs in textual order and
		/// it is ready first.
		/// </summary>
		static private CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRSettingQueryGroup));

		public const String SETTING_REPO_NAME = "PPRNavigator";

		public const String OLD_SETTING_NAME = "QuerySettings";

		public const String SETTING_NAME = "QueryListSettings";

		/// <java-flags 8 </java-flags>
		public static CATXmlApplication oldXmlApplication = createXmlApplication(true);

		/// <java-flags 8 </java-flags>
		public static CATXmlApplication xmlApplication = createXmlApplication(false);

		/// <summary> Binds the elements Queries and Query, with the attributes of the old or the current settings.
		/// </summary>
		private static CATXmlApplication createXmlApplication(bool iOld)
		{
			CATXmlApplication application = new CATXmlApplication();
			PPRXmlBase.contributeToXmlApplication(application.addElement("Queries", typeof(PPRSettingQueryGroup)));
			CATXmlElement query = application.addElement("Query", typeof(PPRSettingQuery));
			if(iOld)
				PPRSettingQuery.contributeToOldXmlApplication(query);
			else
				PPRSettingQuery.contributeToXmlApplication(query);
			return application;
		}

		/// <summary> Constructor for the PPRSettingQueryGroup object
		/// 
		/// </summary>
		/// <param name="parent">
		/// </param>
		public PPRSettingQueryGroup(ICATXml parent) : 
			base(parent)
		{
		}

		/// <summary> Constructor for the PPRSettingQueryGroup object
		/// 
		/// </summary>
		public PPRSettingQueryGroup()
		{
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="reader">
		/// </param>
		/// <returns> return description
		/// </returns>
		private static PPRSettingQueryGroup readOldQueries(java.io.Reader reader)
		{
			// The shared application is reset before each stream read.
			oldXmlApplication.setXmlLocation(null);
			PPRSettingQueryGroup query = (PPRSettingQueryGroup)oldXmlApplication.readXmlStream(reader);
			return query;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="reader">
		/// </param>
		/// <returns> return description
		/// </returns>
		private static PPRSettingQueryGroup readQueries(java.io.Reader reader)
		{
			xmlApplication.setXmlLocation(null);
			PPRSettingQueryGroup query = (PPRSettingQueryGroup)xmlApplication.readXmlStream(reader);
			return query;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public override object getObject()
		{
		    return this;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual java.util.Vector getQueries()
		{
            // Always returns a new vector, which is empty when there are no children.
            java.util.Vector queries = new java.util.Vector();
			java.util.Enumeration children = getChildren();
			if(children != null)
			while(children.hasMoreElements())
			{
				queries.addElement(children.nextElement());
			}
			return queries;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="portalUid">
		/// </param>
		/// <returns> return description
		/// </returns>
		public virtual PPRSettingQuery getSettingQuery(PortalUID portalUid)
		{
			PPRSettingQuery retQuery = null;
			java.util.Enumeration children = getChildren();
			if(children != null)
			{
				// Matches on the string form of the UID, and the first match wins. Every child
				// must return a non-null portal UID.
				String searchedPortalUid = portalUid.ToString();
				PPRSettingQuery querySetting = null;
				while(children.hasMoreElements())
				{
					querySetting = (PPRSettingQuery) children.nextElement();
					if(querySetting.getPortalUid().ToString().Equals(searchedPortalUid))
					{
						retQuery = querySetting;
						break;
					}
				}
			}
			return retQuery;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="session">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <exception cref="CATPPRAccessError">
		/// </exception>
		/// <java-throws> 
		/// <name>com.quavanex.PPRNBbase.exception.CATPPRAccessError</name>
		/// </java-throws>
		public static PPRSettingQueryGroup loadDefaultQueryGroup(CATSession session)
		{
			PPRSettingQueryGroup group = null;
			try
			{
				// Built-in default list in the old XMLDlg format. Any failure surfaces as
				// CATPPRAccessError with load_query_error.
				sbyte[] bytes = StringImpl.getBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Queries><Query Tag=\"RemoteFile SimpleQuery\" XMLDlg=\"RemoteFileSimpleQuery\" /><Query Tag=\"DeclarativeFile SimpleQuery\" XMLDlg=\"PPRDeclarativeFileSimpleQuery\" /><Query Tag=\"ENOVIAvpm SimpleQuery\" XMLDlg=\"VPMSimpleQuery\" /><Query Tag=\"ENOVIAvpm AdvancedQuery\" XMLDlg=\"VPMIntermediateQuery\" /><Query Tag=\"ENOVIA_LCA SimpleQuery\" XMLDlg=\"EnoviaSimpleQuery\" /><Query Tag=\"ENOVIA_LCA AdvancedQuery\" XMLDlg=\"EnoviaExtendedQuery\" /><Query Tag=\"Favorites SimpleQuery\" XMLDlg=\"WorkspaceSimpleQuery\" /></Queries>");
				String defSettings = StringImpl.createString(bytes);
				java.io.StringReader reader = new java.io.StringReader(defSettings);
				group = readOldQueries(reader);
			}
			catch(Exception err)
			{
				java.lang.Throwable newErr = ThrowableWrapper.wrapThrowable(err);
				throw new CATPPRAccessError(newErr, "PPRNBRegistry", "load_query_error");
			}
			return group;
		}

		/// <summary> Load saved queries (old name setting)
		/// 
		/// </summary>
		/// <param name="session">
		/// </param>
		/// <param name="settingName">
		/// </param>
		/// <returns> PPRNBbase.services.query.PPRSettingQueryGroup
		/// </returns>
		/// <exception cref="CATPPRAccessError">
		/// </exception>
		/// <java-throws> 
		/// <name>com.quavanex.PPRNBbase.exception.CATPPRAccessError</name>
		/// </java-throws>
		public static PPRSettingQueryGroup loadQueryGroup(CATSession session, String settingName)
		{
			bool useAdminCnfgFile = true;
			CATSetting settings = new CATSetting(session.getEnv(), useAdminCnfgFile);
			return loadQueryGroup(session, settings, settingName, true);
		}

		/// <summary> Load saved queries
		/// 
		/// </summary>
		/// <param name="session">
		/// </param>
		/// <param name="settings">
		/// </param>
		/// <param name="settingName">
		/// </param>
		/// <param name="iWithDefault"> if empty
		/// </param>
		/// <returns> PPRNBbase.services.query.PPRSettingQueryGroup
		/// </returns>
		/// <exception cref="CATPPRAccessError">
		/// </exception>
		/// <java-throws> 
		/// <name>com.quavanex.PPRNBbase.exception.CATPPRAccessError</name>
		/// </java-throws>
		public static PPRSettingQueryGroup loadQueryGroup(CATSession session, CATSetting settings, String settingName, bool iWithDefault)
		{
			PPRSettingQueryGroup group = null;
			try
			{
                // Built-in defaults are supplied to getXML only for the old setting name.
                sbyte[] bytes = iWithDefault && OLD_SETTING_NAME.Equals(settingName)
                    ? StringImpl.getBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?><Queries><Query Tag=\"RemoteFile SimpleQuery\" XMLDlg=\"RemoteFileSimpleQuery\" /><Query Tag=\"DeclarativeFile SimpleQuery\" XMLDlg=\"PPRDeclarativeFileSimpleQuery\" /><Query Tag=\"ENOVIAvpm SimpleQuery\" XMLDlg=\"VPMSimpleQuery\" /><Query Tag=\"ENOVIAvpm AdvancedQuery\" XMLDlg=\"VPMIntermediateQuery\" /><Query Tag=\"ENOVIA_LCA SimpleQuery\" XMLDlg=\"EnoviaSimpleQuery\" /><Query Tag=\"ENOVIA_LCA AdvancedQuery\" XMLDlg=\"EnoviaExtendedQuery\" /><Query Tag=\"Favorites SimpleQuery\" XMLDlg=\"WorkspaceSimpleQuery\" /></Queries>")
                    : null;
				sbyte [] settingPrefs = settings.getXML(SETTING_REPO_NAME, settingName, bytes);
				if(settingPrefs != null)
				{
					String settingPrefsString = StringImpl.createString(settingPrefs);
					java.io.StringReader reader = new java.io.StringReader(settingPrefsString);
					// The format is chosen by setting name. It must match the format
					// saveQueryGroup writes for that name.
					if(OLD_SETTING_NAME.Equals(settingName))
						group = readOldQueries(reader);
					else
						group = readQueries(reader);
				}
				else
				{
					// With no stored data, only the current setting name falls back to defaults
					// built from adapters. In all other cases the result is null.
					if(iWithDefault && SETTING_NAME.Equals(settingName))
						group = getDefaultSettingsFromXmlAdapter(session);
				}
			}
			catch(Exception err)
			{
				java.lang.Throwable newErr = ThrowableWrapper.wrapThrowable(err);
				throw new CATPPRAccessError(newErr, "PPRNBRegistry", "load_query_error");
			}
			return group;
		}

		/// <summary> Save queries
		/// 
		/// </summary>
		/// <param name="session">
		/// </param>
		/// <param name="queries">
		/// </param>
		/// <param name="settingName">
		/// </param>
		/// <exception cref="CATPPRAccessError">
		/// </exception>
		/// <java-throws> 
		/// <name>com.quavanex.PPRNBbase.exception.CATPPRAccessError</name>
		/// </java-throws>
		public static void saveQueryGroup(CATSession session, java.util.Vector queries, String settingName)
		{
			bool useAdminCnfgFile = true;
			CATSetting settings = new CATSetting(session.getEnv(), useAdminCnfgFile);
			saveQueryGroup(session, queries, settings, settingName, true);
		}

		/// <summary> Save queries
		/// 
		/// </summary>
		/// <param name="session">
		/// </param>
		/// <param name="queries">
		/// </param>
		/// <param name="settings">
		/// </param>
		/// <param name="settingName">
		/// </param>
		/// <param name="doSave">
		/// </param>
		/// <exception cref="CATPPRAccessError">
		/// </exception>
		/// <java-throws> 
		/// <name>com.quavanex.PPRNBbase.exception.CATPPRAccessError</name>
		/// </java-throws>
		public static void saveQueryGroup(CATSession session, java.util.Vector queries, CATSetting settings, String settingName, bool doSave)
		{
			PPRSettingQueryGroup group = new PPRSettingQueryGroup();
			group.setChildren(queries);
			java.io.StringWriter writer = new java.io.StringWriter();
			// The XML declaration is written by hand before the element tree.
			writer.write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			if(OLD_SETTING_NAME.Equals(settingName))
				oldXmlApplication.writeXml(group, writer, null);
			else
				xmlApplication.writeXml(group, writer, null);
			sbyte[] settingText = StringImpl.getBytes(writer.ToString());

			// Always writes to repository index 0.
			int repoIndex = 0;
			try
			{
				settings.setXML(SETTING_REPO_NAME, settingName, settingText, repoIndex);
				// When doSave is false, the value is only set in the CATSetting object and the
				// repository is not saved.
				if(doSave)
					settings.saveRepo(SETTING_REPO_NAME);
			}
			catch(Exception err)
			{
				java.lang.Throwable newErr = ThrowableWrapper.wrapThrowable(err);
				throw new CATPPRAccessError(newErr, "PPRNBRegistry", "save_query_error");
			}
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="iSession">
		/// </param>
		/// <returns> return description
		/// </returns>
		public static PPRNLSStringArrayIF getAdapterListSupportingQueries(CATSession iSession)
		{
			WSRegisterManager registryMgr = WSRegisterManager.getRegisterManager(iSession);
			// Asks for adapters offering SimpleSearch or AdvancedSearch, passing QuickSearch,
			// Properties and Create as excluded widgets.
			String[] widgets = {"SimpleSearch", "AdvancedSearch"};
			String[] excludeWidgets = {"QuickSearch", "Properties", "Create"};
			PPRNLSStringArrayIF adapterList = registryMgr.getAdaptersSupportingAccessWidgets(iSession, widgets, excludeWidgets);
			if(_trace.isTracing(1))
			{
				java.lang.StringBuffer sb = new java.lang.StringBuffer("");
				PPRNLSStringServices.dumpNLSStrings(iSession, sb, adapterList, true);
				_trace.traceText("PPRSettingQueryGroup.getAdapterListSupportingQueries adapters=" + sb.ToString());
			}
			return adapterList;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="iSession">
		/// </param>
		/// <param name="iAdapter">
		/// </param>
		/// <returns> return description
		/// </returns>
		public static String[] getSupportedAccessQueryWidgets(CATSession iSession, String iAdapter)
		{
			WSRegisterManager registryMgr = WSRegisterManager.getRegisterManager(iSession);
			String[] accessWidgets = registryMgr.getSupportedAccessWidgets(iSession, iAdapter);
            java.util.Vector categoryWidgets = new java.util.Vector();
			if(accessWidgets != null)
			{
				// Keeps only SimpleSearch and AdvancedSearch, in their original order. The result
				// is never null and is empty when nothing matches.
				for(int i = 0; i < accessWidgets.Length; i++)
				{
					if("SimpleSearch".Equals(accessWidgets[i]) || "AdvancedSearch".Equals(accessWidgets[i]))
					{
						categoryWidgets.addElement(accessWidgets[i]);
					}
				}
			}
			accessWidgets = new String[categoryWidgets.size()];
			categoryWidgets.copyInto(accessWidgets);
			return accessWidgets;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="iSession">
		/// </param>
		/// <param name="widget">
		/// </param>
		/// <returns> return description
		/// </returns>
		public static String getQueryDefaultWidgetNlsName(CATSession iSession, String widget)
		{
			String widgetName = iSession.getMessageCatalog().get("PPRQueryBase", "Widget." + widget);
			if(widgetName == null)
				widgetName = widget;
			return widgetName;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="iSession">
		/// </param>
		/// <param name="iAdapter">
		/// </param>
		/// <param name="iWidget">
		/// </param>
		/// <param name="iAdapterNlsName">
		/// </param>
		/// <returns> return description
		/// </returns>
		private static String getQueryDefaultName(CATSession iSession, String iAdapter, String iWidget, String iAdapterNlsName)
		{
			String defaultName = null;
			String messageCatalogName = PPRAdapterServices.getMessageCatalogNameForAdapter(iSession, iAdapter);
			CATMessageCatalog messageCatalog = iSession.getMessageCatalog();
			// The adapter's own catalog is tried first.
			defaultName = (messageCatalog != null) ? messageCatalog.get(messageCatalogName, "Widget." + iWidget) : null;
			if(defaultName == null)
			{
				String widgetNlsName = messageCatalog.get("PPRQueryBase", "Widget." + iWidget);
				if(widgetNlsName == null)
					widgetNlsName = iWidget;
				String qNlsName = messageCatalog.get("PPRQueryBase", "DefaultQueryName");
				// Default pattern "{0} {1}". For example, adapter NLS name "Files" with no catalog
				// entries gives "Files SimpleSearch".
				if (qNlsName == null) qNlsName = "{0} {1}";
                Object[] fullParameter = new Object[]
			    {
				    iAdapterNlsName, widgetNlsName
			    };
                defaultName = java.text.MessageFormat.format(qNlsName, fullParameter); 
			}
			return defaultName;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="iSession">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <exception cref="CATPPRAccessError">
		/// </exception>
		/// <java-throws> 
		/// <name>com.quavanex.PPRNBbase.exception.CATPPRAccessError</name>
		/// </java-throws>
		public static PPRSettingQueryGroup getDefaultSettingsFromXmlAdapter(CATSession iSession)
		{
			// Creates one entry per adapter per supported query widget. Never returns null, and
			// the group is empty when no adapter qualifies.
			PPRSettingQueryGroup group = new PPRSettingQueryGroup();
			java.util.Vector settingQueries = new java.util.Vector();
			if(_trace.isTracing(1))
				_trace.traceText("PPRSettingQueryGroup.getDefaultSettingsFromXmlAdapter");
			PPRNLSStringArrayIF adapters = getAdapterListSupportingQueries(iSession);
			if(adapters != null)
			{
				String[] widgets = null;
				PPRSettingQuery settingQ = null;
				for(int i = 0; i < adapters.getNameCount(); ++i)
				{
					widgets = getSupportedAccessQueryWidgets(iSession, adapters.getInternalName(i));
					if(widgets != null)
					{
						for(int j = 0; j < widgets.Length; j++)
						{
							if("SimpleSearch".Equals(widgets[j]) || "AdvancedSearch".Equals(widgets[j]))
							{
								settingQ = new PPRSettingQuery();
								settingQ.setTag(getQueryDefaultName(iSession, adapters.getInternalName(i), widgets[j], adapters.getNLSName(iSession, i)));
								settingQ.setAdapter(adapters.getInternalName(i));
								settingQ.setWidget(widgets[j]);
								settingQueries.addElement(settingQ);
							}
						}
					}
				}
			}
			group.setChildren(settingQueries);
			return group;
		}

		/// <java-flags 4227077 </java-flags>
		public  new object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		/// <java-flags 4227073 </java-flags>
		public override String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
