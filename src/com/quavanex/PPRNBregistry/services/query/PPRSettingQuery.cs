using System;
using System.Collections;

using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBbase.utils;
using com.quavanex.PPRNBregistry.services.persistency.query;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyxmlapp;

namespace com.quavanex.PPRNBregistry.services.query
{
	/// <summary>
	/// One saved query entry. Its kind comes from which fields are set: XMLDlg or Widget for admin
	/// entries, a persistency query for user-saved ones, a find-in UID for find-in entries.
	/// </summary>
	public class PPRSettingQuery : PPRXmlBase
	{
		public const int ADMIN_SETTING = 1;

		public const int USER_PERSIST = 2;

		public const int USER_FIND_IN = 3;

        public string _tag;

        public string _xmlDlg;

        public string _findInPortalUid;
        
		/// <summary>
		/// @java-flags 130
		/// </summary>
		[NonSerialized]
		private PPRPersistencyQuery _persistentQuery;

		/// <summary>
		/// @java-flags 130
		/// </summary>
		[NonSerialized]
		private int _queryType;

        public string _xmlNls;

        public string _adapter;

        public string _widget;

		/// <summary> Constructor for the PPRSettingQuery object
		/// 
		/// </summary>
		/// <param name="parent">
		/// </param>
		public PPRSettingQuery(ICATXml parent) : 
			base(parent)
		{
			_tag = null;
			_xmlDlg = null;
			_findInPortalUid = null;
			_persistentQuery = null;
			_queryType = ADMIN_SETTING;
			_xmlNls = null;
			_adapter = null;
			_widget = null;
		}

		/// <summary> Constructor for the PPRSettingQuery object
		/// 
		/// </summary>
		public PPRSettingQuery()
		{
			_tag = null;
			_xmlDlg = null;
			_findInPortalUid = null;
			_persistentQuery = null;
			_queryType = ADMIN_SETTING;
			_xmlNls = null;
			_adapter = null;
			_widget = null;
		}

		/// <summary>
		/// Old-format binding: entries carry XMLDlg and NLS rather than Adapter and Widget.
		/// </summary>
		public static new void contributeToOldXmlApplication(CATXmlElement element)
		{
			PPRXmlBase.contributeToXmlApplication(element);
			element.addAttribute("Tag", "_tag", true);
			element.addAttribute("XMLDlg", "_xmlDlg", false);
			element.addAttribute("NLS", "_xmlNls", false);
		}

		/// <summary>
		/// Current-format binding. Entries are identified by adapter and widget.
		/// </summary>
		public static new void contributeToXmlApplication(CATXmlElement element)
		{
			PPRXmlBase.contributeToXmlApplication(element);
			element.addAttribute("Tag", "_tag", true);
			element.addAttribute("Adapter", "_adapter", true);
			element.addAttribute("Widget", "_widget", true);
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="persistentQuery">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <java-flags 25 </java-flags>
		public static PPRSettingQuery buildPPRSettingQuery(PPRPersistencyQuery persistentQuery)
		{
			PPRSettingQuery query = new PPRSettingQuery();
			query.setTag(persistentQuery.getQueryName());
			query.setPersistentQuery(persistentQuery);
			return query;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="session">
		/// </param>
		/// <param name="portalUid">
		/// </param>
		/// <param name="queryType">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <java-flags 25 </java-flags>
		public static PPRSettingQuery buildPPRSettingQuery(CATSession session, PortalUID portalUid, int queryType)
		{
			return buildPPRSettingQuery(session, portalUid, null, queryType);
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="session">
		/// </param>
		/// <param name="portalUid">
		/// </param>
		/// <param name="queryName">
		/// </param>
		/// <param name="queryType">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <java-flags 25 </java-flags>
		public static PPRSettingQuery buildPPRSettingQuery(CATSession session, PortalUID portalUid, string queryName, int queryType)
		{
			string localQueryName = queryName;
			if (localQueryName == null)
			{
				java.util.Hashtable parameters = portalUid.extractParameters();
				if (parameters != null)
				{
                    localQueryName = (string)parameters.get("Nickname");
				}
				if (localQueryName == null)
				{
					localQueryName = portalUid.getID();
				}
			}
			PPRSettingQuery query = new PPRSettingQuery();
			String findInNickName = session.getMessageCatalog().get("PPRQueryBase", "FindInQueryName");
            if (findInNickName == null) 
            { 
                findInNickName = "Query in {0}"; 
            }
            Object[] fullParameter = new Object[]
			    {
				    localQueryName
			    };

			query.setTag(java.text.MessageFormat.format(findInNickName, fullParameter));
			query.setQueryType(queryType);
			// The UID is kept as a string. getPortalUid rebuilds a find-in UID from it.
			query.setFindInPortalUid(portalUid.ToString());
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
		public virtual int getSettingQueryType()
		{
			int qT = -1;
			// Checked in this order, so an entry with XMLDlg or Widget is admin even if other
			// fields are set. Returns -1 when none is set.
			if((_xmlDlg != null) || (_widget != null))
			{
				qT = ADMIN_SETTING;
			}
			else
				if(_persistentQuery != null)
			{
				qT = USER_PERSIST;
			}
				else
					if(_findInPortalUid != null)
			{
				qT = USER_FIND_IN;
			}
			return qT;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="portalUid">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <java-flags 25 </java-flags>
		public static int getSettingQueryTypeFromPortalUID(PortalUID portalUid)
		{
			int qT = -1;
			if(portalUid != null)
			{
				String type = portalUid.getType();
				if(type != null)
				{
					if("QUERYXMLDlg".Equals(type) || "QUERYAdmin".Equals(type))
					{
						qT = ADMIN_SETTING;
					}
					else if("QUERYPERSIST".Equals(type))
					{
						qT = USER_PERSIST;
					}
					else if("QUERYFindIn".Equals(type))
					{
						qT = USER_FIND_IN;
					}
				}
			}
			return qT;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual int getQueryType()
		{
			int qT = -1;
			// A widget takes precedence. An unrecognised widget name gives -1 even when a
			// persistency query or find-in UID is also set.
			if(_widget != null)
			{
				if("QuickSearch".Equals(_widget))
				{
					qT = 1;
				}
				else if("SimpleSearch".Equals(_widget))
				{
					qT = 6;
				}
				else if("AdvancedSearch".Equals(_widget))
				{
					qT = 2;
				}
			}
			else if(_persistentQuery != null)
			{
				qT = _persistentQuery.getQueryType();
			}
			else if(_findInPortalUid != null)
			{
				qT = _queryType;
			}
			return qT;
		}

		public virtual void setQueryType(int queryType)
		{
			_queryType = queryType;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual String getLazyQueryXmlDlg()
		{
			String lazyXmlDlg = null;
			int qT = getQueryType();
			switch(qT)
			{
				case 1:
					lazyXmlDlg = "PPRSimpleQuery";
					break;
				case 2:
					lazyXmlDlg = "PPRIntermediateQuery";
					break;
				case 4:
					lazyXmlDlg = "PPRSimpleListQuery";
					break;
				case 6:
					lazyXmlDlg = "PPRSimpleIdCardQuery";
					break;
			}
			return lazyXmlDlg;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="queryType">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <java-flags 25 </java-flags>
		public static String getWidgetForQueryType(int queryType)
		{
			String retWidget = null;
			switch(queryType)
			{
				case 1:
					retWidget = "QuickSearch";
					break;
				case 2:
					retWidget = "AdvancedSearch";
					break;
				case 4:
					retWidget = "SimpleSearch";
					break;
				// Types 4 and 6 both map to SimpleSearch. getQueryType maps SimpleSearch back to
				// 6, so type 4 comes back as 6 after a round trip.
				case 6:
					retWidget = "SimpleSearch";
					break;
			}
			return retWidget;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual string getLazyQueryResultsXmlDlg()
		{
			return "PPRQueryResults";
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual PortalUID getPortalUid()
		{
			// Precedence here is XMLDlg, persistent, find-in, widget. This differs from
			// getQueryType, which checks the widget first. Returns null if no field is set.
			PortalUID portalUid = null;
			if(_xmlDlg != null)
			{
				portalUid = PortalUID.getPortalUID("CATSetting", "PPRNavigator", getTag(), "QUERYXMLDlg");
			}
			else if(_persistentQuery != null)
			{
				portalUid = _persistentQuery.getPortalUid();
			}
			else if(_findInPortalUid != null)
			{
				portalUid = PortalUID.getPortalUID("QueryAdapter", "FindIn", _findInPortalUid, "QUERYFindIn");
				portalUid.addParameter("Nickname", _tag);
				portalUid.addParameter("QueryType", "" + _queryType);
			}
			else if(_widget != null)
			{
				// Encodes the admin entry as "<type>#<adapter>". For example, widget
				// AdvancedSearch with adapter "A" gives "2#A". getSettingQuery parses it back.
				String portalCn = getQueryType() + "#" + _adapter;
				portalUid = PortalUID.getPortalUID("CATSetting", "PPRNavigator", portalCn, "QUERYAdmin");
				portalUid.addParameter("Nickname", _tag);
			}
			return portalUid;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual string getFindInPortalUid()
		{
			return _findInPortalUid;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="portalUid">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <exception cref="CATPPRAccessError">
		/// </exception>
		/// <java-throws> 
		/// <name>com.quavanex.PPRNBbase.exception.CATPPRAccessError</name>
		/// </java-throws>
		/// <java-flags 25 </java-flags>
		public static PPRSettingQuery getSettingQuery(PortalUID portalUid)
		{
			return getSettingQuery(CATSession.getCurrentSession(), portalUid);
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="session">
		/// </param>
		/// <param name="portalUid">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <exception cref="CATPPRAccessError">
		/// </exception>
		/// <java-throws> 
		/// <name>com.quavanex.PPRNBbase.exception.CATPPRAccessError</name>
		/// </java-throws>
		/// <java-flags 25 </java-flags>
		public static PPRSettingQuery getSettingQuery(CATSession session, PortalUID portalUid)
		{
			PPRSettingQuery query = null;
			String settingQueryType = portalUid.getType();
			if("QUERYXMLDlg".Equals(settingQueryType))
			{
				PPRSettingQueryGroup queryGroup = PPRSettingQueryGroup.loadQueryGroup(session, PPRSettingQueryGroup.OLD_SETTING_NAME);
				if(queryGroup != null)
				{
					query = queryGroup.getSettingQuery(portalUid);
				}
			}
			else if("QUERYAdmin".Equals(settingQueryType))
			{
				String adapterWidget = portalUid.getID();
				// Splits at the first '#', so the adapter part may itself contain '#'. For
				// example, "2#A#B" gives type 2 and adapter "A#B". A non-numeric prefix makes
				// int.Parse throw.
				int splitIndex = adapterWidget.IndexOf('#');
				if(splitIndex != -1)
				{
                    int queryType = int.Parse(adapterWidget.Substring(0, splitIndex));
					string adapter = adapterWidget.Substring(splitIndex + 1);
					java.util.Hashtable parameters = portalUid.extractParameters();
                    // The adapter is the tag only when the UID has no parameters. If parameters
                    // exist without a Nickname, the tag is null.
                    string tag = (parameters != null) ? ((string)parameters.get("Nickname")) : adapter;
					query = new PPRSettingQuery();
					query.setTag(tag);
					query.setAdapter(adapter);
					query.setWidget(getWidgetForQueryType(queryType));
				}
			}
			else if("QUERYPERSIST".Equals(settingQueryType))
			{
				PPRPersistencyQuery persistentQuery = getPersistencyQueryManager(session).getPersistencyQuery(session, portalUid.getID());
				if(persistentQuery != null)
				{
					query = buildPPRSettingQuery(persistentQuery);
				}
			}
			else if("QUERYFindIn".Equals(settingQueryType))
			{
				String findInPortalUid = portalUid.getID();
				PortalUID findInUid = PortalUIDServices.convertToUID(findInPortalUid);
				java.util.Hashtable parameters = portalUid.extractParameters();
				String nickname = null;
				// Defaults to type 1 when the UID has no QueryType parameter.
				int queryType = 1;
				if(parameters != null)
				{
                    nickname = (string)parameters.get("Nickname");
                    String queryTypeString = (string)parameters.get("QueryType");
					if(queryTypeString != null)
					{
						queryType = System.Int32.Parse(queryTypeString);
					}
				}
				query = buildPPRSettingQuery(session, findInUid, nickname, queryType);
				// The stored Nickname is already the formatted tag, because getPortalUid writes
				// _tag. Reusing it stops the pattern being applied twice, as in "Query in Query in
				// Parts".
				if(nickname != null)
				{
					query.setTag(nickname);
				}
			}
			else
			{
				System.Console.Error.WriteLine("PPRSettingQuery.getSettingQuery Unknown settingQueryType :" + settingQueryType);
			}
			return query;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual string getTag()
		{
			return _tag;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual string getXmlDlg()
		{
			return _xmlDlg;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual string getWidget()
		{
			return _widget;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual string getAdapter()
		{
			return _adapter;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="portalUid">
		/// </param>
		public virtual void setFindInPortalUid(string portalUid)
		{
			_findInPortalUid = portalUid;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="tag">
		/// </param>
		public virtual void setTag(string tag)
		{
			_tag = tag;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="xmlDlg">
		/// </param>
		public virtual void setXmlDlg(string xmlDlg)
		{
			_xmlDlg = xmlDlg;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="widget">
		/// </param>
		public virtual void setWidget(string widget)
		{
			_widget = widget;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="adapter">
		/// </param>
		public virtual void setAdapter(string adapter)
		{
			_adapter = adapter;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <returns> return description
		/// </returns>
		public virtual PPRPersistencyQuery getPersistentQuery()
		{
			return _persistentQuery;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="persistentQuery">
		/// </param>
		public virtual void setPersistentQuery(PPRPersistencyQuery persistentQuery)
		{
			_persistentQuery = persistentQuery;
		}

		/// <summary> Description of the Method.
		/// 
		/// </summary>
		/// <param name="session">
		/// </param>
		/// <returns> return description
		/// </returns>
		/// <java-flags 25 </java-flags>
		public static PPRPersistencyQueryManager getPersistencyQueryManager(CATSession session)
		{
			// Returns null when no CATPPRPersistencyQuery server is registered. Callers that
			// dereference the result need one.
			PPRPersistencyQueryManager queryManager = null;
			PPRPersistencyQueryServer server = (PPRPersistencyQueryServer) CATServerManager.getServer(session.getEnv(), "CATPPRPersistencyQuery");
			if(server != null)
			{
				queryManager = server.getPersistencyQueryManager();
			}
			return queryManager;
		}

		/// <java-flags 4227077 </java-flags>
		public  new object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		/// <java-flags 4227073 </java-flags>
		public override String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
