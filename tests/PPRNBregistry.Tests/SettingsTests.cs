/*
 * Tests the settings-backed parts of the registry, each on a new Platform. Covered are adapter
 * settings merged from the declared layout and the saved values, the group of available adapters,
 * tree roots per tree, date and number format preferences with their catalog texts, and the icon
 * settings dialog with its toolbar. Save writes raw XML or text straight into a settings
 * repository so the tests can plant values or broken content. Loads through a new CATSession show
 * what was really persisted.
 */
using System.Linq;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.PPRNBbase.icon;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.admin;
using com.quavanex.PPRNBregistry.icon.registry;
using com.quavanex.PPRNBregistry.icon.registry.toolbar;
using com.quavanex.PPRNBregistry.services.adapter;
using com.quavanex.PPRNBregistry.services.tree;
using Xunit;
using static com.ms.vjsharp.lang.StringImpl;

namespace PPRNBregistry.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// Server has only a default, while User sits inside the Login group with both a value and
		/// a default, so value and default can be told apart.
		/// </summary>
		internal const string PDM_SETTINGS = "<Settings><Setting name=\"Server\" default=\"pdm.local\"/>"
			+ "<SettingsGroup name=\"Login\"><Setting name=\"User\" value=\"guest\" default=\"anonymous\"/></SettingsGroup></Settings>";

		internal static void Save(CATEnvironment env, string repo, string name, string value)
		{
			CATSetting setting = new CATSetting(env, false);
			// The text is stored as bytes from getBytes and the repository is saved at once, so a
			// later load through a new session reads it.
			setting.setXML(repo, name, getBytes(value), 0);
			setting.saveRepo(repo);
		}

		[Fact]
		public void AdapterSettingsComeFromTheLayoutAndLoadBackSaved()
		{
			using Platform p = new Platform().Adapter("PDM", null, PDM_SETTINGS);
			PPRSettingAdapter settings = PPRSettingAdapter.loadSettingAdapter(p.Session, "PDM");
			// The merged layout is tagged SettingsValues. User's value and default come back
			// separately, and Port, which is not declared, is null.
			Assert.Equal(("SettingsValues", "pdm.local", "guest", "anonymous", null),
				(settings.getSettingsLayout().getTag(), settings.getServer(), settings.getValue("User"), settings.getDefaultValue("User"), settings.getPort()));
			settings.setPort("8080");
			settings.setValue("User", "bob");
			settings.saveSettingAdapter(p.Session);

			// A new session for alice reads the saved values back, while Server still comes from
			// the layout default.
			PPRSettingAdapter loaded = PPRSettingAdapter.loadSettingAdapter(new CATSession(p.Env, "alice"), "PDM");
			Assert.Equal(("8080", "bob", "pdm.local"), (loaded.getPort(), loaded.getValue("User"), loaded.getServer()));
			// The dump shows each setting as [name]=[value=[...],default=[...]], with "null" for a
			// missing default.
			Assert.Contains("[Port]=[value=[8080],default=[null]]", loaded.dumpSettings(";"));
			// Port was set although the layout doesn't declare it, so it is added to the layout
			// with visibility "hidden".
			CATXMLNode port = WidgetTests.List(loaded.getSettingsLayout().getChildren()).Cast<CATXMLNode>().Single(n => n.getAttributeValue("name") == "Port");
			Assert.Equal("hidden", port.getAttributeValue("visibility"));
		}

		[Fact]
		public void AdapterWithoutLayoutHasEmptySettings_UnreadableSettingsRaise()
		{
			using Platform p = new Platform();
			// An adapter with no declaration still loads, with an empty layout and null values.
			PPRSettingAdapter none = PPRSettingAdapter.loadSettingAdapter(p.Session, "Nobody");
			Assert.Equal((0, (string)null), (none.getSettingsLayout().countChildren(), none.getValue("Server")));

			// Saved XML cut off mid-element makes loading raise with a message naming the adapter.
			Save(p.Env, "PPRNavigator", "Broken", "<SettingsValues><Setting");
			CATPPRAccessError error = Assert.Throws<CATPPRAccessError>(() => PPRSettingAdapter.loadSettingAdapter(new CATSession(p.Env, "alice"), "Broken"));
			Assert.Equal("The settings of adapter Broken can't be read.", error.getMessage());
		}

		[Fact]
		public void AdapterGroupKeepsTheAvailableAdapters()
		{
			using Platform p = new Platform();
			PPRSettingAdapterGroup group = PPRSettingAdapterGroup.loadAdapterGroup(new CATSetting(p.Env, true));
			Assert.Empty(group.getAdapterList());
			group.setAdapterStatus("PDM", true);
			group.setAdapterStatus("Files", true);
			// Adding PDM a second time keeps a single entry, the empty name is ignored, and
			// switching Files off removes it, so only PDM is saved.
			group.setAdapterStatus("PDM", true);
			group.setAdapterStatus("", true);
			group.setAdapterStatus("Files", false);
			group.saveAdapterGroup(new CATSetting(p.Env, true), true);

			PPRSettingAdapterGroup loaded = PPRSettingAdapterGroup.loadAdapterGroup(new CATSetting(p.Env, true));
			Assert.Equal(new[] { "PDM" }, loaded.getAdapterList());
			Assert.True(loaded.isAdapterInGroup("PDM"));
			Assert.False(loaded.isAdapterInGroup("Files"));
		}

		private static string Root(string nickname)
		{
			// The object id is built from the nickname, so two calls with the same nickname give
			// equal strings.
			PortalUID uid = PortalUID.getPortalUID("PDM", "Env1", "R-" + nickname, "Folder");
			uid.addParameter("Nickname", nickname);
			return uid.ToString();
		}

		[Fact]
		public void TreeRootsStaySortedByNickname()
		{
			using Platform p = new Platform();
			PPRTreeRootList.addTreeRoot(p.Env, "Tree", Root("gamma"), "Walker");
			PPRTreeRootList.addTreeRoot(p.Env, "Tree", Root("Alpha"), "Walker");
			PPRTreeRootList.addTreeRoot(p.Env, "Tree", Root("beta"), "Walker");
			// Alpha is added twice but kept once, and gamma is removed; the loaded list is sorted
			// case-insensitively, Alpha then beta.
			PPRTreeRootList.addTreeRoot(p.Env, "Tree", Root("Alpha"), "Walker");
			PPRTreeRootList.removeTreeRoot(p.Env, "Tree", Root("gamma"));

			java.util.Vector roots = new java.util.Vector();
			PPRTreeRootList.loadTreeRootList(p.Env, "Tree", null, roots);
			Assert.Equal(new object[] { Root("Alpha"), Root("beta") }, WidgetTests.List(roots.elements()));
			java.util.Vector none = new java.util.Vector();
			// A tree with no saved roots leaves the Vector empty.
			PPRTreeRootList.loadTreeRootList(p.Env, "OtherTree", null, none);
			Assert.Equal(0, none.size());

			// Malformed XML in a RootList makes loading raise CATPPRAccessError.
			Save(p.Env, "Broken", "RootList", "<TreeRoots>");
			CATPPRAccessError error = Assert.Throws<CATPPRAccessError>(() => PPRTreeRootList.loadTreeRootList(p.Env, "Broken", null, none));
			Assert.Equal("The tree roots can't be read.", error.getMessage());
		}

		[Fact]
		public void FormatPreferencesComeFromSettingsWithDefaults()
		{
			using Platform p = new Platform();
			// With nothing saved, these built-in date and number patterns are used.
			Assert.Equal(("yyyy/MM/dd HH:mm:ss", "#,##0.###"), (PPRInfoFormatPrefs.getDateFormatPattern(p.Session), PPRInfoFormatPrefs.getNumberFormatPattern(p.Session)));
			Save(p.Env, "PPRNavigator", "DateFormat", "dd.MM.yyyy");
			Assert.Equal("dd.MM.yyyy", PPRInfoFormatPrefs.getDateFormatPattern(p.Session));
			java.text.DateFormat format = PPRInfoFormatPrefs.getDateFormat(p.Session);
			// The saved pattern "dd.MM.yyyy" parses "29.02.2024" to the same Date as the CAT
			// format parses "2024-02-29".
			Assert.Equal(PPRInfoFormatPrefs.getCATDateFormat().parse("2024-02-29"), format.parse("29.02.2024"));
			Save(p.Env, "PPRNavigator", "DateFormat", "yyyy");
			// The DateFormat is cached for the session: a pattern saved later doesn't replace the
			// instance already returned.
			Assert.Same(format, PPRInfoFormatPrefs.getDateFormat(p.Session));
			Assert.Same(PPRInfoFormatPrefs.getNumberFormat(p.Session), PPRInfoFormatPrefs.getNumberFormat(p.Session));

			java.util.Date leapDay = PPRInfoFormatPrefs.getCATDateFormat().parse("2024-02-29");
			CATDate date = new CATDate(leapDay);
			// toCATDate returns a CATDate unchanged, wraps a Date, and parses a string in the CAT
			// format. It gives null for a string in another format and for any other type, such as
			// 42.
			Assert.Same(date, PPRInfoFormatPrefs.toCATDate(p.Session, date));
			Assert.Equal(date, PPRInfoFormatPrefs.toCATDate(p.Session, leapDay));
			Assert.Equal(date, PPRInfoFormatPrefs.toCATDate(p.Session, "2024-02-29"));
			Assert.Null(PPRInfoFormatPrefs.toCATDate(p.Session, "29/02/2024"));
			Assert.Null(PPRInfoFormatPrefs.toCATDate(p.Session, 42));
		}

		[Fact]
		public void FormatTextsComeFromTheCatalogWithFallbacks()
		{
			using Platform p = new Platform().Resource("msgcatalog/PPRInfoFormatPrefs.CATNls",
				"DateFormat.1.Value = \"Day first\";\nBooleanFormat.true = \"Yes\";\nOS.WINDOWS = \"Microsoft Windows\";\nUnsetValue = \"-\";");
			// Keys missing from the catalog fall back: a tooltip to "", false to "false", an
			// unknown OS to the name passed in, and a number format asked without a session to "".
			Assert.Equal(("Day first", "", "Yes", "false"), (PPRInfoFormatPrefs.getDateFormatNls(1, p.Session), PPRInfoFormatPrefs.getDateFormatTooltip(1, p.Session),
				PPRInfoFormatPrefs.getBooleanFormatNls(true, p.Session), PPRInfoFormatPrefs.getBooleanFormatNls(false, p.Session)));
			Assert.Equal(("Microsoft Windows", "Solaris", "-", ""), (PPRInfoFormatPrefs.getOSFormatNls("Windows", p.Session),
				PPRInfoFormatPrefs.getOSFormatNls("Solaris", p.Session), PPRInfoFormatPrefs.getUnsetValueNls(p.Session), PPRInfoFormatPrefs.getNumberFormatNls(2, null)));
		}

		private static string[] Rows(IconSettingsCtrl ctrl)
		{
			string[] keys = new string[ctrl.settings.getKeyModel().getKeyCount()];
			ctrl.settings.getKeyModel().getKeys(0, keys);
			// Column 1 holds the type and column 0 the icon, listed in the key model's order.
			return keys.Select(k => ctrl.settings.getKeyModel().getCell(k, 1) + "=" + ctrl.settings.getKeyModel().getCell(k, 0)).ToArray();
		}

		[Fact]
		public void IconSettingsDialogEditsTheTypeToIconTable()
		{
			using Platform p = new Platform();
			Save(p.Env, "PPRNavigator", "IconsMTSettings", "<IconsMTSettings><Icon name=\"$/I_Part.gif\" types=\"Part\"/><Icon name=\"$/I_Doc.gif\" types=\"Document\"/></IconsMTSettings>");
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root");
			page.stack("IconSettingsCtrl", null);
			IconSettingsCtrl ctrl = (IconSettingsCtrl)WidgetTests.List(page.getChildren()).Single();
			CATToolbar toolbar = WidgetTests.List(ctrl.getChildren()).OfType<CATToolbar>().Single();
			// The saved table is listed sorted by type, Document before Part, and the icon lookup
			// ignores case ("part").
			Assert.Equal(new[] { "Document=$/I_Doc.gif", "Part=$/I_Part.gif" }, Rows(ctrl));
			Assert.Equal("$/I_Part.gif", IconsServices.getIconName(p.Session, "part"));

			// After sorting, key "1" is Part, and selecting it fills the icon and type fields.
			ctrl.settings.select(new[] { "1" });
			Assert.Equal(("$/I_Part.gif", "Part"), (ctrl.qIcon.getText(), ctrl.qType.getText()));
			ctrl.qIcon.setText("$/I_Part2.gif");
			// tUpdate replaces the selected row's icon; tEdit adds a new row at the end and clears
			// the type field.
			ctrl.tUpdate.push();
			ctrl.qIcon.setText("drawing.gif");
			ctrl.qType.setText("Drawing");
			ctrl.tEdit.push();
			Assert.Equal(new[] { "Document=$/I_Doc.gif", "Part=$/I_Part2.gif", "Drawing=drawing.gif" }, Rows(ctrl));
			Assert.Equal("", ctrl.qType.getText());

			ctrl.settings.setSelectedKeys(new[] { "0" });
			// Deleting Document changes only the dialog; the stored icons stay the same until
			// submit.
			ActionMenuModelTests.Click(toolbar, "bt_Delete");
			Assert.Equal(new[] { "Part=$/I_Part2.gif", "Drawing=drawing.gif" }, Rows(ctrl));
			Assert.Equal("$/I_Part.gif", IconsServices.getIconName(p.Session, "Part"));
			ctrl._option.submit();
			// Submitting writes the edited table, so Document loses its icon and Part gets the new
			// one.
			Assert.Equal(("$/I_Part2.gif", null), (IconsServices.getIconName(p.Session, "Part"), IconsServices.getIconName(p.Session, "Document")));

			ActionMenuModelTests.Click(toolbar, "bt_Undo");
			// Undo brings back the table as saved before the edits, and Default empties it;
			// submitting the empty table leaves Part without an icon.
			Assert.Equal(new[] { "Document=$/I_Doc.gif", "Part=$/I_Part.gif" }, Rows(ctrl));
			ActionMenuModelTests.Click(toolbar, "bt_Default");
			Assert.Empty(Rows(ctrl));
			ctrl._option.submit();
			Assert.Null(IconsServices.getIconName(p.Session, "Part"));
		}

		[Fact]
		public void IconSettingsToolbarOffersDeleteAndDefault()
		{
			using Platform p = new Platform();
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root");
			page.stack("IconSettingsCtrl", null);
			IconsSettingsToolBar model = new IconsSettingsToolBar();
			object dialog = WidgetTests.List(page.getChildren()).Single();
			// The toolbar offers Delete and Default. With a null dialog a label falls back to the
			// item id, and an unknown item has no icon.
			Assert.Equal(new object[] { "bt_Delete", "bt_Default" }, WidgetTests.List(model.getItems(null, dialog)));
			Assert.Equal(("Delete", "Default icons", "bt_Delete"), (model.getItemLabel("bt_Delete", dialog), model.getItemLabel("bt_Default", dialog), model.getItemLabel("bt_Delete", null)));
			Assert.Equal(("icons/small/I_CMD_JDGDel.gif", "icons/small/I_CMD_pprrefresh.gif", null),
				(model.getItemIcon("bt_Delete", null), model.getItemIcon("bt_Default", null), model.getItemIcon("bt_Save", null)));
		}
	}
}
