// The host example: it does the CATIA platform's part (environment, session, servers, a toolbar)
// and prints what the action registry offers on the given objects.
using System;
using System.Collections.Generic;
using System.IO;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.model;

static class Program
{
	static int Main(string[] args)
	{
		List<string> rest = new List<string>(args);
		string install = null;
		// The option is taken only when it comes first and has a value after it; "--install" alone
		// leaves one argument, so the usage check below rejects it.
		if (rest.Count > 1 && rest[0] == "--install")
		{
			install = Path.GetFullPath(rest[1]);
			rest.RemoveRange(0, 2);
		}
		// After the option is removed, a settings folder, a user and at least one UID must remain:
		// "example s u X" gives three and passes.
		if (rest.Count < 3)
		{
			Console.Error.WriteLine("usage: example [--install <folder>] <settings folder> <user> <uid> [<uid>...]");
			return 2;
		}
		// Without the option, the install folder is searched for upward from the executable's
		// folder.
		install ??= findRepositoryRoot();
		string settings = Path.GetFullPath(rest[0]);
		Directory.CreateDirectory(settings);

		// The platform's environment and the user's session.
		string envFile = Path.Combine(settings, "example.env");
		// The environment file is rewritten on every run and points the persistency connection at
		// a database inside the settings folder, through the PPRPersistencyConnection variable.
		File.WriteAllLines(envFile, new[] {
			"CATInstallPath=" + install,
			"CATUserSettingPath=" + settings,
			"PPRPersistencyConnection=" + Path.Combine(settings, "PPRNavigator.db") });
		CATEnvironment env = new CATEnvironment(envFile);
		CATSession session = new CATSession(env, rest[1]);

		// The servers the project declares.
		java.util.Properties servers = new java.util.Properties();
		// Only the keys of the properties file are used: each key is looked up through
		// CATServerManager, and the runtime type of the server is printed.
		servers.load(new java.io.StringReader(File.ReadAllText(Path.Combine(install, "resources", "CATServers.properties"))));
		for (java.util.Enumeration e = servers.keys(); e.hasMoreElements();)
		{
			string name = (string)e.nextElement();
			Console.WriteLine("Server " + name + ": " + CATServerManager.getServer(env, name).GetType().FullName);
		}

		// A page with a toolbar showing the registry's menu model for the objects.
		List<PortalUID> uids = new List<PortalUID>();
		foreach (string text in rest.GetRange(2, rest.Count - 2))
		{
			PortalUID uid = PortalUIDServices.convertToUID(text);
			// One unreadable UID stops the run with exit code 2 before any toolbar is built.
			if (uid == null)
			{
				Console.Error.WriteLine("not a UID: " + text);
				return 2;
			}
			uids.Add(uid);
		}
		CATToolbar toolbar = new CATToolbar(new CATDocumentManager(session, "Root"), "Actions");
		ActionMenuModel model = new ActionMenuModel(toolbar, null, ActionMenuModel.BOTH);
		model.setObjectUID(session, uids.ToArray());

		Console.WriteLine("Actions on " + string.Join(", ", uids) + ":");
		// The result counts only top-level items, since the recursive calls' counts are dropped;
		// zero items prints the "none" line.
		if (print(model, null, toolbar, "  ") == 0)
			Console.WriteLine("  none: no widget or action adapter offers an action on these objects");
		session.close();
		return 0;
	}

	/// <summary>
	/// A null menu asks for the top level; each submenu is printed by recursion, indented two more
	/// spaces.
	/// </summary>
	static int print(ActionMenuModel model, string menu, CATDialog context, string indent)
	{
		int count = 0;
		for (java.util.Enumeration items = model.getItems(menu, context); items.hasMoreElements(); count++)
		{
			string item = (string)items.nextElement();
			Console.WriteLine(indent + model.getItemLabel(item, context) + "  [" + (model.getItemIcon(item, context) ?? "no icon") + "]"
				+ (model.isDisabled(item, context) ? " (disabled)" : "") + "  " + item);
			if (model.isSubMenu(item, context)) print(model, item, context, indent + "  ");
		}
		return count;
	}

	static string findRepositoryRoot()
	{
		// The search walks from AppContext.BaseDirectory up to the drive root and stops at the
		// first folder that holds resources/CATServers.properties; if none does, the current
		// directory is used and the servers file is then read from there.
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (File.Exists(Path.Combine(dir.FullName, "resources", "CATServers.properties"))) return dir.FullName;
		return Directory.GetCurrentDirectory();
	}
}
