/*
 * Builds the command list of a menu or toolbar from actions that a session action manager returns
 * for a selection of objects, and runs the chosen action when an entry is clicked. A selection set
 * through setObjectUID or setMenuContentFor fills two sources: actionsList, whose entries are
 * widget listener lists, and actionsSet, whose rows pair an adapter with an action rep. getItems
 * turns both sources into command ids made of a prefix constant followed by a listener id or by
 * "adapter_rep". findCommand and the label, icon and enablement callbacks parse those ids back to
 * their source entries. The menu, graph menu or toolbar callbacks registered by setInContainer
 * send clicked ids to launchAction, which parses them the same way. The lists must be loaded
 * before the container asks for items or fires a command, because every lookup reads the lists
 * stored by the last setMenuContentFor call.
 */
using System;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsysetting;
using com.ms.vjsharp.cor;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.action.type;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.dialog.interfaces;
using com.quavanex.PPRNBregistry.services.query;

namespace com.quavanex.PPRNBregistry.action.model
{
	///---------------------------------------------------------------------
	/// ActionMenuModel :
	/// Modele de menu. 
	/// Le modele est initialise a partir du registre et d un selecteur et
	/// on l associe a un menu (CATMenu) ou a une toolbar (CATToolbar).
	///---------------------------------------------------------------------
	/// Usage : 
	/// l evenement peut etre soit un evenement de clic menu (CATMenuNotification)
	/// soit un evenement de clic sur icone de toolbar (CATToolbarCommandNotification)
	/// dont il faut tester le type lors de la recuperation de la donnee
	///
	///  1 - menu 
	///	catmenu.notifyOnEvent(CATNotification.getMenuNotification(), ms1, "monCallback");
	///
	///  2 - toolbar 
	///	cattoolbar.notifyOnEvent(CATNotification.getCommandNotification(), ms1, "monCallback");
	///	  if ( iNotification.getType().isTypeOf( CATToolbarCommandNotification.getCommandNotification() ) )
	///	  {
	///	    CATToolbarCommandNotification notif = (CATToolbarCommandNotification)iNotification;
	///	  }
	///	  else
	///	  {
	///	    CATMenuNotification notif = (CATMenuNotification)iNotification;
	///	  }
	/// 
	///---------------------------------------------------------------------
	[JavaInterfaces("2;com/quavanex/catjdialog/CATMenuModel;com/quavanex/catjdialog/CATMenuModelDisabledEx;")]
	public partial class ActionMenuModel : CATMenuModel, CATMenuModelDisabledEx
	{
		/** container property */
		public const String MENU_MODEL_CONTAINER_PROPERTY = "ActionMenuModel.Container";

		/** contribution command commandID.XXX.NAME property */
		public const int COMMAND_LABEL = 1;

		/** contribution command commandID.XXX.ICON property */
		public const int COMMAND_ICON = 2;

		/** contribution command commandID.XXX.ENABLEMENT property */
		public const int COMMAND_ENABLEMENT = 3;

		/** submenu command ( okobject  adapter ) "_mainset_ADAPTER*_REP" */
		public const String O2A_TOP_MENU = "_mainset_";

		/** 1rst submenu command ( okobject  adapter ) "_subset_NAME1*_NAME2*_..." */
		public const String O2A_SUB_MENU_PATH = "_subset_";

		/** 2nd+ submenu command ( okobject  adapter ) "_subsetmenu_ADAPTER*_REP" */
		public const String O2A_SUB_MENU = "_subsetmenu_";

		/** submenu command ( okobject widget ) "_main_IDL1" */
		public const String O2W_TOP_MENU = "_main_";

		/** 1rst submenu command ( okobject widget ) "_sub_IDL1@IDL2" */
		public const String O2W_SUB_MENU_PATH = "_sub_";

		/** 2nd+ submenu command ( okobject widget ) "_submenu_IDL2" */
		public const String O2W_SUB_MENU = "_submenu_";

		/// <summary>
		/// The selection last given to setObjectUID, returned by getObjectUID and passed to the
		/// actions launched by the click callbacks.
		/// </summary>
		private PortalUID[] _uid = null;
		/// <summary>
		/// Widget listener lists returned by the manager for the current selection; null until
		/// setMenuContentFor runs or when a single selected object is invalid.
		/// </summary>
		public  ActionList[] actionsList = null;
		/// <summary>
		/// Adapter rows read through fetch/getRow; null under the same conditions as actionsList.
		/// </summary>
		public  ActionRepSet actionsSet = null;
		/// <summary>
		/// Passed to getExternalActionsList, so it filters only the adapter rows and not
		/// actionsList.
		/// </summary>
		public  String category;
		/// <summary>
		/// Session read by the icon setting lookup and used to publish ActiveDialog; set by every
		/// constructor, from the container when there is one.
		/// </summary>
		public  CATSession _session = null;

		/** in ToolBar selection GENERICWS://LAYOUT_TOOLBAR_ACTION_CONTRIB */
		public const int TOOLBAR = 2;

		/** in ContextualMenu selection GENERICWS://LAYOUT_CTX_ACTION_CONTRIB */
		public const int CTXMENU = 1;

		/** no selection (title) */
		public const int BOTH = 3;
		/// <summary>
		/// Set and cleared only when the container is a CATToolbar, by setInContainer and
		/// removeFromContainer.
		/// </summary>
		public bool isContainedInToolbar = false;

		//title in toolbar : TOOLBAR, contextualMenu : CTXMENU
		public int inToolBar = ActionMenuModel.BOTH;
		/// <summary>
		/// When true, getItems flattens every multi-widget list into separate _submenu_ entries
		/// instead of one _sub_ submenu entry.
		/// </summary>
		bool showAllCmdsInToolbar = false;

		// the widget context (parent)
		public PPRWidgetDialogContextIF _widgetContext = null;

		// the container : can be dialog or menu or toolbar
		public CATDialog _container = null;

		// ok internal trace 
		public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(ActionMenuModel));

        /// <summary>
        /// Creates a model with no container, so no click callback is registered until
        /// setInContainer is called.
        /// </summary>
        public ActionMenuModel()
		{
			isContainedInToolbar = false;
			inToolBar = ActionMenuModel.BOTH;
      showAllCmdsInToolbar = false;
			_widgetContext = null;
			_container = null;
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText("init ActionMenuModel -");
			_session = CATSession.getCurrentSession();
		}
        /// <summary>
        /// A non-null container supplies the session and gets its click callback registered right
        /// away; with null the current session is used and nothing is registered.
        /// </summary>
        public ActionMenuModel(CATDialog container)
		{
			isContainedInToolbar = false;
			inToolBar = ActionMenuModel.BOTH;
      showAllCmdsInToolbar = false;
			_widgetContext = null;
			_container = null;
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText("init ActionMenuModel father=" + container);
			if ( container != null )
			{
				_session = container.getSession();
				// Called after _session is set, so a callback registered here can already use the
				// session.
				setInContainer(container);
			}
			else
				_session = CATSession.getCurrentSession();
		}
        /// <summary>
        /// Loads the contents for an empty selection at once, through setObjectUID with null, so
        /// the external actions of the category are ready before any UID is set.
        /// </summary>
        public ActionMenuModel(CATDialog container, String category, int inToolBar) : this(container)
		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText("wwwww init ActionMenuModel category="+category+"  inToolBar" + inToolBar);

			this.category = category;
			this.inToolBar = inToolBar;
			// The cast picks the single-UID overload; null becomes an empty array, which skips the
			// single-object validity check.
			setObjectUID( (PortalUID)null );
		}
        /// <summary>
        /// The widget context comes from the dialog when it offers one (PPRWidgetDialogIF2);
        /// otherwise it is a new PPRWidgetDialogContext wrapping the dialog, and with a null dialog
        /// it stays null.
        /// </summary>
        public ActionMenuModel(CATDialog container, PPRWidgetDialogIF iWidgetDialog) : this(container)
		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText("init ActionMenuModel parent=" + iWidgetDialog);
			if ( iWidgetDialog != null )
			{
				if ( iWidgetDialog is PPRWidgetDialogIF2 )
					_widgetContext = ((PPRWidgetDialogIF2)iWidgetDialog).getWidgetContext();
				// Also covers a PPRWidgetDialogIF2 that returns a null context.
				if ( _widgetContext == null )
					_widgetContext = new PPRWidgetDialogContext(iWidgetDialog);
			}
		}
        /// <summary>
        /// Uses the given context as is; null is kept and later passed to the manager unchanged.
        /// </summary>
        public ActionMenuModel(CATDialog container, PPRWidgetDialogContextIF iWidgetContext) : this(container)
		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText("init ActionMenuModel with context");

			_widgetContext = iWidgetContext;
		}
        /// <summary>
        /// Same as the category constructor, but the widget context is derived from parent first,
        /// so the immediate load of empty-selection contents already sees that context.
        /// </summary>
        public ActionMenuModel(CATDialog container, PPRWidgetDialogIF parent, String category, int inToolBar): this(container, parent)

		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText("init ActionMenuModel category="+category+"  inToolBar" + inToolBar);

			this.category = category;
			this.inToolBar = inToolBar;
			setObjectUID( (PortalUID)null );
		}
		public virtual ActionDescription[] getSupportedActions( PortalUID[] iUID )
		{
			return null;
		}
        /// <summary>
        /// The first matching container type wins; a container that matches none is still stored in
        /// _container but gets no callback, so its clicks never reach launchAction.
        /// </summary>
        public virtual void setInContainer(CATDialog container)
		{
			_container = container;
			// Menu and graph menu providers route to OnMenuCommand, toolbars and toolbar holders
			// to OnToolBarCommand, because each casts the notification to a different type.
			if ( container is CATIMenuProvider )
				container.addCallback( ((CATIMenuProvider)container).getMenuNotification(), this, "OnMenuCommand", null);
			else if ( container is CATToolbar )
			{
				isContainedInToolbar = true;
				container.addCallback( ((CATToolbar)container).getCommandNotification(), this, "OnToolBarCommand", null);
			}
			else if ( container is CATGraphMenuProvider )
				container.addCallback( ((CATGraphMenuProvider)container).getMenuNotification(), this, "OnMenuCommand", null);
			else if ( container is CATIToolbarHolder )
				container.addCallback( ((CATIToolbarHolder)container).getToolbarNotification(), this, "OnToolBarCommand", null);
		}
        /// <summary>
        /// Removes the callbacks that setInContainer added for the same container type; _container
        /// is cleared even when null is passed.
        /// </summary>
        public virtual void removeFromContainer(CATDialog container)
		{
			_container = null;
			if (container != null )
			{
				if ( container is CATIMenuProvider )
					container.removeCallback( ((CATIMenuProvider)container).getMenuNotification(), this, "OnMenuCommand", null);
				else if ( container is CATToolbar )
				{
					isContainedInToolbar = false;
					container.removeCallback( ((CATToolbar)container).getCommandNotification(), this, "OnToolBarCommand", null);
				}
				else if ( container is CATGraphMenuProvider )
					container.removeCallback( ((CATGraphMenuProvider)container).getMenuNotification(), this, "OnMenuCommand", null);
				else if ( container is CATIToolbarHolder )
					container.removeCallback( ((CATIToolbarHolder)container).getToolbarNotification(), this, "OnToolBarCommand", null);
			}
		}

        public virtual void setInToolBar(int inToolBar)
		{
			this.inToolBar = inToolBar;
		}

		/// show all the commands in the toolbar
        public virtual void showAllCommandsInToolbar(bool val)
		{
			// Also resets inToolBar to BOTH, so the next content load asks the manager for actions
			// without the toolbar or contextual-menu restriction.
			showAllCmdsInToolbar = val;
			inToolBar = ActionMenuModel.BOTH;
		}

        /// <summary>
        /// Wraps one UID into a one-element array, or null into an empty one, and loads through the
        /// session held by the model.
        /// </summary>
        [Obsolete]
        public virtual void setObjectUID(PortalUID uid)
		{
			PortalUID[] uids;
			if( uid != null )
			{
				uids = new PortalUID[1];
				uids[0] = uid;
			}
			else
			{
				// An empty selection still reloads the lists; only a one-element selection is
				// checked for validity.
				uids = new PortalUID[0];
			}
			setObjectUID(uids);
		}

        /// <summary>
        /// Same wrapping as the single-UID overload, but loads through the caller's session instead
        /// of _session.
        /// </summary>
        public virtual void setObjectUID(CATSession iSession, PortalUID uid)
		{
			PortalUID[] uids;
			if( uid != null )
			{
				uids = new PortalUID[1];
				uids[0] = uid;
			}
			else
			{
				uids = new PortalUID[0];
			}
			setObjectUID(iSession, uids);
		}
		
        /// <summary>
        /// Stores the selection before loading, so getObjectUID returns the new array even when the
        /// manager is missing and the lists are left unchanged.
        /// </summary>
        public virtual void setObjectUID(CATSession iSession, PortalUID[] uids)
		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText("ActionMenuModel.setObjectUID category="+category);
			_uid = uids;
			setMenuContentFor(iSession, uids);
		}
        /// <summary>
        /// Rebuilds both action sources for uids; call it again after any change to category,
        /// inToolBar or the widget context, since getItems only reads the stored results.
        /// </summary>
        public virtual void setMenuContentFor(CATSession iSession, PortalUID[] uids)
		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText("ActionMenuModel.setMenuContentFor category="+category+" inToolBar=" +inToolBar);
			PPRActionManager.startPPRActionManager( iSession );		
			// If no manager is found under this session property, the method returns and leaves
			// the previous lists in place.
			PPRActionManager actionManager = (PPRActionManager)iSession.getProperty("PPR.ActionManager");
			if ( actionManager != null )
			{
				if ( _session != null )
				{
					// Publishes this model's container under MENU_MODEL_CONTAINER_PROPERTY before
					// the lists are built, or removes the key, so a value left by another model
					// does not remain there.
					if ( _container != null )
						iSession.setVolatileProperty(MENU_MODEL_CONTAINER_PROPERTY, _container);
					else
						iSession.removeVolatileProperty(MENU_MODEL_CONTAINER_PROPERTY) ;
				}
				  // Only a one-object selection is checked: for two or more UIDs, or none, the
				  // lists are always requested.
				  bool validSelection = true;
				  if ( uids.Length==1 )
				  	validSelection = PPRQueryServices.isObjectValid(iSession, uids[0] );
				// An invalid single object sets both sources to null, so getItems yields an empty
				// list and launchAction does nothing.
				actionsList = ( validSelection ) ? actionManager.getActionsList( uids, _widgetContext, this, inToolBar ):null;
				actionsSet = ( validSelection ) ? actionManager.getExternalActionsList( iSession, uids, _widgetContext, category, inToolBar ):null;
			}
		}

        [Obsolete]
        public virtual void setObjectUID( PortalUID[] uids )
		{
			// Routes to the session overload with the session held by the model.
			setObjectUID( _session, uids );
		}

        /// <summary>
        /// If the string does not convert to a UID, nothing is reloaded and the previous selection
        /// stays.
        /// </summary>
        [Obsolete]
        public virtual void setObjectUID(String uid)
		{
			PortalUID myUid = PortalUIDServices.convertToUID( uid );
			if ( myUid != null )
			{
				PortalUID[] uids;
				uids = new PortalUID[1];
				uids[0] = myUid;
				setObjectUID(uids);
			}
		}

        public virtual PortalUID[] getObjectUID()
		{
			return _uid;
		}

        /// <summary>
        /// Handler for group menu notifications; like the other handlers it acts on the selection
        /// last stored, not on anything carried by the notification.
        /// </summary>
        public virtual void onGroupMenuCommand(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			PPRGroupMenuNotification notif = (PPRGroupMenuNotification)iNotification;
			launchAction(iSource, notif.getCommand(), getObjectUID() );
		}

        /// <summary>
        /// Callback named in setInContainer for menu providers; the notification must be a
        /// CATMenuNotification.
        /// </summary>
        public virtual void OnMenuCommand(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			CATMenuNotification notif = (CATMenuNotification)iNotification;
			launchAction(iSource, notif.getCommand(), getObjectUID() );
		}

        /// <summary>
        /// Callback for toolbars and toolbar holders; the notification must be a
        /// CATToolbarCommandNotification.
        /// </summary>
        public virtual void OnToolBarCommand(CATDialog iSource, CATNotification iNotification, Object iData)
		{
			CATToolbarCommandNotification notif = (CATToolbarCommandNotification)iNotification;
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText("OnToolBarCommand notification iSource="+iSource+" notif.getCommand()="+notif.getCommand());
			launchAction(iSource, notif.getCommand(), getObjectUID() );
		}

		// Actions are executed here !
        public virtual void launchAction(CATDialog iSource, String cmd, PortalUID[] iUids)
		{
			// The manager is read from the source dialog's session, which may differ from
			// _session.
			PPRActionManager actionManager = (PPRActionManager)iSource.getSession().getProperty("PPR.ActionManager");
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE) )
			{
				_trace.traceText("!!!!! ActionMenuModel launchAction cmd="+cmd+" actions="+actionsList+" actionManager="+actionManager);
				_trace.traceText("!!!!! ActionMenuModel iSource="+iSource);
			}
			
				    // ActiveDialog is set on the model's session before the guard below, so it is
				    // updated even when no action runs.
				    if (iSource != null && _session!= null)
				    {
				         _session.setVolatileProperty("ActiveDialog", iSource);
				    }
				    	
			// Both branches need actionsList, even commands that resolve only through actionsSet.
			if ( cmd != null && actionsList != null && actionManager != null )
			{
				int idxActionList = -1;
				int target = 0;
				// After the prefix is stripped at the second underscore, "_mainset_ADP_REP"
				// becomes "ADP_REP" for getActionRepIdx; any other prefix leaves the index at -1
				// and falls to the widget branch.
				if ( cmd.StartsWith(ActionMenuModel.O2A_TOP_MENU) ||
						cmd.StartsWith(ActionMenuModel.O2A_SUB_MENU) )
				{
					// find action list index corresponding to the command
					// _mainset_ADAPTER_REPNAME  or _submenu_ADAPTER_REPNAME
					idxActionList = getActionRepIdx(cmd.Substring(cmd.IndexOf('_',1)+1));
				}

				if ( idxActionList != -1 )
				{
					// fetch positions actionsSet on the found row; getRow then reads that row.
					if ( actionsSet.fetch(idxActionList) )
					{
						ActionRow actRow = (ActionRow)actionsSet.getRow();
						// get the action controller
						ActionCtrlIF[] ctrls = getActionController(iSource, actRow.getAdapterID(), actRow.getRep(), iUids);
                        // The controllers come from the manager for the row's adapter and rep id;
                        // null when the row has no adapter.
                        _trace.traceText("!!!!! ActionMenuModel launchActions=" + ctrls);
                        
                           
						// launch the action
                        launchActions( iSource, ctrls, iUids );
						
							   
					}
				}
				else
				{
					// A _main_ id names a single-widget list, so target stays 0 and the list's
					// first listener is fired.
					if ( cmd.StartsWith(ActionMenuModel.O2W_TOP_MENU) )
					{
						idxActionList = getActionListIndex(cmd.Substring(cmd.IndexOf('_',1)+1));
					}
					else if ( cmd.StartsWith(ActionMenuModel.O2W_SUB_MENU) )
					{
						// For "_submenu_L2" the listener id "L2" picks both the list that holds it
						// and, through getActionListWidgetIndex, its position, which becomes the
						// target widget.
						String subCmd = cmd.Substring(cmd.IndexOf('_',1)+1);
						idxActionList = getActionListIndex(subCmd);
						target = getActionListWidgetIndex(actionsList[idxActionList], subCmd);
					}

					if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE) )
					{
						_trace.traceText("^^^^^^^^^^^^^ ActionMenuModel _main_ or _submenu_ idx="+idxActionList);
					}
					// Commands with any other prefix keep idx -1 and are ignored.
					if ( idxActionList != -1 && actionsList[idxActionList] != null )
					{
						//-------------------------------------
						// Activate action of ActionList[]
						//-------------------------------------
						activateAction( iSource, target, idxActionList, iUids );
					}
				}
			}

		}

		/// <summary>
		/// Returns null when the adapter id is null or no manager is stored in the source's
		/// session; otherwise the manager builds the controllers for the rep id, the widget context
		/// and the given UIDs.
		/// </summary>
		public virtual ActionCtrlIF[] getActionController(CATDialog iSource, String iActionAdapter, ActionRepIF actionRep, PortalUID[] uids)
		{
			ActionCtrlIF[] actionCtrl = null;
			if ( iActionAdapter == null)
			{
				if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE) )
				{
                    _trace.traceText("ActionMenuModel.getActionController iActionAdapter=" + iActionAdapter);
					_trace.traceText("ActionMenuModel.getActionController actionRep="+actionRep);
				}
			}
			else
			{
				PPRActionManager actionManager = (PPRActionManager)iSource.getSession().getProperty("PPR.ActionManager");
				if ( actionManager != null )
				{
                    _trace.traceText("actionManager.getActionController(" + iActionAdapter + "iSource.getSession(), _widgetContext, actionRep.getID()," + uids + ")");
					actionCtrl = actionManager.getActionController( iActionAdapter, iSource.getSession(), _widgetContext, actionRep.getID(), uids);
				}
			}
			return actionCtrl;
		}

		/// <summary>
		/// Listener id of widget target within list idx; both indexes must be in range.
		/// </summary>
		public virtual String getActionListenerID(int target, int idx)
		{
			return actionsList[idx].getListenerID(target);
		}

		/// <summary>
		/// Returns the text between the first and last dot of the listener id, or null with fewer
		/// than two dots.
		/// </summary>
		public virtual String getMethodActionListener(int target, int idx)
		{
			String method = null;
			String name = actionsList[idx].getListenerID(target);
			int i1 = name.IndexOf(".");
			int i2 = name.LastIndexOf(".");
			// For "a.b.c" i1 is 1 and i2 is 3, giving "b"; for "a.b.c.d" it gives "b.c".
			if( i1 != -1 && i2 != -1 && i1 != i2)
				method = name.Substring(i1 + 1, i2 - i1 - 1);
			return method;
		}

		/// <summary>
		/// Fires the chosen listener through the source's document manager; does nothing when the
		/// session has no manager.
		/// </summary>
		public virtual void activateAction(CATDialog iSource, int target, int idx, PortalUID[] uids)
		{
			PPRActionManager actionManager = (PPRActionManager)iSource.getSession().getProperty("PPR.ActionManager");
			if ( actionManager != null )
				actionManager.fireAction( CATDocumentManager.getDocumentManager(iSource), this, getActionListenerID(target, idx), uids);
		}

		/// -- implementation CATMenuModelDisabledEx
        public virtual bool isDisabled(String iCommandID, Object iContext)
		{
			// Returns the negated enablement, so an id with no match, such as a separator, counts
			// as enabled.
			Object val = findCommand(iCommandID, COMMAND_ENABLEMENT);
			if ( val != null )
				return ! ((java.lang.Boolean)val).booleanValue();
			
			return false;
		}

		/// -- implementation CATMenuModel
        public virtual String getItemIcon(String iCommandID, Object iContext)
		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText(">>>> getItemIcon arg0="+iCommandID+" arg1="+iContext);

			// The icon name found for the id is converted by getFullIconName, which returns null
			// for names without the "$/" prefix.
			return getFullIconName((String)findCommand(iCommandID, COMMAND_ICON));
		}

        public virtual String getItemLabel(String iCommandID, Object iContext)
		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText(">>>> getItemLabel arg0="+iCommandID+" arg1="+iContext);

			Object val = findCommand(iCommandID, COMMAND_LABEL);
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText(">>>> getItemLabel arg0="+iCommandID+" arg1="+iContext+" alias="+val);
			// Falls back to the raw command id, and to "not defined" only when the id itself is
			// null.
			if ( val != null )
				return (String)val;
			else if ( iCommandID != null )
				return iCommandID;
			return "not defined";
		}

		// SYSTEM ---->

		public int getActionRepIdx(String iCommandID)
		{
			// Expects "ADAPTER_REP": splits at the first underscore, so "ADP_REP_X" looks for
			// adapter "ADP" and rep "REP_X"; both comparisons ignore case.
			int idxFound = -1;
			if ( actionsSet != null && iCommandID != null )
			{
				int nbAdapter=actionsSet.getRowCount();
				// An underscore at position 0 or none at all gives -1 without scanning.
				int idxSep = iCommandID.IndexOf("_");
				if ( idxSep > 0 )
				{
					String sAdapter = iCommandID.Substring(0,idxSep);
					String sRep = iCommandID.Substring(idxSep+1);
					// Stops at the first matching row; rows whose fetch fails are skipped.
					for (int i=0; i<nbAdapter && idxFound==-1; i++)
						if ( actionsSet.fetch(i) )
						{
							ActionRow row = (ActionRow)actionsSet.getRow();
							ActionRepIF actionRep = row.getRep();
							if( String.Equals(row.getAdapterID(), sAdapter, StringComparison.OrdinalIgnoreCase) && String.Equals(actionRep.getID(), sRep, StringComparison.OrdinalIgnoreCase) )
							idxFound = i;
						}
				}
			}
			return idxFound;
		}

		/// <summary>
		/// Finds the first list holding iListenerID among its widget listener ids, or -1; exact,
		/// case-sensitive match.
		/// </summary>
		public int getActionListIndex(String iListenerID)
		{
			int idxFound = -1;

			if ( actionsList != null && iListenerID != null )
			{
				// The outer loop stops at the first list that matched, but a multi-widget list is
				// scanned to its end.
				for (int i=0; i<actionsList.Length && idxFound==-1; i++)
				{
					if ( actionsList[i].getNumberOfWidget()>1 )
					{
						for (int j=0; j<actionsList[i].getNumberOfWidget() ; j++)
							if( iListenerID.Equals(actionsList[i].getListenerID(j)) )
								idxFound = i;
					}
					else
					{
						if( iListenerID.Equals(actionsList[i].getListenerID(0)) )
							idxFound = i;
					}
				}
			}
			return idxFound;
		}

		/// <summary>
		/// Position of iListenerID inside one list; with duplicate ids the last match wins, and -1
		/// means none.
		/// </summary>
		public int getActionListWidgetIndex(ActionList iActionList, String iListenerID)
		{
			int idxFound = -1;

			if ( iActionList != null && iListenerID != null )
			{
				int sze = iActionList.getNumberOfWidget();
				// A one-widget list is checked only at index 0, so a list reporting zero widgets
				// is still asked for its first listener id.
				if ( sze>1 )
				{
					for (int j=0; j<sze ; j++)
						if( iListenerID.Equals(iActionList.getListenerID(j)) )
							idxFound = j;
				}
				else
				{
					if( iListenerID.Equals(iActionList.getListenerID(0)) )
						idxFound = 0;
				}
			}
			return idxFound;
		}

        /// <summary>
        /// The container calls this with null for the top level and with a submenu id for each
        /// entry that isSubMenu marks; the result is the ids that the label, icon and click
        /// callbacks later parse.
        /// </summary>
        public virtual java.util.Enumeration getItems(String arg0, Object arg1)
		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText(">>>> getItems arg0="+arg0+" arg1="+arg1+" actions="+actionsList);
			java.util.Vector v_actions = null;

			// "_sub_L1" opens the list that holds L1 and yields one _submenu_ id per widget, for
			// example "_submenu_L1" and "_submenu_L2".
			if ( arg0 != null && arg0.StartsWith(ActionMenuModel.O2W_SUB_MENU_PATH) && actionsList != null )
			{
				// sub menu action list
				String s_submenu = arg0.Substring(arg0.IndexOf('_',1)+1);
				// The lookup uses only the first listener id, which the top-level pass stored
				// after the _sub_ prefix.
				int idx_action = getActionListIndex(s_submenu);
				if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
					_trace.traceText(">>>> getItems submenu index="+idx_action);
				ActionList iActionList = actionsList[idx_action];
				int sze = iActionList.getNumberOfWidget();
				v_actions = new java.util.Vector(sze);
				//----------------------------
				// many sub action command
				// "_sub_IDM1" or "_sub_IDM1@IDM2"
				//----------------------------
				for ( int i=0; i<sze; i++ )
				{
					// add command
					v_actions.addElement(ActionMenuModel.O2W_SUB_MENU+iActionList.getListenerID(i));
				}
				return v_actions.elements();
			}
			else if ( arg0 != null && arg0.StartsWith(ActionMenuModel.O2A_SUB_MENU_PATH) && actionsSet != null )
			{
				//----------------------------
				// many sub action command
				// "_subset_ADAP1*_ADAP2*_..."
				//----------------------------
				String s_submenu = arg0.Substring(arg0.IndexOf('_',1)+1);
				// Expands a _subset_ entry into one "_subsetmenu_ADAPTER_REP" id per row index
				// that actionsSet groups under that path.
				int[] idx_action = actionsSet.getSubMenuIndex(s_submenu);
				if ( idx_action != null )
				{
					if ( v_actions == null )
						v_actions = new java.util.Vector();

					for ( int i=0; i < idx_action.Length; i++ )
					{
						if ( actionsSet.fetch(idx_action[i]) )
						{
							ActionRow actRow = (ActionRow)actionsSet.getRow();
							ActionRepIF actionRep = actRow.getRep();
							// add command
							v_actions.addElement(ActionMenuModel.O2A_SUB_MENU+actRow.getAdapterID()+"_"+actionRep.getID() );
						}
					}
				}
				return v_actions.elements();
			}

			// Top level: widget lists come first, then adapter rows, in their source order.
			if ( actionsList != null )
			{
				// all submenu as replances in one menu
				v_actions = new java.util.Vector(actionsList.Length);

				for ( int i=0; i<actionsList.Length; i++ )
				{
					// A list with several widgets becomes either several _submenu_ ids or one
					// _sub_ submenu id named by its first listener; a single-widget list becomes
					// one _main_ id.
					if ( actionsList[i].getNumberOfWidget()>1 )
					{
						if ( showAllCmdsInToolbar )
						{
							// add sub action commands in array
							// okobject widget _submenu_IDM2
							int sze = actionsList[i].getNumberOfWidget();
							for ( int j=0; j<sze; j++ )
								v_actions.addElement(ActionMenuModel.O2W_SUB_MENU+actionsList[i].getListenerID(j));
						}
						else
						{
							// add sub action command in array
							// okobject widget _sub_IDM1@IDM2
							//----------------------------
							// many sub action commands
							//----------------------------
							// add command
							v_actions.addElement(ActionMenuModel.O2W_SUB_MENU_PATH + actionsList[i].getListenerID(0) );
						}
					}
					else
					{
						// add command
                        v_actions.addElement(ActionMenuModel.O2W_TOP_MENU + actionsList[i].getListenerID(0) );
					}
				}
				_trace.traceText(">>>> O2W actions size="+actionsList.Length+" v_actions size="+v_actions.size());
			}
			// Adapter rows are appended after the widget entries, or form the whole list when
			// actionsList is null.
			if ( actionsSet != null )
			{
				// initialisation du vecteur des actions
				if ( v_actions == null )
					v_actions = new java.util.Vector();

				int nbAdapter=actionsSet.getRowCount();

				//----------------------------
				// first pass to find subpath
				//----------------------------
				java.util.Vector mgrToStart = new java.util.Vector(5);
				// Counts each path that contains "/": a path seen once sits in mgrToStart, a path
				// seen again moves to mgrToIgnore, and later copies are skipped; paths without "/"
				// enter neither vector.
				java.util.Vector mgrToIgnore = new java.util.Vector(5);
				for (int i = 0; i < nbAdapter; i++)
				{
					if ( actionsSet.fetch(i) )
					{
						ActionRow row = (ActionRow)actionsSet.getRow();
						ActionRepIF actionRep = row.getRep();
						String path = actionRep.getPath();
						int idxSeparator = path.LastIndexOf("/");
						if( idxSeparator != -1 )
						{
						    if ( mgrToIgnore.contains(path) )
                            	continue;
                            if ( mgrToStart.contains(path))
                            {
                                mgrToIgnore.addElement(path);
                                mgrToStart.removeElement(path);
                            }
                            else
                               mgrToStart.addElement(path);
						}
					}
				}
				
				//-------------------------------
                // second pass to compute actions
				//-------------------------------
				for (int i = 0; i < nbAdapter; i++)
				{
					if ( actionsSet.fetch(i) )
					{
						ActionRow row = (ActionRow)actionsSet.getRow();
						ActionRepIF actionRep = row.getRep();
						String path = actionRep.getPath();
						// Rows sharing the same full path are grouped: paths "A/x", "A/x" and
						// "B/y" give one "_subset_A" entry for the first two rows and a _mainset_
						// id for the third.
						if ( mgrToIgnore.contains(path) )
						{
							int idxPath = path.LastIndexOf("/");
							String subMenuPath = path.Substring(0, idxPath);
							if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE) )
							   _trace.traceText(">>O2ASubMenu<< "+subMenuPath);
							
							// The contains check adds each submenu path once, even when two
							// different grouped paths share the part before the last "/".
							if ( ! v_actions.contains( O2A_SUB_MENU_PATH + subMenuPath) )
								v_actions.addElement( ActionMenuModel.O2A_SUB_MENU_PATH+subMenuPath );
						}
						else
						{
							// add command
							v_actions.addElement(ActionMenuModel.O2A_TOP_MENU+row.getAdapterID()+"_"+actionRep.getID() );
						}
					}
				}
				_trace.traceText(">>>> O2A actions size="+nbAdapter+" v_actions size="+v_actions.size());
			}
			if ( v_actions != null )
				return v_actions.elements();

			return new java.util.Vector().elements();
		}

        /// <summary>
        /// Only _sub_ and _subset_ ids open submenus; these are the ids getItems expands when
        /// called with them.
        /// </summary>
        public virtual bool isSubMenu(String arg0, Object arg1)
		{
			if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE))
				_trace.traceText(">>>> isSubMenu arg0="+arg0+" arg1="+arg1);
			if ( arg0 != null )
				 if ( arg0.StartsWith(ActionMenuModel.O2W_SUB_MENU_PATH) || arg0.StartsWith(ActionMenuModel.O2A_SUB_MENU_PATH) )
					return true;
			return false;
		}

        /// <summary>
        /// No entry is ever shown as a checkbox, so isChecked is never relevant.
        /// </summary>
        public virtual bool isCheckBox(String arg0, Object arg1)
		{
			return false;
		}

        public virtual bool isChecked(String arg0, Object arg1)
		{
			return false;
		}

		/// <summary>
		/// Resolves a command id to its label, icon or enablement (iType is COMMAND_LABEL,
		/// COMMAND_ICON or COMMAND_ENABLEMENT) by its prefix; no prefix is the start of another, so
		/// the order of the tests does not change the branch taken.
		/// </summary>
		public virtual Object findCommand(String iCommandID, int iType)
		{
			Object val = null;
			// A separator matches no source and returns null, so labels fall back to the id and
			// the entry counts as enabled.
			if ( "$$$separator$$$".Equals(iCommandID) )
			{
				val = null;
			}
			//--------------------------------------------------
			// OKOBJECT ADAPTER ACTION
			//--------------------------------------------------
			else if ( iCommandID.StartsWith(ActionMenuModel.O2A_TOP_MENU) ||
				 iCommandID.StartsWith(ActionMenuModel.O2A_SUB_MENU) )
			{
				// IndexOf('_', 1) finds the underscore closing the prefix: in "_mainset_ADP_REP"
				// it is at 8, leaving "ADP_REP".
				int i = iCommandID.IndexOf('_', 1)+1;
				int idx = getActionRepIdx(iCommandID.Substring(i));
				if ( actionsSet.fetch(idx) )
				{
					ActionRow row = (ActionRow)actionsSet.getRow();
					ActionRepIF actionRep = row.getRep();
					switch( iType )
					{
						case COMMAND_LABEL : val = actionRep.getAlias();
							break;
						case COMMAND_ICON : val = actionRep.getIcon();
							break;
						case COMMAND_ENABLEMENT : val = new java.lang.Boolean(actionRep.isEnabled());
							break;
					}
				}
			}
			//--------------------------------------------------
			// OKOBJECT LISTENERS IN WIDGET
			//--------------------------------------------------
			else if ( iCommandID.StartsWith(ActionMenuModel.O2W_TOP_MENU) )
			{
				// Widget entries are always enabled; only adapter reps carry their own enablement.
				int idx = getActionListIndex(iCommandID.Substring(iCommandID.IndexOf('_',1)+1));
				if ( idx != -1 )
				{
					switch( iType )
					{
						case COMMAND_LABEL : val = actionsList[idx].getName();
							break;
						case COMMAND_ICON : val = actionsList[idx].getIcon();
							break;
						case COMMAND_ENABLEMENT : val = new java.lang.Boolean(true);
							break;
					}
				}
			}
			//--------------------------------------------------
			// OKOBJECT SUB LISTENER IN WIDGET
			//--------------------------------------------------
			else if ( iCommandID.StartsWith(ActionMenuModel.O2W_SUB_MENU))
			{
				String s_submenu = iCommandID.Substring(iCommandID.IndexOf('_',1)+1);
				if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE) )
				{
					_trace.traceText(">>>> getItemLabel s_submenu="+s_submenu);
				}
				// The listener id after _submenu_ locates both the list and the widget inside it,
				// whose translated name and icon are returned.
				int idx_action = getActionListIndex(s_submenu);
				int idx_sub = getActionListWidgetIndex(actionsList[idx_action], s_submenu);
				if ( _trace.isTracing(CATIMonitor.TRACE_NOTICE) )
				{
					_trace.traceText(">>>> getItemLabel idx_action="+idx_action+" idx_sub="+idx_sub);
				}
				switch( iType )
				{
					case COMMAND_LABEL : val = actionsList[idx_action].getListenerNLSName(idx_sub);
						break;
					case COMMAND_ICON : val = actionsList[idx_action].getIcon(idx_sub);
						break;
					case COMMAND_ENABLEMENT : val = new java.lang.Boolean(true);
						break;
				}
			}
			//--------------------------------------------------
			// OKOBJECT ADAPTER PATH ACTION
			//--------------------------------------------------
			else if ( iCommandID.StartsWith(ActionMenuModel.O2A_SUB_MENU_PATH) )
			{
				String s_submenu = iCommandID.Substring(iCommandID.IndexOf('_',1)+1);
				// A _subset_ entry takes its label and icon from the first row grouped under its
				// path.
				int[] idxs = actionsSet.getSubMenuIndex(s_submenu);
				int i1 = idxs[0];
				if ( actionsSet.fetch(i1) )
				{
					ActionRow row = (ActionRow)actionsSet.getRow();
					ActionRepIF actionRep = row.getRep();
					// Reps that expose a path alias and path icon use those for the submenu entry;
					// others reuse their own alias and icon.
					if ( actionRep is ActionRepPathExtIF )
					{
						ActionRepPathExtIF myActRep = (ActionRepPathExtIF)actionRep;
						switch( iType )
						{
							case COMMAND_LABEL : val = myActRep.getPathAlias();
								break;
							case COMMAND_ICON : val = myActRep.getPathIcon();
								break;
							case COMMAND_ENABLEMENT : val = new java.lang.Boolean(true);
								break;
						}
					}
					else
					{
						switch( iType )
						{
							case COMMAND_LABEL : val = actionRep.getAlias();
								break;
							case COMMAND_ICON : val = actionRep.getIcon();
								break;
							case COMMAND_ENABLEMENT : val = new java.lang.Boolean(true);
								break;
						}
					}
				}
			}
			//--------------------------------------------------
			// OKOBJECT PATH ACTION LISTENERS IN WIDGET
			//--------------------------------------------------
			else if ( iCommandID.StartsWith(ActionMenuModel.O2W_SUB_MENU_PATH) )
			{
				// A _sub_ entry shows the list's own name and icon, looked up through the first
				// listener id after the prefix.
				int idx = getActionListIndex(iCommandID.Substring(iCommandID.IndexOf('_',1)+1));
				if ( idx != -1 )
				{
					switch( iType )
					{
						case COMMAND_LABEL : val = actionsList[idx].getName();
							break;
						case COMMAND_ICON : val = actionsList[idx].getIcon();
							break;
						case COMMAND_ENABLEMENT : val = new java.lang.Boolean(true);
							break;
					}
				}
			}
			//--------------------------------------------------
			return val;
		}

		/** get full icon name implementation */
		public virtual String getFullIconName(String iIconName)
		{
			String fullIconName = null;
			try
			{
				// Only names starting with "$/" are converted; any other name, including null,
				// returns null.
				if ( iIconName != null && iIconName.StartsWith("$/") )
				{
					fullIconName = iIconName;
					// With no container or a toolbar container, the JDialogPrefs "Small" setting
					// (default true) picks the folder: "$/a.png" becomes "icons/small/a.png" or
					// "icons/normal/a.png".
					if ( _container == null || _container is CATToolbar)
					{
						CATSetting setting = new CATSetting(_session.getEnv(), false);
						if ( setting.getBoolean( "JDialogPrefs", "Small", true) )
							fullIconName = "icons/small";
						else
							fullIconName = "icons/normal";
						fullIconName = fullIconName + iIconName.Substring(1);
					}
					else
						fullIconName = "icons/small"+iIconName.Substring(1);
				}
			}
			catch(CATSettingException e)
			{
				e.printStackTrace();
			}
			// On a settings exception the trace is printed and the unprefixed "$/" name is
			// returned as it is.
			return fullIconName;
		}       
	}
}
