/*
 * Provides test doubles for the platform. PartWidget and AssemblyWidget describe their actions in
 * getSupportedActions, and the action manager calls their public methods back, each of which adds
 * a line to Calls. KeyModel is a one-column key table that counts refreshes, and Menu sends a
 * chosen command as a menu notification.
 */
using System.Collections.Generic;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.report;

namespace PPRNBregistry.Tests
{
	/// <summary>A widget offering "Open" on parts (one object) and "Compare" on part* types (several objects).</summary>
	public class PartWidget : PPRWidgetDialog, ReportInterface
	{
		/// <summary>
		/// Records each call in order, as "Open &lt;id&gt;", "Compare &lt;count&gt;" or "Report
		/// &lt;uid&gt;", so tests compare it with expected lists.
		/// </summary>
		public readonly List<string> Calls = new List<string>();

		public PartWidget(CATDialog parent, string name) : base(parent, name, null) { }

		public override string getCtrlName() { return "PartWidget"; }

		public override ActionDescription[] getSupportedActions()
		{
			// Open applies only to type "Part" and takes one PortalUID, so it is left out when
			// several objects are selected.
			ActionDescriptionImpl open = new ActionDescriptionImpl("Open", new[] { "Part" }, "$/I_Open.gif");
			open.setInputType(ActionDescription.PORTALUID);
			// Compare applies to types matching "part*" except PartTemplate. ARRAY_STRING hands
			// ComparePerformed a string array, and the action shows in the toolbar but not in the
			// context menu.
			ActionDescriptionImpl compare = new ActionDescriptionImpl("Compare", new[] { "part*" }, new[] { "PartTemplate" }, null);
			compare.setInputType(ActionDescription.ARRAY_STRING);
			compare.setInToolBar(true);
			compare.setInCtxMenu(false);
			return new ActionDescription[] { open, compare };
		}

		public void OpenPerformed(PortalUID uid) { Calls.Add("Open " + uid.getID()); }

		public void ComparePerformed(string[] uids) { Calls.Add("Compare " + uids.Length); }
	}

	/// <summary>Another widget offering "Open", on every type, and "Report" on documents by their extension.</summary>
	public class AssemblyWidget : PPRWidgetDialog
	{
		public readonly List<string> Calls = new List<string>();

		public AssemblyWidget(CATDialog parent, string name) : base(parent, name, null) { }

		public override string getCtrlName() { return "AssemblyWidget"; }

		public override ActionDescription[] getSupportedActions()
		{
			// The type "all" makes Open match every object type, and URLFORMAT hands OpenPerformed
			// a string.
			ActionDescriptionImpl open = new ActionDescriptionImpl("Open", new[] { "all" });
			open.setInputType(ActionDescription.URLFORMAT);
			ActionDescriptionImpl report = new ActionDescriptionImpl("Report", new[] { "pdf" });
			// The method is named print, so the listener id reads "AssemblyWidget.print.1" rather
			// than a …Performed name.
			report.setMethodActionName("print");
			return new ActionDescription[] { open, report };
		}

		public void OpenPerformed(string url) { Calls.Add("Open " + url); }

		public void print(string uid) { Calls.Add("Report " + uid); }
	}

	/// <summary>Rows of keys; counts the refreshes.</summary>
	public class KeyModel : CATKeyTableModel
	{
		public int Refreshes;
		public readonly List<string> Keys = new List<string>();

		/// <summary>
		/// Counts each refresh before the base refresh runs.
		/// </summary>
		public override void refreshContent() { Refreshes++; base.refreshContent(); }
		public override int getKeyCount() { return Keys.Count; }
		/// <summary>
		/// Copies exactly oKeys.Length keys from iOffset; List.CopyTo throws if fewer keys remain.
		/// </summary>
		public override void getKeys(int iOffset, string[] oKeys) { Keys.CopyTo(iOffset, oKeys, 0, oKeys.Length); }
		public override int getColumnCount() { return 1; }
		public override int getType(string iKey, int iColumn) { return 0; }
		public override string getImage(string iKey, int iColumn) { return null; }
		public override string getColumnTitle(int iColumn) { return "Key"; }
		public override string getCell(string iKey, int iColumn) { return iKey; }
	}

	/// <summary>A menu of the platform.</summary>
	public class Menu : CATDialog, CATIMenuProvider
	{
		private readonly CATMenuNotification _notification = new CATMenuNotification();

		public Menu(CATDialog parent, string name) : base(parent, name) { }

		/// <summary>
		/// Returns the same instance on each call.
		/// </summary>
		public CATMenuNotification getMenuNotification() { return _notification; }

		/// <summary>The user chooses a command.</summary>
		public void Choose(string command)
		{
			// A fresh notification carrying the command is sent to the listeners, so a group menu
			// can route it to its registered model.
			CATMenuNotification n = new CATMenuNotification();
			n.set(null, command);
			sendNotification(n);
		}
	}
}
