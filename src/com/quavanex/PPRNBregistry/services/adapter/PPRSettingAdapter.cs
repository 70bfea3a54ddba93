using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyxmlapp;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.server;
namespace com.quavanex.PPRNBregistry.services.adapter
{

	/// <summary>
	/// Adapter setting handler
	/// </summary>
	public class PPRSettingAdapter
	{
		/// <summary>
		/// Holds the adapter ID given to loadSettingAdapter. saveSettingAdapter uses it as the key,
		/// so a save writes to the same entry that the load read from.
		/// </summary>
		private System.String _name;
		private CATXMLNode _adapterNode;
		private const System.String COMPONENT_NAME = "PPRNBRegistry";
		private const System.String SETTING_REPO_NAME = "PPRNavigator";

		/// <summary>
		/// Constructor
		/// </summary>
		private PPRSettingAdapter(System.String name, CATXMLNode node)
		{
			// The static loaders are the only callers. They always pass a node tagged
			// SettingsValues, either parsed or defaulted, and never pass null.
			_name = name;
			_adapterNode = node;
		}

		/// <summary>
		/// Load a adapter settings for a client
		/// </summary>
		/// <param name="adapterID">the id of the adapter to load</param>
		/// <returns>the adapter setting</returns>
		/// <exception cref="CATPPRAccessError">in an error occurs</exception>
		/// <js_throws>
		/// 		com.quavanex.PPRNBbase.exception.CATPPRAccessError
		/// </js_throws>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public static PPRSettingAdapter loadSettingAdapter(System.String adapterID)
		{
			return loadSettingAdapter(CATSession.getCurrentSession(), adapterID);
		}

		/// <summary>
		/// Load a adapter settings for a client
		/// </summary>
		/// <param name="adapterID">the id of the adapter to load</param>
		/// <param name="settings">reference to Settings</param>
		/// <returns>the adapter setting</returns>
		/// <exception cref="CATPPRAccessError">in an error occurs</exception>
		/// <js_throws>
		/// 		com.quavanex.PPRNBbase.exception.CATPPRAccessError
		/// </js_throws>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public static PPRSettingAdapter loadSettingAdapter(System.String adapterID, CATSetting settings)
		{
			return loadSettingAdapter(CATSession.getCurrentSession(), adapterID, settings);
		}

		/// <summary>
		/// Load a adapter settings for a client on the client
		/// </summary>
		/// <param name="session">user session</param>
		/// <param name="adapterID">the id of the adapter to load</param>
		/// <returns>the adapter setting</returns>
		/// <exception cref="CATPPRAccessError">in an error occurs</exception>
		/// <js_throws>
		/// 		com.quavanex.PPRNBbase.exception.CATPPRAccessError
		/// </js_throws>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public static PPRSettingAdapter loadSettingAdapter(CATSession session, System.String adapterID)
		{
			// The flag passed as isClient is always true here, so this overload and the save
			// overload work on the same kind of CATSetting.
			bool isClient = true;

			CATSetting settings = new CATSetting(session.getEnv(), isClient);

			return loadSettingAdapter(session, adapterID, settings);
		}

		/// <summary>
		/// Load a adapter settings for a client on the client
		/// </summary>
		/// <param name="session">user session</param>
		/// <param name="adapterID">the id of the adapter to load</param>
		/// <param name="settings">reference to Settings</param>
		/// <returns>the adapter setting</returns>
		/// <exception cref="CATPPRAccessError">in an error occurs</exception>
		/// <js_throws>
		/// 		com.quavanex.PPRNBbase.exception.CATPPRAccessError
		/// </js_throws>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public static PPRSettingAdapter loadSettingAdapter(CATSession session, System.String adapterID, CATSetting settings)
		{
			// Stored settings are tried first. Only the overload taking iDefault can skip them.
			return loadSettingAdapter(session, adapterID, settings, false);
		}

		/// <summary>
		/// Load a adapter settings
		/// </summary>
		/// <param name="session">user session</param>
		/// <param name="adapterID">the type of adapter to load</param>
		/// <param name="settings">reference to Settings</param>
		/// <param name="iDefault">to get the default configuration, no settings in a settings file</param>
		/// <returns>the adapter setting</returns>
		/// <exception cref="CATPPRAccessError">in an error occurs</exception>
		/// <js_throws>
		/// 		com.quavanex.PPRNBbase.exception.CATPPRAccessError
		/// </js_throws>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public static PPRSettingAdapter loadSettingAdapter(CATSession session, System.String adapterID, CATSetting settings, bool iDefault)
		{
			PPRSettingAdapter result = null;
			CATXMLNode settingNode = null;

			try
			{
				// When iDefault is true, settingNode stays null and the server layout (or an empty
				// node) is used without reading the repository.
				if (!iDefault)
				{
					// A null result means nothing is stored under this adapter ID. The default
					// layout is then used below.
					sbyte[] settingBytes = settings.getXML(SETTING_REPO_NAME, adapterID, null);
					if (settingBytes != null)
					{
						java.io.ByteArrayInputStream inputStream = new java.io.ByteArrayInputStream(settingBytes);
						// Decodes as UTF-8, matching the encoding and declaration written by
						// saveSettingAdapter.
						java.io.Reader reader = new java.io.InputStreamReader(inputStream, "UTF8");

						settingNode = CATXMLNode.createNode(reader);
					}
				}

				// A stored document whose root is not SettingsValues is dropped for the default.
				// Every instance therefore has a SettingsValues root, which findParam and the
				// counters rely on.
				if (settingNode == null || !settingNode.tagIs("SettingsValues"))
				{
					settingNode = getDefaultSettingAdapter(session, adapterID);
				}

				result = new PPRSettingAdapter(adapterID, settingNode);
			}
			catch (System.Exception e)
			{
				java.lang.Throwable exceptions;
				CATPPRAccessError sessionException;

				// Any failure is rethrown as CATPPRAccessError "load_adapter_setting_error" with
				// the adapter ID as parameter 1. This covers decoding, parsing and the server
				// lookup.
				exceptions = ThrowableWrapper.wrapThrowable(e);
				sessionException = new CATPPRAccessError(exceptions, COMPONENT_NAME, "load_adapter_setting_error");
				sessionException.setParameter(1, adapterID);

				throw sessionException;
			}

			return result;
		}

		/// <summary>
		/// Save the adapter settings
		/// </summary>
		/// <param name="session">reference to the session</param>
		/// <exception cref="CATPPRAccessError">in an error occurs</exception>
		/// <js_throws>
		/// 		com.quavanex.PPRNBbase.exception.CATPPRAccessError
		/// </js_throws>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public virtual void saveSettingAdapter(CATSession session)
		{
			// This overload always writes the repository to file, because doSave is true.
			bool isClient = true;

			CATSetting settings = new CATSetting(session.getEnv(), isClient);

			saveSettingAdapter(session, settings, true);
		}

		/// <summary>
		/// Save the adapter settings
		/// </summary>
		/// <param name="session">reference to the session</param>
		/// <param name="settings">reference to Settings</param>
		/// <param name="doSave">internal flag to know if we must save the setting on file</param>
		/// <exception cref="CATPPRAccessError">in an error occurs</exception>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public virtual void saveSettingAdapter(CATSession session, CATSetting settings, bool doSave)
		{
			java.io.ByteArrayOutputStream outputStream = new java.io.ByteArrayOutputStream();
			java.io.Writer writer = new java.io.OutputStreamWriter(outputStream, "UTF8");

			sbyte[] adapterBytes = null;

			try
			{
				// The bytes are the XML declaration, then the node with no indent, then CRLF.
				// loadSettingAdapter must be able to parse exactly this layout.
				writer.write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
				_adapterNode.streamNode(writer, "");
				writer.write("\r\n");
				// Flush and close push buffered characters through the UTF-8 encoder. toByteArray
				// has to come after them or the tail of the document is missing.
				writer.flush();
				writer.close();
				outputStream.close();

				adapterBytes = outputStream.toByteArray();
			}
			catch (java.io.IOException exc)
			{
				//no need to pursue
			}

			int _saveflag = 0;

			try
			{
				// Stored under getName(), the key loadSettingAdapter reads with adapterID. With
				// doSave false the change stays in the CATSetting object until its repository is
				// saved.
				settings.setXML(SETTING_REPO_NAME, getName(), adapterBytes, _saveflag);
				if (doSave)
					settings.saveRepo(SETTING_REPO_NAME);
			}
			catch (System.Exception e)
			{
				java.lang.Throwable exceptions;
				CATPPRAccessError sessionException;

				exceptions = ThrowableWrapper.wrapThrowable(e);
				sessionException = new CATPPRAccessError(exceptions, COMPONENT_NAME, "save_adapter_setting_error");
				// The adapter name is parameter 1 of the "save_adapter_setting_error" message.
				sessionException.setParameter(1, getName());

				throw sessionException;
			}
		}

		/// <summary>
		/// Accessing the server extension
		/// </summary>
		/// <param name="iSession">Session ref.</param>
		/// <returns>Server ref.</returns>
		[JavaFlags(26)]
		private static CATPPRNavServer getPPRNavServer(CATSession iSession)
		{
			// A null session gives a null server, and getDefaultSettingAdapter then falls back to
			// an empty node.
			CATPPRNavServer aNavServer = iSession != null ? (CATPPRNavServer)CATServerManager.getServer(iSession.getEnv(), "CATPPRNavigator") : null;
			return aNavServer;
		}

		/// <summary>
		/// Get the default parameters setting for the given Productive Part Registry name
		/// </summary>
		/// <param name="iSession">session reference</param>
		/// <param name="iAdapterID">adapter ID</param>
		/// <returns>Default setting (CATXMLNode) for the setting adapter</returns>
		private static CATXMLNode getDefaultSettingAdapter(CATSession iSession, System.String iAdapterID)
		{
			CATXMLNode aNode = null;

			CATPPRNavServer aCATPPRNavServer = getPPRNavServer(iSession);
			if (aCATPPRNavServer != null && iAdapterID != null)
			{
				// The server layout is retagged SettingsValues so it passes the same root check as
				// a stored document.
				aNode = aCATPPRNavServer.getSettingsLayout(iSession, iAdapterID);
				if (aNode != null)
					aNode.setTag("SettingsValues");
			}

			// Never returns null. With no server, no ID or no layout, the result is an empty
			// SettingsValues node.
			if (aNode == null)
				aNode = createEmptySetting();

			return aNode;
		}

		/// <summary>
		/// Create an node with empty values
		/// </summary>
		/// <returns>an empty node</returns>
		private static CATXMLNode createEmptySetting()
		{
			return new CATXMLNode("SettingsValues");
		}

		/// <summary>
		/// Find the XML parameter node searched
		/// </summary>
		/// <param name="paramName">the parameter node searched</param>
		/// <returns>the node or null</returns>
		private CATXMLNode findParam(System.String paramName)
		{
			// Searches direct Setting children and the Setting children of a SettingsGroup one
			// level down; deeper nesting is not searched. Children are visited in document order
			// and the first match wins, so a duplicate name after it is never found.
			if (_adapterNode == null || paramName == null)
				return null;

			CATXMLNode setting;

			java.util.Enumeration children = _adapterNode.getChildren();

			while (children.hasMoreElements())
			{
				setting = (CATXMLNode)children.nextElement();

				if (StringImpl.equals("Setting", setting.getTag()) && StringImpl.equals(paramName, setting.getAttributeValue("name")))
					return setting;

				//Parse the SettingsGroup
				if (StringImpl.equals("SettingsGroup", setting.getTag()))
				{
					java.util.Enumeration SubChildren = setting.getChildren();
					while (SubChildren.hasMoreElements())
					{
						CATXMLNode SubSetting = (CATXMLNode)SubChildren.nextElement();
						if (StringImpl.equals("Setting", SubSetting.getTag()) && StringImpl.equals(paramName, SubSetting.getAttributeValue("name")))
						{
							return SubSetting;
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Retrieve the name of the adapter associated with this setting adapter
		/// </summary>
		/// <returns>name of the adapter</returns>
		public virtual System.String getName()
		{
			return _name;
		}

		/// <summary>
		/// Retrieve the XML node to manage Productive Part Registry's parameters settings
		/// </summary>
		/// <returns>XML setting node of the Productive Part Registry</returns>
		public virtual CATXMLNode getSettingsLayout()
		{
			return _adapterNode;
		}

		/// <summary>
		/// Set the value of the given parameter setting
		/// </summary>
		/// <param name="attributeName">the parameter to set</param>
		/// <param name="value">value to associate with the parameter</param>
		public virtual void setValue(System.String attributeName, System.String value)
		{
			// An existing parameter is updated where it is, even inside a SettingsGroup.
			CATXMLNode parameter = findParam(attributeName);

			if (parameter != null)
			{
				parameter.setAttr("value", value);
				return;
			}

			// An unknown parameter is appended at the top level, never inside a group, and is
			// marked hidden.
			CATXMLNode param = new CATXMLNode("Setting");
			param.setAttr("name", attributeName);
			param.setAttr("value", value);
			param.setAttr("visibility", "hidden");

			_adapterNode.addChild(param);
		}

		/// <summary>
		/// Retrieve the value parameter setting searched
		/// </summary>
		/// <param name="attributeName">parameter searched</param>
		/// <returns>the value or the default value of the parameter</returns>
		public virtual System.String getValue(System.String attributeName)
		{
			// Returns the value attribute, falling back to default. It returns null when the
			// parameter is missing or has neither attribute.
			System.String value = null;
			CATXMLNode parameter = findParam(attributeName);
			if (parameter != null)
			{
				value = parameter.getAttributeValue("value");
				if (value == null)
					value = parameter.getAttributeValue("default");
			}
			return value;
		}

		/// <summary>
		/// Retrieve the default value parameter setting searched
		/// </summary>
		/// <param name="attributeName">parameter searched</param>
		/// <returns>the default value of the parameter</returns>
		public virtual System.String getDefaultValue(System.String attributeName)
		{
			System.String value = null;
			CATXMLNode parameter = findParam(attributeName);
			if (parameter != null)
				value = parameter.getAttributeValue("default");

			return value;
		}

		/// <summary>
		/// Get the parameters with a constant encoding
		/// Use of the method getParameterValue
		/// </summary>
		/// <returns>the encoded parameters</returns>
		/// <summary>
		/// use of getValue method
		/// </summary>
		[System.Obsolete]
		public virtual System.String getParameters()
		{
			// The whole "Parameters" setting comes back as one string. It is not split.
			return getValue("Parameters");
		}

		/// <summary>
		/// Retrieve the value of a Productive Part Registry parameter
		/// </summary>
		/// <param name="parameterName">the parameter name to retrieve</param>
		/// <returns>value of the asked Productive Part Registry's parameter (null if not exists)</returns>
		public virtual System.String getParameterValue(System.String parameterName)
		{
			return getValue(parameterName);
		}

		/// <summary>
		/// Return the number of parameters found in this setting
		/// </summary>
		/// <returns>the parameter number</returns>
		/// <summary>
		/// isn't used since 3DEXP.1.6 due to the new settings format
		/// </summary>
		[System.Obsolete]
		public virtual int getParameterCount()
		{
			// Counts Setting nodes at the top level and one SettingsGroup level down. OS, Port,
			// Server, WebService and InitStep are excluded. Example: OS, A and a group holding B
			// and Port give 2.
			java.util.Enumeration children = _adapterNode.getChildren();
			System.String attributeName;
			int count = 0;

			while (children.hasMoreElements())
			{
				CATXMLNode setting = (CATXMLNode)children.nextElement();
				attributeName = setting.getAttributeValue("name");

				// This filter must match getParameterNameList so that the count equals the array
				// length.
				if ((StringImpl.equals("Setting", setting.getTag()) && !StringImpl.equals("OS", attributeName) && !StringImpl.equals("Port", attributeName) && !StringImpl.equals("Server", attributeName) && !StringImpl.equals("WebService", attributeName) && !StringImpl.equals("InitStep", attributeName)) == true)
					count++;
				else if (StringImpl.equals("SettingsGroup", setting.getTag()))
				{
					java.util.Enumeration SubChildren = setting.getChildren();
					while (SubChildren.hasMoreElements())
					{
						CATXMLNode SubSetting = (CATXMLNode)SubChildren.nextElement();
						attributeName = SubSetting.getAttributeValue("name");
						if ((StringImpl.equals("Setting", SubSetting.getTag()) && !StringImpl.equals("OS", attributeName) && !StringImpl.equals("Port", attributeName) && !StringImpl.equals("Server", attributeName) && !StringImpl.equals("WebService", attributeName) && !StringImpl.equals("InitStep", attributeName)) == true)
							count++;
					}
				}
			}

			return count;
		}

		/// <summary>
		/// Retrieve the string table containing the parameters name
		/// </summary>
		/// <returns>the string table</returns>
		/// <summary>
		/// isn't used since 3DEXP.1.6 due to the new settings format
		/// </summary>
		[System.Obsolete]
		public virtual System.String[] getParameterNameList()
		{
			java.util.Enumeration children = _adapterNode.getChildren();
			System.String attributeName;

			java.util.Vector parameters = new java.util.Vector();

			while (children.hasMoreElements())
			{
				CATXMLNode setting = (CATXMLNode)children.nextElement();
				attributeName = setting.getAttributeValue("name");

				// Same filter as getParameterCount. Names are added in document order, group
				// members where the group appears.
				if ((StringImpl.equals("Setting", setting.getTag()) && !StringImpl.equals("OS", attributeName) && !StringImpl.equals("Port", attributeName) && !StringImpl.equals("Server", attributeName) && !StringImpl.equals("WebService", attributeName) && !StringImpl.equals("InitStep", attributeName)) == true)
				{
					parameters.addElement(attributeName);
				}
				else if (StringImpl.equals("SettingsGroup", setting.getTag()))
				{
					java.util.Enumeration SubChildren = setting.getChildren();
					while (SubChildren.hasMoreElements())
					{
						CATXMLNode SubSetting = (CATXMLNode)SubChildren.nextElement();
						attributeName = SubSetting.getAttributeValue("name");
						if ((StringImpl.equals("Setting", SubSetting.getTag()) && !StringImpl.equals("OS", attributeName) && !StringImpl.equals("Port", attributeName) && !StringImpl.equals("Server", attributeName) && !StringImpl.equals("WebService", attributeName) && !StringImpl.equals("InitStep", attributeName)) == true)
						{
							parameters.addElement(attributeName);
						}
					}
				}
			}

			int count = parameters.size();
			System.String[] strings = new System.String[count];
			parameters.copyInto(strings);

			return strings;
		}

		/// <summary>
		/// Get the OS associated with this adapter
		/// </summary>
		/// <returns>the adapter OS</returns>
		public virtual System.String getOS()
		{
			return getValue("OS");
		}

		/// <summary>
		/// Get the value of the port used to run the webservice
		/// </summary>
		/// <returns>port</returns>
		public virtual System.String getPort()
		{
			return getValue("Port");
		}

		/// <summary>
		/// Get the server used to run the webservice
		/// </summary>
		/// <returns>server</returns>
		public virtual System.String getServer()
		{
			return getValue("Server");
		}

		/// <summary>
		/// Encodes setting parameter like a Hashtable value
		/// Encoding Example : "Key1=value1;...;token1=value1 of parameter1"
		/// If there is already parameter in this object, they are overriden
		/// by the new one, creating its inexistence
		/// </summary>
		/// <param name="parameters">parameters to use in encoded form</param>
		/// <summary>
		/// use of setValue method
		/// </summary>
		[System.Obsolete]
		public virtual void setParameters(System.String parameters)
		{
			// Each decoded entry goes through setValue: known parameters are overwritten and
			// unknown ones are appended as hidden. A null result changes nothing.
			java.util.Hashtable moreParams = com.quavanex.PPRNBbase.utils.ParametersServices.extractParameters(parameters);
			if (moreParams != null)
			{
				java.util.Enumeration keys = moreParams.keys();

				while (keys.hasMoreElements())
				{
					System.String key = (System.String)keys.nextElement();
					// A java.util.Hashtable never holds null values, so ToString is always called
					// on an object.
					setValue(key, (moreParams.get(key)).ToString());
				}
			}
		}

		/// <summary>
		/// Set the OS value of the adapter
		/// </summary>
		/// <param name="os">OS value to set</param>
		public virtual void setOS(System.String os)
		{
			setValue("OS", os);
		}

		/// <summary>
		/// Set the value of the port used to run the webservice
		/// </summary>
		/// <param name="port">port</param>
		public virtual void setPort(System.String port)
		{
			setValue("Port", port);
		}

		/// <summary>
		/// Set the server used to run the webservice
		/// </summary>
		/// <param name="server">server</param>
		public virtual void setServer(System.String server)
		{
			setValue("Server", server);
		}

		/// <summary>
		/// Dump the adapter settings
		/// </summary>
		/// <param name="separator">the separator to use</param>
		/// <returns>parameter setting</returns>
		public virtual System.String dumpSettings(System.String separator)
		{
			// Each named Setting gives "[name]=[value=[v],default=[d]]" followed by the separator.
			// Missing attributes and a null separator print as "null". Example: Port with value
			// 80, no default and separator ";" gives "[Port]=[value=[80],default=[null]];".
			// Unnamed settings are skipped, and a null node gives "".
			System.Text.StringBuilder res = new System.Text.StringBuilder();
			if (_adapterNode != null)
			{
				java.util.Enumeration children = _adapterNode.getChildren();
				while (children.hasMoreElements())
				{
					CATXMLNode setting = (CATXMLNode)children.nextElement();
					System.String attributeName = setting.getAttributeValue("name");
					if (StringImpl.equals("Setting", setting.getTag()) && attributeName != null)
						res.Append("[" + attributeName + "]=[value=[" + (setting.getAttributeValue("value") ?? "null") + "],default=[" + (setting.getAttributeValue("default") ?? "null") + "]]" + (separator ?? "null") + ""); //$NON-NLS-1$ //$NON-NLS-2$ //$NON-NLS-3$ //$NON-NLS-4$
					else if (StringImpl.equals("SettingsGroup", setting.getTag())) //$NON-NLS-1$
					{
						java.util.Enumeration SubChildren = setting.getChildren();
						while (SubChildren.hasMoreElements())
						{
							CATXMLNode SubSetting = (CATXMLNode)SubChildren.nextElement();
							attributeName = SubSetting.getAttributeValue("name");
							if (StringImpl.equals("Setting", SubSetting.getTag()) && attributeName != null)
								res.Append("[" + attributeName + "]=[value=[" + (SubSetting.getAttributeValue("value") ?? "null") + "],default=[" + (SubSetting.getAttributeValue("default") ?? "null") + "]]" + (separator ?? "null") + ""); //$NON-NLS-1$ //$NON-NLS-2$ //$NON-NLS-3$ //$NON-NLS-4$
						}
					}
				}
			}
			return res.ToString();
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
