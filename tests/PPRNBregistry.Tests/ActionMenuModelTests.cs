/*
 * Runs the action menu models against a Platform that declares the Files adapter. Each test places
 * widgets, a toolbar or a table on a document manager page and builds a model over them. It then
 * binds the model to the PART uid or to selected table keys. Finally it either reads the menu tree
 * or fires toolbar commands and checks the output or the calls recorded by widgets. Items and
 * Click are the two helpers every menu test goes through. Item IDs carry their role as a prefix
 * (_main_, _sub_, _mainset_, _subset_ and the menu forms), and the assertions pin down those IDs
 * exactly.
 */
using System.Collections.Generic;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.model;
using Xunit;

namespace PPRNBregistry.Tests
{
	public class ActionMenuModelTests
	{
		/// <summary>
		/// Drains the model's Java enumeration into a list, casting each element to string, so that
		/// menus compare with Assert.Equal. A null menu asks for the top level, and an item ID asks
		/// for that submenu's children.
		/// </summary>
		internal static List<string> Items(CATMenuModel model, string menu, object context)
		{
			List<string> items = new List<string>();
			for (java.util.Enumeration e = model.getItems(menu, context); e.hasMoreElements();) items.Add((string)e.nextElement());
			return items;
		}

		internal static void Click(CATToolbar toolbar, string command)
		{
			// The notification's first argument is left null, so only the command string tells the
			// model which item to launch, just as a toolbar button press would.
			CATToolbarCommandNotification n = new CATToolbarCommandNotification();
			n.set(null, command);
			toolbar.sendNotification(n);
		}

		[Fact]
		public void MenuListsWidgetAndAdapterActionsAndLaunchesThem()
		{
			using Platform p = new Platform().Resource("pprregistry/files.settings", ActionRegistryTests.FILES);
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root");
			PartWidget parts = new PartWidget(page, "parts");
			AssemblyWidget assemblies = new AssemblyWidget(page, "assemblies");
			CATToolbar toolbar = new CATToolbar(page, "tools");
			// BOTH asks for context-menu and toolbar actions together. This is why Print, which
			// FileAdapter marks toolbar-only, still appears at the top level.
			ActionMenuModel model = new ActionMenuModel(toolbar, null, ActionMenuModel.BOTH);
			// The items below are computed for this uid, so it is set before any getItems, label
			// or icon call.
			model.setObjectUID(p.Session, ActionRegistryTests.PART);

			// Widget actions and adapter actions share one top level. ToPdf and ToStep declare the
			// same Convert path, so they collapse into the single _subset_Convert entry, and their
			// own entries appear only in its submenu.
			Assert.Equal(new[] { "_sub_PartWidget.OpenPerformed.2", "_main_PartWidget.ComparePerformed.10",
				"_mainset_Files_Export", "_mainset_Files_Print", "_subset_Convert" }, Items(model, null, toolbar));
			Assert.Equal(new[] { "_submenu_PartWidget.OpenPerformed.2", "_submenu_AssemblyWidget.OpenPerformed.3" },
				Items(model, "_sub_PartWidget.OpenPerformed.2", toolbar));
			Assert.Equal(new[] { "_subsetmenu_Files_ToPdf", "_subsetmenu_Files_ToStep" }, Items(model, "_subset_Convert", toolbar));

			// Adapter entries take the ActionRep label ("Export file"), and the Convert group
			// takes its label from the path. Submenu entries of another widget are labelled with
			// that widget's name.
			Assert.Equal(("Open", "Compare", "Export file", "Convert", "AssemblyWidget", "To STEP"),
				(model.getItemLabel("_sub_PartWidget.OpenPerformed.2", toolbar), model.getItemLabel("_main_PartWidget.ComparePerformed.10", toolbar),
				 model.getItemLabel("_mainset_Files_Export", toolbar), model.getItemLabel("_subset_Convert", toolbar),
				 model.getItemLabel("_submenu_AssemblyWidget.OpenPerformed.3", toolbar), model.getItemLabel("_subsetmenu_Files_ToStep", toolbar)));
			// The "$/I_Export.gif" icon in FileAdapter comes back under icons/small here. Print's
			// icon has no "$/" prefix and comes back as null.
			Assert.Equal(("icons/small/I_Export.gif", "icons/small/I_Convert.gif", null),
				(model.getItemIcon("_mainset_Files_Export", toolbar), model.getItemIcon("_subset_Convert", toolbar), model.getItemIcon("_mainset_Files_Print", toolbar)));
			// Print is built with false as its last argument in FileAdapter, so it is listed but
			// disabled.
			Assert.True(model.isDisabled("_mainset_Files_Print", toolbar));
			Assert.False(model.isDisabled("_mainset_Files_Export", toolbar));
			Assert.True(model.isSubMenu("_subset_Convert", toolbar) && model.isSubMenu("_sub_PartWidget.OpenPerformed.2", toolbar));
			Assert.False(model.isSubMenu("_mainset_Files_Export", toolbar));

			// SessionController turns Export into ExportCmd with the uid's id P-1 as its input,
			// and launching it writes that stack command to the output.
			Assert.Contains("Stack command ExportCmd P-1", Platform.Output(() => Click(toolbar, "_mainset_Files_Export")));
			Click(toolbar, "_submenu_AssemblyWidget.OpenPerformed.3");
			Click(toolbar, "_main_PartWidget.ComparePerformed.10");
			// The AssemblyWidget entry in the PartWidget submenu reaches AssemblyWidget rather
			// than PartWidget, and it passes the escaped uid string. Compare reaches PartWidget.
			Assert.Equal(new[] { "Open " + System.Uri.EscapeDataString(ActionRegistryTests.PART[0].ToString()) }, assemblies.Calls);
			Assert.Equal(new[] { "Compare 1" }, parts.Calls);
		}

		[Fact]
		public void IconSizeFollowsTheSmallPreferenceInToolbarsOnly()
		{
			using Platform p = new Platform().Resource("pprregistry/files.settings", ActionRegistryTests.FILES);
			CATSetting prefs = new CATSetting(p.Env, false);
			// With Small set to false, the toolbar model returns normal icons while the Menu model
			// still returns small ones. The preference therefore changes toolbars only.
			prefs.setXML("JDialogPrefs", "Small", com.ms.vjsharp.lang.StringImpl.getBytes("false"), 0);
			prefs.saveRepo("JDialogPrefs");
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root");
			ActionMenuModel inToolbar = new ActionMenuModel(new CATToolbar(page, "tools"), null, ActionMenuModel.BOTH);
			ActionMenuModel inMenu = new ActionMenuModel(new Menu(page, "menu"), null, ActionMenuModel.BOTH);
			inToolbar.setObjectUID(p.Session, ActionRegistryTests.PART);
			inMenu.setObjectUID(p.Session, ActionRegistryTests.PART);
			Assert.Equal("icons/normal/I_Export.gif", inToolbar.getItemIcon("_mainset_Files_Export", null));
			Assert.Equal("icons/small/I_Export.gif", inMenu.getItemIcon("_mainset_Files_Export", null));
		}

		[Fact]
		public void ControllerTypesRunThroughThePlatform()
		{
			using Platform p = new Platform();
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root");
			// This model is built from the page alone and is never bound to a uid, because
			// launchActions receives its controllers directly.
			ActionMenuModel model = new ActionMenuModel(page);
			// Each controller of a different type yields one output line, in array order. The
			// lines are: the URL opened, a message box titled with the ID, the status text, and
			// the Sync process run on PDM.
			string output = Platform.Output(() => model.launchActions(page, new com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF[] {
				new com.quavanex.PPRNBregistry.action.defaultkit.ActionCtrl("http://help", 5, 1, null, null),
				new com.quavanex.PPRNBregistry.action.defaultkit.ActionCtrl("Warning", 7, 1, null, new[] { "Locked" }),
				new com.quavanex.PPRNBregistry.action.defaultkit.ActionCtrl("Saved", 9, 1, null, new[] { "3 saved" }),
				new com.quavanex.PPRNBregistry.action.defaultkit.ActionCtrl("Sync", 1, 1, "PDM", null) }, ActionRegistryTests.PART));
			Assert.Equal(new[] { "Open URL http://help", "MessageBox [Warning] Locked", "Status 3 saved", "Process Sync on PDM" },
				output.Trim().Split('\n'));
		}

		[Fact]
		public void ToolbarTableActsOnSelectedKeysAndWarnsOnEmptySelection()
		{
			using Platform p = new Platform().Resource("pprregistry/files.settings", ActionRegistryTests.FILES);
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root");
			CATTable table = new CATTable(page, "results");
			KeyModel rows = new KeyModel();
			table.setModel(rows);
			CATToolbar toolbar = new CATToolbar(page, "tools");
			// Launches from this model act on the table's selected keys instead of a uid set
			// through setObjectUID.
			TableToolbarActionMenuModel model = new TableToolbarActionMenuModel(table, toolbar, "PDM", "Env1", "Part");

			// The selected key is a full uid string, so the export command receives its id P-7.
			table.setSelectedKeys(new[] { PortalUID.getPortalUID("PDM", "Env1", "P-7", "Part").ToString() });
			Assert.Contains("Stack command ExportCmd P-7", Platform.Output(() => Click(toolbar, "_mainset_Files_Export")));

			// With no selection, the click shows a warning message box and does not launch the
			// command.
			table.setSelectedKeys(null);
			Assert.Contains("MessageBox [Action from toolbar] No element has been selected.", Platform.Output(() => Click(toolbar, "_mainset_Files_Export")));
			Assert.Equal(3, rows.Refreshes);

			// The NoEltSel entry is added to the catalog before a second session, page and widgets
			// are built. The warning from that toolbar then shows the catalog text.
			p.Resource("msgcatalog/PPRSearchResultsForm.CATNls", "NoEltSel = \"Select a part first.\";");
			CATDocumentManager bobPage = new CATDocumentManager(new CATSession(p.Env, "bob"), "Root");
			CATToolbar bobToolbar = new CATToolbar(bobPage, "tools");
			CATTable bobTable = new CATTable(bobPage, "results");
			bobTable.setModel(new KeyModel());
			// The model is not stored, yet clicks on bobToolbar still reach it, so construction
			// alone is enough to hook it to the toolbar.
			new TableToolbarActionMenuModel(bobTable, bobToolbar, "PDM", "Env1", "Part");
			Assert.Contains("] Select a part first.", Platform.Output(() => Click(bobToolbar, "_mainset_Files_Export")));
		}

		[Fact]
		public void ContextMenuOfATableRefreshesItsRowsAfterAnAction()
		{
			using Platform p = new Platform().Resource("pprregistry/files.settings", ActionRegistryTests.FILES);
			CATTable table = new CATTable(new CATDocumentManager(p.Session, "Root"), "results");
			KeyModel rows = new KeyModel();
			table.setModel(rows);
			TableCtxtActionMenuModel model = new TableCtxtActionMenuModel(table);
			model.setObjectUID(p.Session, ActionRegistryTests.PART);
			// The action is launched directly, with no toolbar notification, and the rows are
			// counted afterwards.
			Platform.Output(() => model.launchAction(table, "_mainset_Files_Export", ActionRegistryTests.PART));
			Assert.Equal(2, rows.Refreshes);
		}
	}
}
