/*
 * Tests how actions offered by widgets reach users: through group menus, through the action
 * manager that merges the actions of a selection and fires them at widgets, through widget closing
 * and session closing, and through a focus controller that builds tabs from settings. PartWidget
 * and AssemblyWidget record in Calls the actions fired at them, and Menu.Choose plays the role of
 * the user. Actions turns action lists into sorted strings so assertions can compare them, and
 * List reads Java enumerations into .NET lists.
 */
using System.Collections.Generic;
using System.Linq;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action;
using com.quavanex.PPRNBregistry.action.model;
using com.quavanex.PPRNBregistry.action.type;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.report;
using com.quavanex.PPRNBregistry.services.register;
using Xunit;

namespace PPRNBregistry.Tests
{
	public class WidgetTests
	{
		/// <summary>
		/// Every test UID shares the first two arguments, "PDM" and "Env1", and differs only in id
		/// and type.
		/// </summary>
		private static PortalUID Uid(string id, string type) { return PortalUID.getPortalUID("PDM", "Env1", id, type); }

		/// <summary>
		/// Each ActionList becomes "name:listener|listener…", and the strings are sorted so that
		/// assertions do not depend on the order the manager returns.
		/// </summary>
		private static string[] Actions(PPRActionManager manager, params PortalUID[] uids)
		{
			return manager.getActionsList(uids, null, null, 3)
				.Select(a => a.getName() + ":" + string.Join("|", System.Linq.Enumerable.Range(0, a.getNumberOfWidget()).Select(a.getListenerID))).OrderBy(a => a).ToArray();
		}

		[Fact]
		public void GroupMenuShowsRegisteredModelsAndRoutesCommands()
		{
			using Platform p = new Platform().Resource("pprregistry/files.settings", ActionRegistryTests.FILES);
			// The parts model is a context menu and the docs model is a toolbar. The group
			// prefixes each item with the name it was registered under plus "___", and puts a
			// separator between models.
			Menu menu = new Menu(new CATDocumentManager(p.Session, "Root"), "menu");
			PPRGroupMenuModel group = new PPRGroupMenuModel(menu);
			ActionMenuModel parts = new ActionMenuModel(menu, null, ActionMenuModel.CTXMENU);
			parts.setObjectUID(p.Session, new[] { Uid("P-1", "Part") });
			ActionMenuModel docs = new ActionMenuModel(menu, null, ActionMenuModel.TOOLBAR);
			docs.setObjectUID(p.Session, new[] { Uid("D-1", "Document") });
			group.registerMenuModel("parts", parts);
			group.registerMenuModel("docs", docs);

			Assert.Equal(new[] { "parts___mainset_Files_Export", "parts___subset_Convert", "$$$separator$$$", "docs___mainset_Files_Print" },
				ActionMenuModelTests.Items(group, null, menu));
			Assert.Equal(new[] { "parts___subsetmenu_Files_ToPdf", "parts___subsetmenu_Files_ToStep" }, ActionMenuModelTests.Items(group, "parts___subset_Convert", menu));
			Assert.Equal(("Export file", true, true), (group.getItemLabel("parts___mainset_Files_Export", menu),
				group.isSubMenu("parts___subset_Convert", menu), group.isDisabled("docs___mainset_Files_Print", menu)));

			// Choosing a submenu item is routed to the parts model, which stacks ToStepCmd on its
			// object P-1 and prints that to the output.
			string output = Platform.Output(() => menu.Choose("parts___subsetmenu_Files_ToStep"));
			Assert.Equal("Stack command ToStepCmd P-1", output.Trim());
			// Notifications with the same name compare equal.
			Assert.True(new PPRGroupMenuNotification("docs").Equals(new PPRGroupMenuNotification("docs")));
			Assert.False(new PPRGroupMenuNotification("docs").Equals(new PPRGroupMenuNotification("parts")));
		}

		[Fact]
		public void ActionManagerMergesTheActionsOfTheSelection()
		{
			using Platform p = new Platform();
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root");
			PartWidget parts = new PartWidget(page, "parts");
			// This widget is not kept: creating it on the page is enough to register its actions.
			new AssemblyWidget(page, "assemblies");
			PPRActionManager manager = PPRActionManager.getPPRActionManager(p.Session);

			// Open from both widgets is merged into one action with two listeners. Compare matches
			// because the pattern "part*" covers "Part".
			Assert.Equal(new[] { "Compare:PartWidget.ComparePerformed.10", "Open:PartWidget.OpenPerformed.2|AssemblyWidget.OpenPerformed.3" },
				Actions(manager, Uid("P-1", "Part")));
			// "Part.V5" does not match PartWidget's exact "Part" type for Open, but "part*" still
			// matches it for Compare.
			Assert.Equal(new[] { "Compare:PartWidget.ComparePerformed.10", "Open:AssemblyWidget.OpenPerformed.3" }, Actions(manager, Uid("P-2", "Part.V5")));
			// PartTemplate is excluded from Compare, so only AssemblyWidget's Open on every type
			// is left.
			Assert.Equal(new[] { "Open:AssemblyWidget.OpenPerformed.3" }, Actions(manager, Uid("T-1", "PartTemplate")));
			PortalUID pdf = Uid("D-1", "Document");
			// The "PDF" Extension parameter brings in AssemblyWidget's "pdf" Report action, whose
			// listener uses the method name print.
			pdf.addParameter("Extension", "PDF");
			Assert.Equal(new[] { "Open:AssemblyWidget.OpenPerformed.3", "Report:AssemblyWidget.print.1" }, Actions(manager, pdf));
			// With two objects only Compare is left, and PartWidget's Open takes a single
			// PortalUID.
			Assert.Equal(new[] { "Compare:PartWidget.ComparePerformed.10" }, Actions(manager, Uid("P-1", "Part"), Uid("P-2", "Part")));
			// A part mixed with a template shares no action, because the template rules out
			// Compare and two objects rule out Open.
			Assert.Empty(Actions(manager, Uid("P-1", "Part"), Uid("T-1", "PartTemplate")));

			// Open receives the UID and records its id. Compare receives an array and records its
			// length, 2.
			manager.fireAction(page, null, "PartWidget.OpenPerformed.2", new[] { Uid("P-1", "Part") });
			manager.fireAction(page, null, "PartWidget.ComparePerformed.10", new[] { Uid("P-1", "Part"), Uid("P-2", "Part") });
			Assert.Equal(new[] { "Open P-1", "Compare 2" }, parts.Calls);

			// Once the close notification is processed, PartWidget's actions are gone and only
			// AssemblyWidget's Open is left.
			parts.processCloseNotification();
			Assert.Equal(new[] { "Open:AssemblyWidget.OpenPerformed.3" }, Actions(manager, Uid("P-1", "Part")));
		}

		[Fact]
		public void OnlyTheFirstWidgetOfItsPlaceOnThePageIsFired()
		{
			using Platform p = new Platform();
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root"), other = new CATDocumentManager(p.Session, "Other");
			new AssemblyWidget(page, "assemblies");
			PartWidget parts = new PartWidget(other, "parts");
			PPRActionManager manager = PPRActionManager.getPPRActionManager(p.Session);
			// The context of a widget on page leaves out PartWidget, because that widget lives on
			// the other page.
			ActionList[] actions = manager.getActionsList(new[] { Uid("P-1", "Part") }, new AssemblyWidget(page, "here").getWidgetContext(), null, 3);
			Assert.DoesNotContain(actions, a => a.getListenerID(0).StartsWith("PartWidget"));
			// Firing on page does not reach the PartWidget on the other page.
			manager.fireAction(page, null, "PartWidget.OpenPerformed.2", new[] { Uid("P-1", "Part") });
			Assert.Empty(parts.Calls);

			// Two widgets share the same name on the same page, and the assertion shows that only
			// the first gets the call.
			PartWidget first = new PartWidget(page, "parts"), second = new PartWidget(page, "parts");
			manager.getActionsList(new[] { Uid("P-1", "Part") }, null, null, 3);
			manager.fireAction(page, null, "PartWidget.OpenPerformed.2", new[] { Uid("P-1", "Part") });
			Assert.Equal((1, 0), (first.Calls.Count, second.Calls.Count));
		}

		[Fact]
		public void WidgetDialogStartsManagersAndClosesItsSession()
		{
			using Platform p = new Platform();
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root");
			PartWidget parts = new PartWidget(page, "parts");
			AssemblyWidget assemblies = new AssemblyWidget(page, "assemblies");
			// Creating the widgets stored the action manager as a session property. Only
			// PartWidget implements ReportInterface, so it alone is reportable.
			Assert.NotNull(p.Session.getProperty("PPR.ActionManager"));
			PPRReportManager reports = PPRReportManager.getReportManager(p.Session);
			Assert.Equal(new object[] { parts }, List(reports.getReportableWidgets()));
			// The widget ID is the percent-encoded path "/Root/parts".
			Assert.Equal(("%2FRoot%2Fparts", "PartWidget", "%2FRoot%2Fparts"), (parts.getWidgetID(), parts.getWidgetContext().getWidgetName(), parts.getWidgetContext().getWidgetID()));

			// With a PDM session token registered, closing the widget logs that session out. It
			// also removes the widget from the reportable list and from the action list.
			WSRegisterManager.getRegisterManager(p.Session).registerSessionToken("PDM", new com.quavanex.catjwsinfra.SessionToken());
			Assert.Contains("Process LogoutSession", Platform.Output(() => parts.close(p.Session)));
			Assert.Empty(List(reports.getReportableWidgets()));
			PPRActionManager manager = PPRActionManager.getPPRActionManager(p.Session);
			Assert.Equal(new[] { "Open" }, Actions(manager, Uid("P-1", "Part")).Select(a => a.Split(':')[0]));

			// After the session closes, the controller is unavailable, the fire call returns
			// without recording anything, and a new widget is not registered for reports.
			p.Session.close();
			Assert.False(manager.isControllerAvailable("PartWidget", null));
			manager.fireAction(page, null, "PartWidget.OpenPerformed.2", new[] { Uid("P-1", "Part") });
			new PartWidget(page, "again");
			Assert.Empty(List(reports.getReportableWidgets()));
		}

		[Fact]
		public void FocusControllerBuildsItsTabsAndSelectsTheWidgetAskingForFocus()
		{
			using Platform p = new Platform()
				.Resource("dialog/PartsTab.xml", "<Dialog><Control name=\"widget\" class=\"PPRNBregistry.Tests.PartWidget\"/></Dialog>")
				.Resource("dialog/AssembliesTab.xml", "<Dialog><Control name=\"widget\" class=\"PPRNBregistry.Tests.AssemblyWidget\"/></Dialog>");
			CATSetting setting = new CATSetting(p.Env, false);
			// The setting lists Assemblies before Parts, and each view names a dialog resource
			// whose "widget" control is one of the test widgets.
			setting.setXML("PPRNavigator", "ExplorerTabs", com.ms.vjsharp.lang.StringImpl.getBytes(
				"<ExplorerTabs><Tab name=\"Assemblies\" view=\"AssembliesTab\"/><Tab name=\"Parts\" view=\"PartsTab\"/></ExplorerTabs>"), 0);
			setting.saveRepo("PPRNavigator");
			CATDocumentManager page = new CATDocumentManager(p.Session, "Root");
			// Stacking the group leaves a single child, the focus controller.
			page.stack("PPREAppsGroup", null);
			PPRFocusController apps = (PPRFocusController)List(page.getChildren()).Single();
			// Setting the path builds the tabs in the order the setting lists them.
			apps.setSettingsPath("ExplorerTabs");

			Assert.Equal(new object[] { "Assemblies", "Parts" }, List(apps.mainTabPage.getTabs()));
			// The last tab child is the Parts tab, and its main widget dialog is the PartWidget.
			PartWidget parts = (PartWidget)PPRFocusController.getMainWidgetDialog(List(apps.mainTabPage.getChildren()).Cast<CATDialog>().Last());
			// The widget stays hidden until it processes a focus notification.
			Assert.False(parts.show());
			parts.processFocusNotification();
			Assert.True(parts.show());

			// A path with no setting behind it leaves no tabs.
			apps.setSettingsPath("NoTabs");
			Assert.Empty(List(apps.mainTabPage.getTabs()));
		}

		/// <summary>
		/// A null enumeration gives an empty list.
		/// </summary>
		internal static List<object> List(java.util.Enumeration e)
		{
			List<object> items = new List<object>();
			while (e != null && e.hasMoreElements()) items.Add(e.nextElement());
			return items;
		}
	}
}
