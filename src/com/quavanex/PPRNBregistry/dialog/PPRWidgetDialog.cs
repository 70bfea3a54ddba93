/*
 * Abstract base for widget dialogs that plug into the PPR navigator session. Construction starts
 * the session's action and report managers, subscribes to the widget's own destroy notification
 * and announces the widget through the session hookup. Action calls look up the PPR.ActionManager
 * session property and convert string uids to PortalUID before delegating to it. On destroy the
 * widget's close notification goes to its own listeners and through the hookup. The shared focus
 * notification lets a PPRFocusController bring this widget's tab forward.
 */
namespace com.quavanex.PPRNBregistry.dialog
{
	using com.quavanex.PPRNBbase.exception;
	using com.quavanex.PPRNBbase.icon;
	using com.quavanex.PPRNBbase.interfaces;
	using com.quavanex.PPRNBbase.uid;
	using com.quavanex.PPRNBbase.utils;
	using com.quavanex.PPRNBregistry.action;
	using com.quavanex.PPRNBregistry.action.interfaces;
	using com.quavanex.PPRNBregistry.action.model;
	using com.quavanex.PPRNBregistry.action.type;
	using com.quavanex.PPRNBregistry.controler;
	using com.quavanex.PPRNBregistry.dialog.interfaces;
	using com.quavanex.PPRNBregistry.report;
	using com.quavanex.catjdialog;
	using com.quavanex.catjsystem;
	using com.quavanex.catjsystem.catjsymonitor;
	using java.util;
	using com.quavanex.catjdialog.catwidgets.dialog.pkg;


	public abstract class PPRWidgetDialog : CATUserDialog, CATISessionListener, PPRActivateIF, PPRFocusInterface, PPRWidgetDialogIF, PPRWidgetDialogIF2
	{
		private const string COMPONENT_NAME = "PPRWidgetDialog";
		private static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRWidgetDialog));

		/// <summary>
		/// Defaults to true; it is read and written only through isOnTop and setIsOnTop.
		/// </summary>
		private bool _isOnTop = true;
		/// <summary>
		/// Holds the encoded dialog path, computed on the first getWidgetID call.
		/// </summary>
		private string _widgetid = null;
		/// <summary>
		/// Created once per widget and returned by getCloseNotification, so the same object is sent
		/// every time.
		/// </summary>
		private CATNotification _closeNotification = new CATNotification("Close Me");

		/// <summary>
		/// Supplied by subclasses; used for the NLS title and as the widget name in
		/// PPRWidgetDialogContext.
		/// </summary>
		public abstract string getCtrlName();

		public PPRWidgetDialog(CATDialog iParent, string iName, string iFile)
			: base(iParent, iName, iFile)
		{
			// Runs the environment setup on the parent's session, and then registers for that
			// session's events.
			initPPRWidgetEnvironment(iParent.getSession());

			//To get closing event of the session
			iParent.getSession().addSessionListener(this);
		} //Constructor

		/// <summary>
		/// Uses the current session and, unlike the other constructor, does not register as a
		/// session listener.
		/// </summary>
		public PPRWidgetDialog()
		{
			initPPRWidgetEnvironment(CATSession.getCurrentSession());
		} //Constructor

		public virtual CATDialog getContainerWdg() {
			return this;
		}

		private void initPPRWidgetEnvironment(CATSession _session)
		{
			//instanciation of action manager service
			CATServer server = CATServerManager.getServer(_session.getEnv(), "CATPPRNavigator");
			// The server lookup result is only traced and not used further here.
			if(_trace.isTracing(1)) _trace.traceText(">>PPRWidgetDialog<< initPPRWidgetEnvironment server=" + server);

			// Both managers are started before any action call; the action methods below read the
			// PPR.ActionManager session property.
			PPRActionManager.startPPRActionManager(_session);
			PPRReportManager.startPPRReportManager(_session);

			//To get Destroy event of the widget
			addCallback(getDestroyNotification(), this, "onDestroyWidget", null);

			//Switch widget activation
			CATHookup.getHookup(_session).sendNotification(new CATHookupNotification(this));

		} //initPPRWidgetEnvironment

		public virtual string getNLSName()
		{
			if(_trace.isTracing(1)) _trace.traceText(">>PPRWidgetDialog<< getNLSName=" + getNLS("PopupMenuRep.Title", getCtrlName()));
			return getNLS("PopupMenuRep.Title", getCtrlName());
		} //getNLSName()

		/// <summary>
		/// Returning null means no actions; subclasses override these defaults to offer actions.
		/// </summary>
		public virtual ActionDescription[] getSupportedActions() {
			return null;
		} //getSupportedActions()

		public virtual ActionDescription[] getSupportedActions(PortalUID[] uids) {
			return null;
		} //getSupportedActions()

		public virtual ActionDescription[] getLocalActions() {
			return null;
		} //getLocalActions()

		public virtual void activate() {}

		public virtual void activateAgain() {}

		/// <summary>
		/// The path is encoded once and then reused, so a path change after the first call is not
		/// reflected.
		/// </summary>
		public virtual string getWidgetID(){
			if(_widgetid == null)
				_widgetid = EncodeDecodeString.encode(getPath());
			return _widgetid;
		}

		public virtual ActionList[] getActionsList(string uid) {
			CATSession session = getSession();
			if(session != null){
				// When the session holds no action manager, or there is no session, the method
				// returns null.
				PPRActionManager actionManager = (PPRActionManager) session.getProperty("PPR.ActionManager");
				if(actionManager != null){
					return actionManager.getActionsList(PortalUID.getPortalUID(uid));
				}
			}
			return null;
		}

		public virtual string[] getActionsList(string[] uid) {
			CATSession session = getSession();
			if(session != null){
				PPRActionManager actionManager = (PPRActionManager) session.getProperty("PPR.ActionManager");
			}
			return null;
		}

		/// <summary>
		/// Converts each uid string to a PortalUID in the same order; for example {"a","b"} gives a
		/// two-element array. Nothing is fired when uids is null or there is no manager.
		/// </summary>
		public virtual void fireAction(string actionName, string[] uids) {
			CATSession session = getSession();
			if(session != null){
				PPRActionManager actionManager = (PPRActionManager) session.getProperty("PPR.ActionManager");
				if(actionManager != null && uids != null){
					int size = uids.Length;
					PortalUID[] puids = new PortalUID[size];

					for(int i = 0; i < size; i++){
						puids[i] = PortalUID.getPortalUID(uids[i]);
					}
					actionManager.fireAction(CATDocumentManager.getDocumentManager(this), null, actionName, puids);
				}
			}
		}

		public virtual void fireAction(string actionName, string uid) {
			CATSession session = getSession();
			if(session != null){
				PPRActionManager actionManager = (PPRActionManager) session.getProperty("PPR.ActionManager");
				if(actionManager != null){
					actionManager.fireAction(CATDocumentManager.getDocumentManager(this), actionName, PortalUID.getPortalUID(uid));
				}
			}
		}


		/// <summary>
		/// Sends the close notification to local listeners and the hookup first. It then drops the
		/// destroy callback and the session listener so this handler does not run again. Subclasses
		/// react last, through listenDestroyEvent.
		/// </summary>
		public void onDestroyWidget(CATDialog iSource, CATNotification iNotification, object iData) {
			if(_trace.isTracing(1)) _trace.traceText("PPRWidgetDialog onDestroyWidget event");
			processCloseNotification(iSource.getSession());
			removeCallback(getDestroyNotification(), this, "onDestroyWidget", null);
			iSource.getSession().removeSessionListener(this);

			listenDestroyEvent();
		}

		/// <summary>
		/// Hook for subclasses; empty by default.
		/// </summary>
		protected virtual void listenDestroyEvent() {}

		/// <summary>
		/// Stops session events for this widget before unstacking the source's document manager.
		/// </summary>
		public virtual void onClose(CATDialog iSource, CATNotification iNotification, object iData)
		{
			iSource.getSession().removeSessionListener(this);
			CATDocumentManager.getDocumentManager(iSource).unstack();
		} //onClose

		public virtual void close(CATSession session)
		{
			if(_trace.isTracing(1)) _trace.traceText(">>PPRWidgetDialog<< close");

			try {
				// A CATPPRCtrlError from the LogoutSession process is ignored so the close
				// notification below is still sent; any other exception skips it.
				PPREngineControler.getPPRWSEngine().executeProcess(session, null, "LogoutSession", null);
			} catch (CATPPRCtrlError) {
			}
			sendNotification(_closeNotification);
		} //close

		public virtual CATNotification getFocusNotification(){
			return PPRFocusInterface.focusNotification;
		}

		/**
		 * Change the current tab if nothing displayed
		 */
		public virtual void processFocusNotification(){
			// When show() returns false, this sends the shared focus notification; a
			// PPRFocusController maps it to this widget's tab and selects that tab.
			if(!show())
				sendNotification(PPRFocusInterface.focusNotification);
		}


		public virtual CATNotification getCloseNotification(){
			return _closeNotification;
		}

		public virtual void processCloseNotification(){
			processCloseNotification(null);
		}

		/// <summary>
		/// Without a session only local listeners get the notification; with one, it is also
		/// broadcast through the session hookup.
		/// </summary>
		public virtual void processCloseNotification(CATSession iSession){
			sendNotification(_closeNotification);
			if(iSession != null)
				CATHookup.getHookup(iSession).sendNotification(_closeNotification);
		}

		public virtual bool isOnTop() {
			return _isOnTop;
		}

		public virtual void setIsOnTop(bool isOnTop) {
			_isOnTop = isOnTop;
		}


		public virtual PPRWidgetDialogContextIF getWidgetContext() {
			// Returns a new context on each call; its id and name are copied when it is built.
			return new PPRWidgetDialogContext(this);
		}

	} //PPRWidgetDialog
}
