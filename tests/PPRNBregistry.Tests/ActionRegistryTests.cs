/*
 * Checks how the registry manager lists and resolves actions. It covers adapters declared through
 * .settings resources and adapters registered at run time. FILES is the declaration most tests
 * use, and PART is the single uid every query is about. Rows turns a result set into
 * "adapter_action" strings, and ActionsOn queries the singleton manager with a menu-kind flag.
 * Because the manager is shared across tests, every adapter registered in a test is unregistered
 * in a finally block.
 */
using System.Collections.Generic;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.action.model;
using Xunit;

namespace PPRNBregistry.Tests
{
	public class ActionRegistryTests
	{
		/// <summary>
		/// Each line is a key=value pair. Impl and Ctrl name classes in this assembly, which the
		/// registry loads by name. The comma-separated Category value and the WPS flag are asserted
		/// in the last two tests.
		/// </summary>
		internal const string FILES = "Name=Files\nImpl=PPRNBregistry.Tests.FileAdapter\nCtrl=PPRNBregistry.Tests.SessionController\n"
			+ "Category=Documents, Tools\nWPSEnvironmentSupported=no\n";

		internal static readonly PortalUID[] PART = { PortalUID.getPortalUID("PDM", "Env1", "P-1", "Part") };

		internal static List<string> Rows(ActionRepSet set)
		{
			List<string> rows = new List<string>();
			// next advances the cursor and getRow returns the current row as an ActionRow. Each
			// row is recorded as its adapter ID and action ID joined by an underscore.
			while (set.next())
			{
				ActionRow row = (ActionRow)set.getRow();
				rows.Add(row.getAdapterID() + "_" + row.getRep().getID());
			}
			return rows;
		}

		private static List<string> ActionsOn(CATSession session, int forCtxMenu)
		{
			// The results of the first test show what forCtxMenu selects: 3 lists every action, 1
			// drops the toolbar-only Print, and 2 keeps only Print.
			return Rows(PPRRegistryManager.getPPRRegistryManager().getActionsOn(session, null, PART, null, null, forCtxMenu));
		}

		[Fact]
		public void DeclaredAndRegisteredAdaptersOfferTheirActions()
		{
			using Platform p = new Platform().Resource("pprregistry/files.settings", FILES);
			WidgetAdapter notes = new WidgetAdapter();
			// Because Notes is registered with the ContextualController class name, it is resolved
			// through the contextual adapter path.
			PPRRegistryManager.getPPRRegistryManager().registerAdapter("Notes", notes, null, "PPRNBregistry.Tests.ContextualController");
			try
			{
				// The registry keeps ToPdf and ToStep as separate rows. Only the menu model groups
				// them under Convert.
				Assert.Equal(new[] { "Files_Export", "Files_Print", "Files_ToPdf", "Files_ToStep", "Notes_Notes" }, ActionsOn(p.Session, 3));
				Assert.Equal(new[] { "Files_Export", "Files_ToPdf", "Files_ToStep", "Notes_Notes" }, ActionsOn(p.Session, 1));
				Assert.Equal(new[] { "Files_Print" }, ActionsOn(p.Session, 2));

				// The finally block unregisters Notes again, so a failing assertion cannot leave
				// it in the shared manager.
				PPRRegistryManager.getPPRRegistryManager().unregisterAdapter(notes);
				Assert.DoesNotContain("Notes_Notes", ActionsOn(p.Session, 3));
			}
			finally
			{
				PPRRegistryManager.getPPRRegistryManager().unregisterAdapter(notes);
			}
		}

		[Fact]
		public void PortletSessionSkipsDeclaredAdaptersWithoutPortletSupport()
		{
			using Platform p = new Platform("CATSessionType=2").Resource("pprregistry/files.settings", FILES)
				.Resource("pprregistry/portal.settings", FILES.Replace("Files", "Portal").Replace("=no", "=yes"));
			// This session is a portlet session. Files declares WPSEnvironmentSupported=no and is
			// skipped, while Portal, the same declaration with yes, is listed.
			Assert.Equal(new[] { "Portal_Export", "Portal_Print", "Portal_ToPdf", "Portal_ToStep" }, ActionsOn(p.Session, 3));

			PPRRegistryManager registry = PPRRegistryManager.getPPRRegistryManager();
			Assert.False(registry.isRegisterActionAvailable(p.Session));
			// Registering actions becomes available only once a menu model container is stored as
			// a volatile property of the session.
			p.Session.setVolatileProperty(ActionMenuModel.MENU_MODEL_CONTAINER_PROPERTY, new CATDocumentManager(p.Session, "Root"));
			Assert.True(registry.isRegisterActionAvailable(p.Session));
		}

		[Fact]
		public void FailingAdapterDoesNotStopTheOthers()
		{
			using Platform p = new Platform().Resource("pprregistry/files.settings", FILES)
				.Resource("pprregistry/broken.settings", "Name=Broken\nImpl=PPRNBregistry.Tests.FailingAdapter\n")
				.Resource("pprregistry/missing.settings", "Name=Missing\nImpl=PPRNBregistry.Tests.NoSuchAdapter\n");
			// Besides the declared Broken and Missing adapters, one failing adapter is also
			// registered directly. None of the three removes Files' rows.
			FailingAdapter failing = new FailingAdapter();
			PPRRegistryManager.getPPRRegistryManager().registerAdapter("Failing", failing, null, null);
			try
			{
				Assert.Equal(new[] { "Files_Export", "Files_Print", "Files_ToPdf", "Files_ToStep" }, ActionsOn(p.Session, 3));
			}
			finally
			{
				PPRRegistryManager.getPPRRegistryManager().unregisterAdapter(failing);
			}
		}

		[Fact]
		public void ControllersOfTheThreeKindsAnswer()
		{
			using Platform p = new Platform().Resource("pprregistry/files.settings", FILES);
			PPRRegistryManager registry = PPRRegistryManager.getPPRRegistryManager();
			WidgetAdapter notes = new WidgetAdapter(), help = new WidgetAdapter();
			registry.registerAdapter("Notes", notes, null, "PPRNBregistry.Tests.ContextualController");
			registry.registerAdapter("Help", help, "Doc", "PPRNBregistry.Tests.ContextController");
			try
			{
				// SessionController builds the ID from the action name plus "Cmd" and uses the
				// first uid's id as its only input.
				ActionCtrlIF[] session = registry.getActionController("Files", p.Session, null, null, "Export", PART);
				Assert.Equal(("ExportCmd", ActionCtrlIF.JCommand, "P-1"), (session[0].getID(), session[0].getType(), session[0].getInputs()[0]));

				ActionCtrlIF[] contextual = registry.getActionController("Notes", p.Session, null, null, "Notes", PART);
				// The contextual controller answers with two controls: a URL first, then a status
				// message.
				Assert.Equal(new[] { ActionCtrlIF.JURL, ActionCtrlIF.JStatusMessage }, new[] { contextual[0].getType(), contextual[1].getType() });

				// The "Help*Doc" ID addresses the Help adapter registered with the Doc source. Its
				// ContextController reports the portal ID, the page mode and the session user's
				// name.
				ActionCtrlIF[] context = registry.getActionController("Help*Doc", p.Session, null, null, "About", PART);
				Assert.Equal("PPRNavigator page alice", context[0].getInputs()[0]);

				// An adapter ID that is not known yields null rather than an exception.
				Assert.Null(registry.getActionController("Unknown", p.Session, null, null, "About", PART));
			}
			finally
			{
				registry.unregisterAdapter(notes);
				registry.unregisterAdapter(help);
			}
		}

		[Fact]
		public void DeclarationGivesNamesClassesAndCategories()
		{
			using Platform p = new Platform().Resource("pprregistry/files.settings", FILES + "PortalEnvironment=Intranet\n");
			// The parsed declarations are read back from the CATPPRRegistryAction server. Only
			// files.settings is present, so the size is 1.
			PPRRegistryManagerConfiguration configuration = ((RegistryActionServer)CATServerManager.getServer(p.Env, "CATPPRRegistryAction")).getRegistryManagerConfiguration();
			Assert.Equal(1, configuration.size());
			// "Documents, Tools" is split at the comma with the space trimmed.
			Assert.Equal(new[] { "Documents", "Tools" }, configuration.getCategoryValue(0));
			Assert.False(configuration.isWPSupported(0));
			// PortalEnvironment=Intranet matches "intranet", so the comparison ignores case.
			// Extranet does not match.
			Assert.True(configuration.isAvailableInPortal("intranet", 0));
			Assert.False(configuration.isAvailableInPortal("Extranet", 0));
		}
	}
}
