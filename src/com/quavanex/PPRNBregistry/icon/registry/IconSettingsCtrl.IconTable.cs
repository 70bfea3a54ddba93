namespace com.quavanex.PPRNBregistry.icon.registry
{
	using com.quavanex.PPRNBregistry.icon.registry.model;
	using com.quavanex.catjdialog;
	using com.quavanex.catjsystem;
	using java.util;

	public partial class IconSettingsCtrl
	{
		public const string SETTING_REPO_NAME = "PPRNavigator";

		/// Loads the type-to-icon table of the setting and shows it in the table.
		public virtual void onInit(CATDialog iSource, CATNotification iNotification, object iData)
		{
			// Each load starts from empty maps. _types keeps the order in which types are first
			// seen.
			_type2icon = new Hashtable();
			_types = new Vector();
			sbyte[] xml = new CATSetting(getSession().getEnv(), false).getXML(SETTING_REPO_NAME, getSettingsName(), null);
			if(xml != null)
			{
				CATXMLNode root = CATXMLNode.createNode(new java.io.StringReader(com.ms.vjsharp.lang.StringImpl.createString(xml)));
				Enumeration icons = root.getChildren();
				while(icons.hasMoreElements())
				{
					CATXMLNode icon = (CATXMLNode)icons.nextElement();
					string type = icon.getAttributeValue("types");
					// Only the first Icon element for a type counts; later duplicates are skipped.
					if(icon.tagIs("Icon") && type != null && !_types.contains(type))
					{
						_types.addElement(type);
						// A missing name attribute is stored as "".
						_type2icon.put(type, icon.getAttr("name", ""));
					}
				}
			}
			if(_trace.isTracing(1))
				_trace.traceText("IconSettingsCtrl.onInit types=" + _types.size());
			_model = new IconsSettingsModel(settings, _type2icon, _types, getSettingsName());
			settings.setModel(_model);
		} //onInit

		/// Writes the table back to the setting; the icons table is reloaded after the submit.
		public virtual void saveDatas(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			CATSetting setting = new CATSetting(getSession().getEnv(), false);
			setting.setXML(SETTING_REPO_NAME, getSettingsName(), com.ms.vjsharp.lang.StringImpl.getBytes(_model.getXMLDatas().ToString()), 0);
			setting.saveRepo(SETTING_REPO_NAME);
			// Unregistering before registering keeps a single after-submit callback, however many
			// saves happen before the submit. onAfterSubmit unregisters it again.
			_option.unRegisterToAfterSubmit("IconsSetting",this,"onAfterSubmit",null);
			_option.registerToAfterSubmit("IconsSetting",this,"onAfterSubmit",null);
		} //saveDatas

		/// Back to the default icons: the table is emptied and saved.
		public virtual void onDefault(CATDialog iDialog, CATNotification iNotification, object iData)
		{
			// The selection and the pending edit are cleared too, so onUpdate has no row to target
			// afterwards.
			_model.setDatas(new Hashtable(), new Vector());
			settings.setSelectedKeys(null);
			_currentModify = null;
			saveDatas(iDialog, iNotification, iData);
		} //onDefault
	}
}
