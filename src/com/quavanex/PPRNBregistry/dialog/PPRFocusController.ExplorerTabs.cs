/*
 * Reads an XML setting from the PPRNavigator repository at _settingsPath and adds one
 * CATUserDialog to mainTabPage for each Tab child, using its name and view attributes.
 */
namespace com.quavanex.PPRNBregistry.dialog
{
	using com.quavanex.catjdialog;
	using com.quavanex.catjsystem;

	public partial class PPRFocusController
	{
		public const string SETTING_REPO_NAME = "PPRNavigator";

		/**
		 * Builds the explorer tabs listed in the setting the settings path names:
		 * <ExplorerTabs><Tab name="tab name" view="dialog view"/>...</ExplorerTabs>
		 */
		private void buildExplorerTabs(CATSession session)
		{
			if(_settingsPath == null) return;
			sbyte[] tabs = new CATSetting(session.getEnv(), false).getXML(SETTING_REPO_NAME, _settingsPath, null);
			// No settings path or no stored setting leaves the tab page unchanged.
			if(tabs == null) return;
			CATXMLNode root = CATXMLNode.createNode(new java.io.StringReader(com.ms.vjsharp.lang.StringImpl.createString(tabs)));
			java.util.Enumeration children = root.getChildren();
			while (children.hasMoreElements())
			{
				CATXMLNode tab = (CATXMLNode)children.nextElement();
				_trace.traceText("PPRFocusController buildExplorerTabs tab=" + tab.getAttributeValue("name"));
				// Children with other tags are traced and then skipped.
				if (tab.tagIs("Tab"))
					new CATUserDialog(mainTabPage, tab.getAttributeValue("name"), tab.getAttributeValue("view"));
			}
		}//buildExplorerTabs
	}
}
