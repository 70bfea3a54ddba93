/*
 * Provides adapters and controllers that the registry and menu tests load by class name or
 * register directly. FileAdapter and WidgetAdapter produce action lists, and FailingAdapter throws
 * on every call so tests can check that one broken adapter is isolated. The three controllers each
 * build ActionCtrl objects from a different input: the session and uids, the widget context, or a
 * PPRActionContext.
 */
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.dialog.interfaces;

namespace PPRNBregistry.Tests
{
	/// <summary>An action adapter: "Export" (context menu) and "Print" (toolbar), and two conversions sharing a path.</summary>
	public class FileAdapter : ActionAdapterSessionIF
	{
		public ActionRepSet getActionsOn(CATSession iSession, PortalUID[] uids)
		{
			ActionRepSet set = new ActionRepSet();
			// The last argument is true here and false for Print, and the menu tests report Print
			// as disabled.
			set.addActionRep(new ActionRep("Export", "Export file", "File/Export", "$/I_Export.gif", true));
			ActionRep print = new ActionRep("Print", "Print file", "Print", "I_Print.gif", false);
			// Print is toolbar-only, so context-menu queries leave it out.
			print.setInCtxMenu(false);
			print.setInToolBar(true);
			set.addActionRep(print);
			// Both conversions share the "Convert/To" path and the Convert name, which lets the
			// menu model group them under one Convert submenu.
			set.addActionRep(new ActionRepPathExt("ToPdf", "To PDF", "Convert/To", null, "Convert", "$/I_Convert.gif", true));
			set.addActionRep(new ActionRepPathExt("ToStep", "To STEP", "Convert/To", null, "Convert", "$/I_Convert.gif", true));
			return set;
		}
	}

	/// <summary>A contextual adapter: one action naming the widget it is asked from.</summary>
	public class WidgetAdapter : PPRContextualActionAdapterIF
	{
		public ActionRepSet getActionsOn(CATSession iSession, PPRWidgetDialogContextIF iWidgetContext, PortalUID[] iUids)
		{
			ActionRepSet set = new ActionRepSet();
			// The label names the asking widget, or "none" when no widget context is given.
			set.addActionRep(new ActionRep("Notes", "Notes of " + (iWidgetContext != null ? iWidgetContext.getWidgetName() : "none"), "Notes"));
			return set;
		}
	}

	public class FailingAdapter : ActionAdapterSessionIF
	{
		public ActionRepSet getActionsOn(CATSession iSession, PortalUID[] uids) { throw new java.lang.Exception("adapter down"); }
	}

	public class SessionController : ActionControllerSessionIF
	{
		public ActionCtrlIF getActionController(CATSession iSession, string isourceID, string iActionID, PortalUID[] iUids)
		{
			// Only the first uid is used, so an empty uid array throws an index error here.
			return new ActionCtrl(iActionID + "Cmd", ActionCtrlIF.JCommand, 1, "FileMotor", new[] { iUids[0].getID() });
		}
	}

	public class ContextualController : PPRContextualActionControllerIF
	{
		public ActionCtrlIF[] getActionController(CATSession iSession, PPRWidgetDialogContextIF iWidgetContext, string iActionID, PortalUID[] iUids)
		{
			// Returns two controls per action: a help URL built from the action ID, then a status
			// message with the text "done".
			return new ActionCtrlIF[] {
				new ActionCtrl("http://help/" + iActionID, ActionCtrlIF.JURL, 1, null, null),
				new ActionCtrl(iActionID, ActionCtrlIF.JStatusMessage, 1, null, new[] { "done" }) };
		}
	}

	public class ContextController : ActionControllerContextIF
	{
		public ActionCtrlIF getActionController(PPRActionContext iContext, string iActionID, PortalUID[] iUri)
		{
			// The single input joins the portal ID, "portlet" or "page" depending on the mode, and
			// the session user's name. The registry test matches this text.
			return new ActionCtrl(iActionID, ActionCtrlIF.JMessageBox, 1, null,
				new[] { iContext.getPortalID() + (iContext.isPortletMode() ? " portlet" : " page") + " " + iContext.getSession().getUser().getName() });
		}
	}
}
