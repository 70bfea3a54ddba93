// Stand-in of the CATIA Java platform: com.quavanex.catjdialog (dialogs, notifications, callbacks, menus,
// tables, document managers, the session hookup), only what the project calls. What the platform would
// show a user (a message box, a stacked command, a URL) is printed on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using com.quavanex.catjsystem;

namespace com.quavanex.catjdialog
{
	/// <summary>A notification; platform notifications match by reference unless their class says otherwise.</summary>
	public class CATNotification
	{
		private readonly string _description;

		public CATNotification(string description) { _description = description; }

		public override string ToString() { return GetType().Name + "[" + _description + "]"; }
	}

	/// <summary>A menu command notification; any two of the same class match.</summary>
	public class CATMenuNotification : CATNotification
	{
		private object _context;
		private string _command;

		public CATMenuNotification() : base("Menu") { }

		public CATMenuNotification(string description) : base(description) { }

		public virtual void set(object context, string command)
		{
			_context = context;
			_command = command;
		}

		public virtual string getCommand() { return _command; }

		public virtual object getContext() { return _context; }

		public override bool Equals(object obj) { return obj != null && obj.GetType() == GetType(); }

		public override int GetHashCode() { return GetType().GetHashCode(); }
	}

	public class CATToolbarCommandNotification : CATMenuNotification
	{
		public CATToolbarCommandNotification() : base("Toolbar command") { }
	}

	/// <summary>Announces an object on the session hookup; any two match.</summary>
	public class CATHookupNotification : CATNotification
	{
		private readonly object _object;

		public CATHookupNotification(object o) : base("Hookup") { _object = o; }

		public virtual object getObject() { return _object; }

		public override bool Equals(object obj) { return obj != null && obj.GetType() == GetType(); }

		public override int GetHashCode() { return GetType().GetHashCode(); }
	}

	public interface CATCallbackSource
	{
		void addCallback(CATNotification iNotification, object iListener, string iMethod, object iData);

		void removeCallback(CATNotification iNotification, object iListener, string iMethod, object iData);
	}

	public interface CATIMenuProvider : CATCallbackSource
	{
		CATMenuNotification getMenuNotification();
	}

	public interface CATIToolbarHolder : CATCallbackSource
	{
		CATNotification getToolbarNotification();
	}

	public interface CATMenuModel
	{
		string getItemIcon(string iCommandID, object iContext);
		string getItemLabel(string iCommandID, object iContext);
		java.util.Enumeration getItems(string iCommandID, object iContext);
		bool isSubMenu(string iCommandID, object iContext);
		bool isCheckBox(string iCommandID, object iContext);
		bool isChecked(string iCommandID, object iContext);
	}

	public interface CATMenuModelDisabledEx
	{
		bool isDisabled(string iCommandID, object iContext);
	}

	/// <summary>
	/// A dialog of a session: parent, children, name and path, catalog texts, and callbacks: sendNotification(n)
	/// calls listener.method(this, n, data) for every registration whose notification equals n.
	/// </summary>
	public class CATDialog : CATCallbackSource
	{
		private sealed class Registration
		{
			internal CATNotification notification;
			internal object listener;
			internal string method;
			internal object data;
		}

		private readonly CATDialog _parent;
		private readonly string _name;
		private readonly CATSession _session;
		private readonly java.util.Vector _children = new java.util.Vector();
		private readonly List<Registration> _callbacks = new List<Registration>();
		private readonly CATNotification _destroyNotification = new CATNotification("Destroy");
		internal readonly CATNotification _userEvent = new CATNotification("User event");

		public CATDialog(CATDialog iParent, string iName)
		{
			_parent = iParent;
			_name = iName;
			_session = iParent != null ? iParent.getSession() : CATSession.getCurrentSession();
			if (iParent != null) iParent.childAdded(this);
		}

		/// <summary>A top dialog of the session.</summary>
		protected CATDialog(CATSession iSession, string iName)
		{
			_name = iName;
			_session = iSession;
		}

		internal virtual void childAdded(CATDialog child) { _children.addElement(child); }

		public virtual CATSession getSession() { return _session; }

		public virtual CATDialog getParent() { return _parent; }

		public virtual java.util.Enumeration getChildren() { return _children.elements(); }

		public virtual string getName() { return _name; }

		public virtual string getPath() { return (_parent != null ? _parent.getPath() : "") + "/" + _name; }

		/// <summary>The catalog of the nearest user dialog.</summary>
		internal virtual string getCatalogName() { return _parent != null ? _parent.getCatalogName() : null; }

		/// <summary>The text of the key in the dialog's catalog, else the default.</summary>
		public virtual string getNLS(string key, string defaultValue)
		{
			string text = _session != null ? _session.getMessageCatalog().get(getCatalogName(), key) : null;
			return text ?? defaultValue;
		}

		public virtual void addCallback(CATNotification iNotification, object iListener, string iMethod, object iData)
		{
			lock (_callbacks)
				_callbacks.Add(new Registration { notification = iNotification, listener = iListener, method = iMethod, data = iData });
		}

		public virtual void removeCallback(CATNotification iNotification, object iListener, string iMethod, object iData)
		{
			lock (_callbacks)
				_callbacks.RemoveAll(r => Equals(r.notification, iNotification) && r.listener == iListener && r.method == iMethod && Equals(r.data, iData));
		}

		public virtual void sendNotification(CATNotification iNotification)
		{
			Registration[] registrations;
			lock (_callbacks) registrations = _callbacks.ToArray();
			foreach (Registration r in registrations)
				if (r.notification.Equals(iNotification)) invoke(r.listener, r.method, this, iNotification, r.data);
		}

		/// <summary>Calls listener.method(source, notification, data) by reflection.</summary>
		internal static void invoke(object listener, string method, CATDialog source, CATNotification notification, object data)
		{
			MethodInfo m = listener.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new[] { typeof(CATDialog), typeof(CATNotification), typeof(object) }, null);
			if (m == null) throw new MissingMethodException(listener.GetType().FullName, method);
			try
			{
				m.Invoke(listener, new[] { source, notification, data });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		public virtual CATNotification getDestroyNotification() { return _destroyNotification; }

		/// <summary>Destroys the children, then the dialog: its destroy notification is sent and it leaves its parent.</summary>
		public virtual void requestDestruction()
		{
			for (java.util.Enumeration e = getChildren(); e.hasMoreElements();) ((CATDialog)e.nextElement()).requestDestruction();
			sendNotification(_destroyNotification);
			if (_parent != null) _parent._children.removeElement(this);
		}

		/// <summary>Shows the dialog; true when it is displayed (inside a tab page, only the selected tab is).</summary>
		public virtual bool show()
		{
			for (CATDialog child = this, parent = _parent; parent != null; child = parent, parent = parent._parent)
				if (parent is CATTabPage tabs && !child.getName().Equals(tabs.getSelection())) return false;
			return true;
		}

		public override string ToString() { return GetType().Name + "[" + getPath() + "]"; }
	}

	/// <summary>
	/// A dialog built from its view &lt;CATInstallPath&gt;/resources/dialog/&lt;file&gt;.xml:
	/// &lt;Dialog create="method"&gt;&lt;Control name=".." class="full class name" [view=".."] [model=".." command="method"]
	/// [activate="method"] [select="method"]/&gt;...&lt;/Dialog&gt;.
	/// Each control is created (nested controls inside it) and set in the dialog's public field of its name;
	/// a toolbar gets its menu model and its command callback, a button its activate callback, a table its
	/// select callback; the create callback of a dialog runs when the platform has created it (from a view
	/// or a stacked command).
	/// </summary>
	public class CATUserDialog : CATDialog
	{
		private readonly string _view;
		private string _createMethod;

		public CATUserDialog() : base(CATSession.getCurrentSession(), null) { }

		public CATUserDialog(CATDialog iParent, string iName, string iFile) : base(iParent, iName)
		{
			_view = iFile;
			if (iFile == null) return;
			string file = viewFile(getSession(), iFile);
			if (file == null) throw new java.io.IOException("no view " + iFile);
			CATXMLNode view = CATXMLNode.createNode(new java.io.File(file));
			_createMethod = view.getAttributeValue("create");
			buildControls(this, view);
		}

		internal static string viewFile(CATSession session, string view)
		{
			object file = CATUtilities.searchFile(session.getEnv().getValue("CATInstallPath", null), "resources/dialog/" + view + ".xml");
			return file == null ? null : ((java.io.File)file).getPath();
		}

		internal override string getCatalogName() { return _view ?? GetType().Name; }

		public override string getName() { return base.getName() ?? GetType().Name; }

		private void buildControls(CATDialog parent, CATXMLNode node)
		{
			for (java.util.Enumeration e = node.getChildren(); e.hasMoreElements();)
			{
				CATXMLNode control = (CATXMLNode)e.nextElement();
				if (!control.tagIs("Control")) continue;
				string name = control.getAttributeValue("name");
				string view = control.getAttributeValue("view");
				CATDialog dialog = create(java.lang.Class.forName(control.getAttributeValue("class")).netType(), parent, name, view);
				FieldInfo field = GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public);
				if (field != null && field.FieldType.IsInstanceOfType(dialog)) field.SetValue(this, dialog);
				if (dialog is CATToolbar toolbar)
				{
					string model = control.getAttributeValue("model");
					if (model != null) toolbar._model = (CATMenuModel)java.lang.Class.forName(model).newInstance();
					string command = control.getAttributeValue("command");
					if (command != null) toolbar.addCallback(toolbar.getCommandNotification(), this, command, null);
				}
				foreach (string userEvent in new[] { "activate", "select" })
					if (control.getAttributeValue(userEvent) != null) dialog.addCallback(dialog._userEvent, this, control.getAttributeValue(userEvent), null);
				buildControls(dialog, control);
			}
		}

		/// <summary>Creates a dialog of the class with (parent, name, view), else (parent, name), and runs its create callback.</summary>
		internal static CATDialog create(Type type, CATDialog parent, string name, string view)
		{
			bool withView = view != null && type.GetConstructor(new[] { typeof(CATDialog), typeof(string), typeof(string) }) != null;
			object[] args = withView ? new object[] { parent, name, view } : new object[] { parent, name };
			CATDialog dialog;
			try
			{
				dialog = (CATDialog)Activator.CreateInstance(type, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (dialog is CATUserDialog user && user._createMethod != null)
				invoke(user, user._createMethod, user, new CATNotification("Create"), null);
			return dialog;
		}
	}

	/// <summary>The top dialog of a page: message boxes and the stack of commands.</summary>
	public class CATDocumentManager : CATDialog
	{
		private static int _pages;
		private readonly string _pageID = "page" + System.Threading.Interlocked.Increment(ref _pages);
		private readonly Stack<string> _commands = new Stack<string>();

		public CATDocumentManager(CATSession iSession, string iName) : base(iSession, iName) { }

		/// <summary>The document manager of the dialog's page; null for no dialog.</summary>
		public static CATDocumentManager getDocumentManager(CATDialog iDialog)
		{
			CATDialog d = iDialog;
			while (d != null && !(d is CATDocumentManager)) d = d.getParent();
			return (CATDocumentManager)d;
		}

		public virtual int MessageBox(string iTitle, string iMessage, int iStyle)
		{
			Console.WriteLine("MessageBox [" + iTitle + "] " + iMessage);
			return 1;
		}

		public virtual void openURL(string iURL) { Console.WriteLine("Open URL " + iURL); }

		public virtual void setStatusMessage(string iMessage) { Console.WriteLine("Status " + iMessage); }

		/// <summary>Stacks a command; a command with a view (whose root may name its class) opens as a dialog.</summary>
		public virtual void stack(string iCommand, object iInput)
		{
			_commands.Push(iCommand);
			Console.WriteLine("Stack command " + iCommand + (iInput != null ? " " + string.Join(" ", toStrings(iInput)) : ""));
			string file = CATUserDialog.viewFile(getSession(), iCommand);
			if (file != null)
			{
				string className = CATXMLNode.createNode(new java.io.File(file)).getAttr("class", typeof(CATUserDialog).FullName);
				CATUserDialog.create(java.lang.Class.forName(className).netType(), this, iCommand, iCommand);
			}
		}

		private static IEnumerable<string> toStrings(object input)
		{
			if (input is Array array) foreach (object o in array) yield return o == null ? "null" : o.ToString();
			else yield return input.ToString();
		}

		/// <summary>Closes the last stacked command and its dialog.</summary>
		public virtual void unstack()
		{
			if (_commands.Count == 0) return;
			string command = _commands.Pop();
			Console.WriteLine("Unstack command " + command);
			for (java.util.Enumeration e = getChildren(); e.hasMoreElements();)
			{
				CATDialog child = (CATDialog)e.nextElement();
				if (command.Equals(child.getName())) child.requestDestruction();
			}
		}

		public virtual string _internalGetPageID() { return _pageID; }
	}

	public static class CATPrivate
	{
		/// <summary>The document manager of the page holding the dialog.</summary>
		public static CATDocumentManager getTopDocMgr(CATDialog iDialog)
		{
			CATDocumentManager doc = CATDocumentManager.getDocumentManager(iDialog);
			for (CATDocumentManager up = doc; up != null; up = CATDocumentManager.getDocumentManager(up.getParent())) doc = up;
			return doc;
		}

		public static bool areInSamePage(CATDialog iDialog1, CATDialog iDialog2)
		{
			CATDocumentManager doc = getTopDocMgr(iDialog1);
			return doc != null && doc == getTopDocMgr(iDialog2);
		}
	}

	/// <summary>The hookup of a session: objects announce themselves on it.</summary>
	public class CATHookup : CATDialog
	{
		private static readonly ConditionalWeakTable<CATSession, CATHookup> _hookups = new ConditionalWeakTable<CATSession, CATHookup>();

		private CATHookup(CATSession iSession) : base(iSession, "Hookup") { }

		public static CATHookup getHookup(CATSession iSession) { return _hookups.GetValue(iSession, s => new CATHookup(s)); }
	}

	/// <summary>The kind of a session, from the environment variable CATSessionType (2 is a portlet session).</summary>
	public class CATSessionManager
	{
		private readonly CATSession _session;

		private CATSessionManager(CATSession iSession) { _session = iSession; }

		public static CATSessionManager getSessionManager(CATSession iSession) { return new CATSessionManager(iSession); }

		public virtual int getSessionType() { return int.Parse(_session.getEnv().getValue("CATSessionType", "1")); }
	}

	public class CATToolbar : CATDialog
	{
		private readonly CATToolbarCommandNotification _commandNotification = new CATToolbarCommandNotification();
		internal CATMenuModel _model;

		public CATToolbar(CATDialog iParent, string iName) : base(iParent, iName) { }

		public virtual CATToolbarCommandNotification getCommandNotification() { return _commandNotification; }
	}

	/// <summary>A table showing the keys of its key model; an advanced filter editor is a dialog opened under it.</summary>
	public class CATTable : CATDialog
	{
		private CATKeyTableModel _model;
		private string[] _selectedKeys;
		private string _filterValue;

		public CATTable(CATDialog iParent, string iName) : base(iParent, iName) { }

		public virtual void setModel(CATKeyTableModel iModel)
		{
			_model = iModel;
			iModel._table = this;
			iModel.refreshContent();
		}

		public virtual CATKeyTableModel getKeyModel() { return _model; }

		public virtual string[] getSelectedKeys() { return _selectedKeys; }

		public virtual void setSelectedKeys(string[] iKeys) { _selectedKeys = iKeys; }

		/// <summary>The user selects rows: the selection changes and the select callback runs.</summary>
		public virtual void select(string[] iKeys)
		{
			_selectedKeys = iKeys;
			sendNotification(_userEvent);
		}

		/// <summary>Keeps the selected keys the model still has.</summary>
		internal void refresh()
		{
			if (_selectedKeys == null) return;
			string[] keys = new string[_model.getKeyCount()];
			_model.getKeys(0, keys);
			_selectedKeys = Array.FindAll(_selectedKeys, k => Array.IndexOf(keys, k) >= 0);
		}

		private static CATTable editedTable(CATDialog iFrom)
		{
			CATDialog d = iFrom;
			while (d != null && !(d is CATTable)) d = d.getParent();
			return (CATTable)d;
		}

		public static CATTable advEditorGetTable(CATDialog iFrom) { return editedTable(iFrom); }

		public static string advEditorGetCurFilterValue(CATDialog iFrom)
		{
			CATTable table = editedTable(iFrom);
			return table != null ? table._filterValue : null;
		}

		public static void advEditorSetFilterValue(CATDialog iFrom, string iFilter)
		{
			CATTable table = editedTable(iFrom);
			if (table != null) table._filterValue = iFilter;
		}
	}

	/// <summary>The rows of a table by key; refreshContent makes the table read them again.</summary>
	public abstract class CATKeyTableModel
	{
		internal CATTable _table;

		public abstract int getKeyCount();
		public abstract void getKeys(int iOffset, string[] oKeys);
		public abstract int getColumnCount();
		public abstract int getType(string iKey, int iColumn);
		public abstract string getImage(string iKey, int iColumn);
		public abstract string getColumnTitle(int iColumn);
		public abstract string getCell(string iKey, int iColumn);

		public virtual void refreshContent()
		{
			if (_table != null) _table.refresh();
		}
	}

	/// <summary>Tabs: its children, one of them selected; adding a child sends the new-child notification.</summary>
	public class CATTabPage : CATDialog
	{
		private readonly CATNotification _newChildNotification = new CATNotification("New child");
		private string _selection;

		public CATTabPage(CATDialog iParent, string iName) : base(iParent, iName) { }

		internal override void childAdded(CATDialog child)
		{
			base.childAdded(child);
			if (_selection == null) _selection = child.getName();
			sendNotification(_newChildNotification);
		}

		public virtual CATNotification getNewChildNotification() { return _newChildNotification; }

		public virtual java.util.Enumeration getTabs()
		{
			java.util.Vector names = new java.util.Vector();
			for (java.util.Enumeration e = getChildren(); e.hasMoreElements();) names.addElement(((CATDialog)e.nextElement()).getName());
			return names.elements();
		}

		public virtual void removeAndDestroyTab(string iName)
		{
			for (java.util.Enumeration e = getChildren(); e.hasMoreElements();)
			{
				CATDialog tab = (CATDialog)e.nextElement();
				if (tab.getName().Equals(iName)) tab.requestDestruction();
			}
			if (iName.Equals(_selection)) _selection = null;
		}

		public virtual void setSelection(string iName) { _selection = iName; }

		internal string getSelection() { return _selection; }
	}

	public class CATTextField : CATDialog
	{
		private string _text = "";

		public CATTextField(CATDialog iParent, string iName) : base(iParent, iName) { }

		public virtual string getText() { return _text; }

		public virtual void setText(string iText) { _text = iText ?? ""; }
	}

	public class CATButton : CATDialog
	{
		public CATButton(CATDialog iParent, string iName) : base(iParent, iName) { }

		/// <summary>The user pushes the button: its activate callback runs.</summary>
		public virtual void push() { sendNotification(_userEvent); }
	}

	/// <summary>The settings panel: submit (the user's OK) runs the after-submit registrations.</summary>
	public class CATOptionPanel : CATDialog
	{
		private readonly List<object[]> _afterSubmit = new List<object[]>();

		public CATOptionPanel(CATDialog iParent, string iName) : base(iParent, iName) { }

		public virtual void registerToAfterSubmit(string iName, object iListener, string iMethod, object iData)
		{
			_afterSubmit.Add(new[] { iName, iListener, iMethod, iData });
		}

		public virtual void unRegisterToAfterSubmit(string iName, object iListener, string iMethod, object iData)
		{
			_afterSubmit.RemoveAll(r => Equals(r[0], iName) && r[1] == iListener && Equals(r[2], iMethod));
		}

		public virtual void submit()
		{
			foreach (object[] r in _afterSubmit.ToArray()) invoke(r[1], (string)r[2], this, new CATNotification("After submit"), r[3]);
		}
	}
}

namespace com.quavanex.catjdialog.catwidgets.dialog.pkg
{
	public static class EncodeDecodeString
	{
		/// <summary>Encodes a text (a dialog path) so that it holds no separator.</summary>
		public static string encode(string text) { return Uri.EscapeDataString(text); }
	}
}
