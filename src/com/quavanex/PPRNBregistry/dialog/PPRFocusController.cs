/*
 * Keeps a tab page's selected tab in step with focus requests from the widgets inside its tabs. On
 * creation the controller finds the first CATTabPage under the source dialog by a depth-first
 * search and listens for new children on it. It then maps each tab's first PPRFocusInterface
 * descendant to that tab in _focusProviders. When a provider sends its focus notification,
 * onFocusRequired looks up the tab and selects it by name. Rebuilding through initEAppsGroup
 * detaches the new-child and focus callbacks before clearing; closing detaches the new-child
 * callback and destroys the tab page.
 */
namespace com.quavanex.PPRNBregistry.dialog
{
	using com.quavanex.PPRNBbase.exception;
	using com.quavanex.PPRNBbase.uid;
	using com.quavanex.PPRNBregistry.dialog.interfaces;
	using com.quavanex.catjdialog;
	using com.quavanex.catjsystem;
	using com.quavanex.catjsystem.catjsymonitor;
	using java.lang;
	using java.util;

	public partial class PPRFocusController : CATUserDialog, CATISessionListener
	{
		private const string COMPONENT_NAME = "PPREAppsGroup";
		private static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRFocusController));
		public CATTabPage mainTabPage;
		/// <summary>
		/// Maps each focus provider (key) to the tab frame that contains it; created lazily when
		/// the first provider is found, so it is null until then and again after close.
		/// </summary>
		private Hashtable _focusProviders;
		/// <summary>
		/// Written only by setSettingsPath and read only by its getter in this class.
		/// </summary>
		private string _settingsPath;

		public PPRFocusController(CATDialog iParent, string iName)
			: base(iParent, iName, "PPREAppsGroup")
		{
			_focusProviders = null;
			_settingsPath = null;
		} //constructor

		public PPRFocusController()
		{
			_focusProviders = null;
			_settingsPath = null;
		}

		public virtual void onCreate(CATDialog iSource, CATNotification iNotification, object iData)
		{
			// Registers this controller as a session listener; close(CATSession) is the listener
			// method implemented here.
			iSource.getSession().addSessionListener(this);
			// On a first creation mainTabPage is usually still null, so this call does nothing; it
			// only rebuilds when a tab page was already assigned.
			initEAppsGroup(iSource.getSession());
			try
			{
				// Searches depth-first from the source dialog for the first CATTabPage, but only
				// if none was assigned already.
				if(mainTabPage == null) mainTabPage = getMainTabPage(iSource);
				_trace.traceText("_mainTabPage=" + mainTabPage);
				if(mainTabPage != null)
				{
					// Watches for tabs added later so that their focus providers get registered
					// too.
					mainTabPage.addCallback(mainTabPage.getNewChildNotification(), this, "onNewChild", null);
					initFocusProviders();
				}
			}
			catch (global::System.Exception exc){
				// Any failure while wiring is printed and swallowed, so creation still completes
				// with the controller only partly set up.
				java.lang.Throwable exception = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(exc);
				exception.printStackTrace();
			}

		} //onCreate

		/// <summary>
		/// Removes the new-child callback first so that clearing and rebuilding the tabs does not
		/// trigger onNewChild for each change. The callback is put back afterwards and providers
		/// are rescanned once. Does nothing when there is no tab page.
		/// </summary>
		private void initEAppsGroup(CATSession session)
		{
			if(mainTabPage != null)
			{
				mainTabPage.removeCallback(mainTabPage.getNewChildNotification(), this, "onNewChild", null);
				cleanupFocusProviders();
				clearMainTabPage();
				buildExplorerTabs(session);
				mainTabPage.addCallback(mainTabPage.getNewChildNotification(), this, "onNewChild", null);
				initFocusProviders();
			}
		}//initEAppsGroup

		/// <summary>
		/// Unlike initEAppsGroup, this does not call cleanupFocusProviders; the map is just emptied
		/// and released after the tab page is destroyed.
		/// </summary>
		public virtual void close(CATSession session)
		{
			if(mainTabPage != null)
			{
				mainTabPage.removeCallback(mainTabPage.getNewChildNotification(), this, "onNewChild", null);
				_trace.traceText("Close session event");
				mainTabPage.requestDestruction();
			}
			mainTabPage = null;
			if(_focusProviders != null) _focusProviders.clear();
			_focusProviders = null;
		}//close

		public virtual void setSettingsPath(string settingsPath)
		{
			_trace.traceText("****************** setDirectory="+settingsPath);
			_settingsPath = settingsPath;
			// Uses this dialog's own session when it has one, and otherwise the current session.
			if(getSession() != null)
				initEAppsGroup(getSession());
			else
				initEAppsGroup(CATSession.getCurrentSession());
		}

		public virtual string getSettingsPath()
		{
			_trace.traceText("****************** getSettingsPath="+_settingsPath);
			return _settingsPath;
		}

		private void clearMainTabPage()
		{
			// Removes each tab by the name that getTabs yields for it.
			Enumeration enumeration = mainTabPage.getTabs();
			if(enumeration != null)
				while(enumeration.hasMoreElements())
					mainTabPage.removeAndDestroyTab( ((string)enumeration.nextElement()));
		}

		/// <summary>
		/// Each new child triggers a full rescan rather than registering only the new tab, so every
		/// existing provider is unhooked and hooked again.
		/// </summary>
		public virtual void onNewChild(CATDialog iSource, CATNotification iNotification, object iData)
		{
			initFocusProviders();
		}

		public virtual void onFocusRequired(CATDialog iSource, CATNotification iNotification, object iData)
		{
			// The key is the provider that sent the notification and the value is its tab frame,
			// whose name selects the tab. A source that is not in the map gives null, and the
			// selection does not change.
			CATDialog tabFrame = (CATDialog)_focusProviders.@get(iSource);
			_trace.traceText("PPRFocusController onFocusRequired.iSource="+iSource);
			_trace.traceText("PPRFocusController onFocusRequired.tabFrame="+tabFrame);
			if (tabFrame != null)
				mainTabPage.setSelection(tabFrame.getName());
		}

		/// <summary>
		/// Clears old registrations, then treats each direct child of the tab page as a tab frame.
		/// For each one it finds the first PPRFocusInterface, the frame itself included, subscribes
		/// to its focus notification and records it. Frames without a provider are skipped, and
		/// each frame contributes at most one provider.
		/// </summary>
		private void initFocusProviders()
		{
			if(mainTabPage != null)
			{
				cleanupFocusProviders();
				Enumeration children = mainTabPage.getChildren();
				if(children != null)
				{
					CATDialog tabFrame = null;
					PPRFocusInterface focusProvider = null;
					while (children.hasMoreElements())
					{
						tabFrame = (CATDialog)children.nextElement();
						_trace.traceText("PPRFocusController initFocusProviders.tabFrame="+tabFrame);
						focusProvider = com.quavanex.PPRNBregistry.dialog.PPRFocusController.getMainWidgetDialog(tabFrame);
						_trace.traceText("PPRFocusController initFocusProviders.focusProvider="+focusProvider);
						if (focusProvider != null)
						{
							focusProvider.addCallback(focusProvider.getFocusNotification(), this, "onFocusRequired", null);
							if(_focusProviders == null) _focusProviders = new Hashtable();
							_focusProviders.put(focusProvider, tabFrame);
						}
					}
				}
			}
		}

		/// <summary>
		/// Unsubscribes every registered provider before the map is emptied, so a rescan does not
		/// stack up duplicate onFocusRequired callbacks.
		/// </summary>
		private void cleanupFocusProviders()
		{
			if(_focusProviders != null)
			{
				PPRFocusInterface focusProvider = null;
				Enumeration e = _focusProviders.keys();
				while (e.hasMoreElements())
				{
					focusProvider = (PPRFocusInterface)e.nextElement();
					focusProvider.removeCallback(focusProvider.getFocusNotification(), this, "onFocusRequired", null);
				}
				_focusProviders.clear();
			}
		}

		public static CATTabPage getMainTabPage(CATDialog iDialog)
		{
			return (CATTabPage) getMainDialogInstanceOf(iDialog, "com.quavanex.catjdialog.CATTabPage");
		}

		public static PPRFocusInterface getMainWidgetDialog(CATDialog iDialog)
		{
			return (PPRFocusInterface) getMainDialogInstanceOf(iDialog, "com.quavanex.PPRNBregistry.dialog.interfaces.PPRFocusInterface");
		}

		/// <summary>
		/// Resolves the class by name through reflection; an unknown name prints the stack trace
		/// and yields null instead of throwing.
		/// </summary>
		public static CATDialog getMainDialogInstanceOf(CATDialog iDialog, string className)
		{
			CATDialog retDialog = null;
			try
			{
				Class searchedClass = Class.forName(className);
				retDialog = getMainDialogInstanceOf(iDialog,searchedClass);
			}
			catch(ClassNotFoundException exc)
			{
				exc.printStackTrace();
			}
			return retDialog;
		}

		/// <summary>
		/// Uses pre-order search: if the dialog itself matches it is returned, and otherwise its
		/// children are searched in order.
		/// </summary>
		public static CATDialog getMainDialogInstanceOf(CATDialog iDialog, Class searchedClass)
		{
			CATDialog retDialog = null;
			if(searchedClass.isInstance(iDialog))
				retDialog = iDialog;
			else
				retDialog = getMainDialogInstanceOf(iDialog.getChildren(),searchedClass);
			return retDialog;
		}

		/// <summary>
		/// Stops at the first match. Each child is tested, and if it does not match, its whole
		/// subtree is searched before the next sibling. For children [A, B] where only a child of B
		/// matches, all of A's subtree is searched first, then B, and then B's child is returned. A
		/// null or empty enumeration gives null.
		/// </summary>
		private static CATDialog getMainDialogInstanceOf(Enumeration iDialogs, Class searchedClass)
		{
			CATDialog retDialog = null;
			if( iDialogs != null  && iDialogs.hasMoreElements())
				while( iDialogs.hasMoreElements() && retDialog == null)
				{
					CATDialog child = (CATDialog) iDialogs.nextElement();
					_trace.traceText("child=" + child);
					if (searchedClass.isInstance(child))
						retDialog = child;
					else
						retDialog = getMainDialogInstanceOf(child.getChildren(), searchedClass);
				}
			return retDialog;
		}

	} //PPRFocusController
}
