/*
 * Keeps one shared registry of action adapters, keyed by name or by "name*category", and collects
 * the actions they offer on a set of portal UIDs. getActionsOn first walks the adapters described
 * by the configuration of the "CATPPRRegistryAction" server, creating each from its Impl value. It
 * then walks the adapters registered at run time through registerAdapterO. Each adapter is queried
 * through whichever supported interface it implements, and each returned action is filtered
 * against the requested menu target before it is added under that adapter's name.
 * getActionController looks up one controller for the session and adapter name and returns its
 * result as an array.
 */
using System;
using System.Collections;

namespace com.quavanex.PPRNBregistry.action {
 public
 partial class PPRRegistryManager {
 /// <summary>
 /// Type object used as the lock inside getPPRRegistryManager, on top of the method-level
 /// synchronization.
 /// </summary>
 private static readonly object PPRRegistryManager_class = typeof(PPRRegistryManager);
 /// <summary>
 /// Every trace call in this class is guarded by isTracing(1), so messages are only built when that
 /// level is active.
 /// </summary>
 public static com.quavanex.catjsystem.catjsymonitor.CATIMonitor _trace = com.quavanex.catjsystem.catjsymonitor.CATIMonitor.getCATIMonitor(typeof(PPRRegistryManager));
 
 /// <summary>
 /// Only creates the shared instance; it does no other work.
 /// </summary>
 public static void main(System.String[] args )
 {
   getPPRRegistryManager();
 }
 
 /// <summary>
 /// Both tables start null and are created on the first registration, which is why every reader
 /// checks adapterslist for null first.
 /// </summary>
 public PPRRegistryManager()  // ************ Constructor ******************
 {
 this.adapterslist = null;
 this.adaptersCtrls = null;
 }
 
 /// <summary>
 /// Shared instance, created on the first call to getPPRRegistryManager and returned to every later
 /// caller.
 /// </summary>
 private static PPRRegistryManager inst = null;
 /// <summary>
 /// Maps a key, either the plain name or "name*category", to the registered adapter object.
 /// </summary>
 private java.util.Hashtable adapterslist = null;
 /// <summary>
 /// Maps the same keys as adapterslist to a controller class package string, but only for
 /// registrations that supplied one.
 /// </summary>
 private java.util.Hashtable adaptersCtrls = null;
 
 /// <summary>
 /// Creates the instance on the first call, under both the method lock and the type lock, so
 /// concurrent first callers still share a single instance.
 /// </summary>
 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public static PPRRegistryManager getPPRRegistryManager()
 {
  
  lock(PPRRegistryManager_class)
  {
if ( inst == null )
    inst = new PPRRegistryManager();

    return inst;
  }
 }
 
 /// <summary>
 /// Both obsolete overloads differ only in the adapter interface they accept, and both store the
 /// adapter as a plain Object.
 /// </summary>
 [Obsolete]
 public virtual void registerAdapter(String iAdpaterName , com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterSessionIF iActionAdapter, String iCategory, String iControllerClassPackage)
 {
      registerAdapterO(iAdpaterName, iActionAdapter, iCategory, iControllerClassPackage);
 }
 
 [Obsolete]
 public virtual void registerAdapter(String iAdpaterName , com.quavanex.PPRNBregistry.action.interfaces.PPRContextualActionAdapterIF iActionAdapter, String category, String iControllerClassPackage)
 {
      registerAdapterO(iAdpaterName, iActionAdapter, category, iControllerClassPackage);
 }
 
 /// <summary>
 /// Builds the same key that registerAdapterO stores; for example name "Doc" with category "Edit"
 /// looks up "Doc*Edit". A null category looks up the bare name only, so an adapter registered with
 /// a category is not found that way.
 /// </summary>
 [Obsolete]
 public virtual bool isAdapterRegistered(String iAdpaterName, String iCategory)
 {
     if(adapterslist==null)
       return false;
     if ( iCategory != null )
        return adapterslist.get(iAdpaterName + "*" + iCategory) != null;

    return adapterslist.get(iAdpaterName) != null;
 }
 
         /// <summary>
         /// A put on an existing key replaces the earlier adapter. The controller entry is written
         /// only when it is non-null, so registering again without a controller keeps the previous
         /// controller string for that key.
         /// </summary>
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
         private void registerAdapterO(String name, Object adapter, String category, String controllerclass)
         {
 
         
         if(_trace.isTracing(1))
           _trace.traceText(
                "PPRRegistryManager: registering ActionAdapter " + name + " " + category + " " + controllerclass);
        if(adapterslist==null)
          adapterslist = new java.util.Hashtable();
        if(adaptersCtrls==null)
          adaptersCtrls = new java.util.Hashtable();
        // The category, when given, is part of the key, so one name can hold a separate adapter
        // for each category.
        if (category != null)
        {
            adapterslist.put(name + "*" + category, adapter);
            if (controllerclass != null)
                adaptersCtrls.put(name + "*" + category, controllerclass);
        }
        else
        {
            adapterslist.put(name, adapter);
            if (controllerclass != null)
                adaptersCtrls.put(name, controllerclass);
        }
    }
 
 /// <summary>
 /// Both typed overloads forward to unregisterAdapterO and provide the synchronization it relies
 /// on.
 /// </summary>
 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public virtual void unregisterAdapter(com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterSessionIF adapter)
 {
     unregisterAdapterO(adapter);
 }
 
 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public virtual void unregisterAdapter(com.quavanex.PPRNBregistry.action.interfaces.PPRContextualActionAdapterIF adapter)
 {
     unregisterAdapterO(adapter);
 }
 
     /// <summary>
     /// Removes every key whose value is the same object reference (== on Object), so an adapter
     /// registered under several names or categories is removed from all of them. Entries in
     /// adaptersCtrls are left as they are.
     /// </summary>
     private void unregisterAdapterO(Object adapter)
     {
         if(adapterslist==null)
           return;
         java.util.Enumeration keys =
               adapterslist.keys();
            while ( keys.hasMoreElements() )
            {
                String str = ( String )keys.nextElement();
                if(adapterslist.get(str)==adapter)
                   adapterslist.remove(str);
            }
    }
 
 /// <summary>
 /// Removes only the exact key given. An adapter registered with a category must be named as
 /// "name*category" here. The controller table is not changed.
 /// </summary>
 [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
 public virtual void unregisterAdapter(String iActionAdapter)
 {
   if(adapterslist==null)
     return;
 
   if(_trace.isTracing(1))
     _trace.traceText(
       "PPRRegistryManager: unregistering ActionAdapter " + iActionAdapter);
   adapterslist.remove(iActionAdapter);
 }
 
 /// <summary>
 /// The controller from getController is tested against three interfaces in a fixed order, and the
 /// first match handles the call. A null controller, or one matching none of them, gives null.
 /// </summary>
 public virtual com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF[] getActionController(String iActionAdapter, com.quavanex.catjsystem.CATSession iSession, com.quavanex.catjwsinfra.SessionToken sessionToken, com.quavanex.PPRNBregistry.dialog.interfaces.PPRWidgetDialogContextIF iWidgetContext, String ActionID, com.quavanex.PPRNBbase.uid.PortalUID[] uids)
 {
  {
    Object controller = getController(iSession, iActionAdapter);
    if ( controller != null )
    {
      if ( controller is com.quavanex.PPRNBregistry.action.interfaces.ActionControllerSessionIF )
      {
        // Stays null when no widget context is given, and is passed on as null.
        String widgetid = null;
        if(iWidgetContext!=null)
          widgetid=iWidgetContext.getWidgetID();

        com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF actionController = ((com.quavanex.PPRNBregistry.action.interfaces.ActionControllerSessionIF)controller).getActionController(iSession, widgetid, ActionID, uids);
        // A single controller is wrapped in a one-element array. A null result stays null instead
        // of becoming an empty array.
        return actionController == null 
          ? null 
          : new com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF[] { actionController } ;
      }
      else if ( controller is com.quavanex.PPRNBregistry.action.interfaces.PPRContextualActionControllerIF )
      {
        // This controller kind receives the full widget context and returns its own array
        // unchanged.
        return ((com.quavanex.PPRNBregistry.action.interfaces.PPRContextualActionControllerIF)controller).getActionController(iSession, iWidgetContext, ActionID, uids);
      }
      else if ( controller is com.quavanex.PPRNBregistry.action.interfaces.ActionControllerContextIF )
      {
          // A session type of 2 means portlet mode, the same test that isWPMode applies.
          com.quavanex.catjdialog.CATSessionManager sessionManager
            = com.quavanex.catjdialog.CATSessionManager.getSessionManager(iSession);
          bool isPortletMode
            = sessionManager.getSessionType() == 2;
          // A new context is built on each call from the current portal and mode. The dialog
          // context and session are then set on it before it is handed on.
          com.quavanex.PPRNBregistry.action.defaultkit.ActionContext ctx
            = new com.quavanex.PPRNBregistry.action.defaultkit.ActionContext(
              com.quavanex.PPRNBbase.utils.PPRPortalServices.getCurrentPortal(iSession),
              isPortletMode);
          ctx.setDialogContext(iWidgetContext);
          ctx.setSession( iSession);

        com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF actionController
          = ((com.quavanex.PPRNBregistry.action.interfaces.ActionControllerContextIF)controller).getActionController(ctx, ActionID, uids);
        return actionController == null 
          ? null 
          : new com.quavanex.PPRNBregistry.action.interfaces.ActionCtrlIF[] { actionController } ;
      }
    }
    return null;
  }
 }
 
 /// <summary>
 /// Always returns a non-null ActionRepSet, which is empty when no adapter yields actions.
 /// Configured adapters are added before runtime-registered ones.
 /// </summary>
 public virtual com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet getActionsOn(com.quavanex.catjsystem.CATSession iSession, com.quavanex.catjwsinfra.SessionToken sessionToken, com.quavanex.PPRNBbase.uid.PortalUID[] uids, com.quavanex.PPRNBregistry.dialog.interfaces.PPRWidgetDialogContextIF iWidgetContext, String category, Int32 forCtxMenu)
 {
  {
    com.quavanex.catjdialog.CATSessionManager sessionManager = com.quavanex.catjdialog.CATSessionManager.getSessionManager(iSession);
    bool isPortletMode = (sessionManager.getSessionType() == 2);
    if(_trace.isTracing(1))
_trace.traceText("PORTAL_SESSIONTYPE="+isPortletMode);

    com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet actionReps = new com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet();

    // The configuration was loaded when this server's init ran. Its size bounds the index loop
    // below.
    RegistryActionServer regsvr = (RegistryActionServer)com.quavanex.catjsystem.CATServerManager.getServer(iSession.getEnv(), "CATPPRRegistryAction");
    PPRRegistryManagerConfiguration configuration = regsvr.getRegistryManagerConfiguration();

    int numofImpl = configuration.size();
    object adapter;
    com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet actionRepset;
    com.quavanex.PPRNBregistry.action.defaultkit.ActionContext ctx;
    for(Int32 i = 0; 
          i < numofImpl; 
          i++ )
    {
      if(_trace.isTracing(1))
        _trace.traceText("!!!! getActionsOn test of ["+configuration.getNameValue(i)+"] prop.isWPSupported("+i+")="+configuration.isWPSupported(i));
      // In portlet mode, entries whose WPSEnvironmentSupported setting is not "yes" are skipped
      // without being created.
      if( isPortletMode && ( configuration.isWPSupported( i ) == false ) )
      {
        continue;
      }      

      // Each adapter runs inside its own try. An exception is printed and traced with the Impl
      // value, and the loop moves on to the next entry.
      try
      {
        // A new adapter object is created on every call from the configured Impl value.
        adapter = instanciateAdapter(configuration.getImplValue(i));
        if(_trace.isTracing(1))
          _trace.traceText("!!!! PPRRegistryManager getActionsOn["+configuration.getNameValue(i)+"] ("+configuration.getImplValue(i)+")="+adapter);
        // Reset on each pass so that a previous adapter's result set or context is never reused.
        actionRepset=null;
        ctx=null;
        // The contextual interface is tested first, so an adapter that implements several
        // interfaces is queried through that one.
        if(adapter!=null)
        if(adapter is com.quavanex.PPRNBregistry.action.interfaces.PPRContextualActionAdapterIF )
          actionRepset = ((com.quavanex.PPRNBregistry.action.interfaces.PPRContextualActionAdapterIF)adapter).getActionsOn(iSession, iWidgetContext, uids);
        else if(adapter is com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterSessionIF )
          actionRepset=((com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterSessionIF)adapter).getActionsOn(iSession, uids);
        else if(adapter is com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterContextIF )
        {
          if(ctx==null)
          {
            ctx=new com.quavanex.PPRNBregistry.action.defaultkit.ActionContext(
            com.quavanex.PPRNBbase.utils.PPRPortalServices.getCurrentPortal(iSession),
            isPortletMode);
            ctx.setDialogContext(iWidgetContext);
            ctx.setSession( iSession);
          }
          actionRepset=((com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterContextIF)adapter).getActionsOn(ctx, uids);
        }
        
        if(actionRepset!=null)
        while(actionRepset.next())
          {
            // A row with a null rep skips this filter and is still added. BOTH accepts every rep,
            // CTXMENU needs addInCtxMenu(), and TOOLBAR needs addInToolBar(). For example, with
            // CTXMENU, a rep whose addInCtxMenu() is false hits continue and is not added. Any
            // other forCtxMenu value drops every non-null rep.
            if(((com.quavanex.PPRNBregistry.action.defaultkit.ActionRow)actionRepset.getRow()).getRep()!=null)
            {
              com.quavanex.PPRNBregistry.action.interfaces.ActionRepIF actionrep=((com.quavanex.PPRNBregistry.action.defaultkit.ActionRow)actionRepset.getRow()).getRep();
              bool ret=false;
              if(forCtxMenu==com.quavanex.PPRNBregistry.action.model.ActionMenuModel.BOTH)
                ret=true;
              if(forCtxMenu==com.quavanex.PPRNBregistry.action.model.ActionMenuModel.CTXMENU && actionrep.addInCtxMenu())
                ret=true;
              if(forCtxMenu==com.quavanex.PPRNBregistry.action.model.ActionMenuModel.TOOLBAR && actionrep.addInToolBar())
                ret=true;
              if(ret==false)
                continue;
            }
            
            // Added under the configuration Name value of this entry.
            actionReps.addActionRep(configuration.getNameValue(i), 
              ((com.quavanex.PPRNBregistry.action.defaultkit.ActionRow)actionRepset.getRow()).getRep());
           }
      }
      catch ( Exception e )
      {
		java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
        java.lang.System.err.println("Exception in O2A PPRRegistryManager.getActionsOn:"+t.getMessage()+" for "+configuration.getImplValue(i));
        _trace.traceException("PPRRegistryManager.getActionsOn("+uids+") for "+configuration.getImplValue(i),t);
      }
    }
    // The registry key serves as the adapter name here, so category registrations show up as
    // "name*category". Only the contextual and session interfaces are tried, so any other stored
    // object gives no actions.
    if(adapterslist != null)
 {

        String str =  null;
        Object registeredAdapter =  null;
        java.util.Enumeration keys = adapterslist.keys();
        while ( keys.hasMoreElements() )
        {
            str = ( string ) keys.nextElement();
            registeredAdapter = adapterslist.get(str);
            // Same per-adapter isolation as the first pass, reported with the registry key.
            try
            {
              if(_trace.isTracing(1))
                _trace.traceText("!!!! PPRRegistryManager getActionsOn "+str);
              
              com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet actionRepset2 = null;
              if ( registeredAdapter is com.quavanex.PPRNBregistry.action.interfaces.PPRContextualActionAdapterIF )
                actionRepset2 =
                 ( ( com.quavanex.PPRNBregistry.action.interfaces.PPRContextualActionAdapterIF ) registeredAdapter).getActionsOn(iSession, iWidgetContext, uids);
              else if(registeredAdapter is com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterSessionIF)
                actionRepset2 =
                 ( ( com.quavanex.PPRNBregistry.action.interfaces.ActionAdapterSessionIF ) registeredAdapter).getActionsOn(iSession, uids);
                            
              if(actionRepset2!=null)
              while(actionRepset2.next())
                {
                   if(((com.quavanex.PPRNBregistry.action.defaultkit.ActionRow)actionRepset2.getRow()).getRep()!=null)
                   {
                      com.quavanex.PPRNBregistry.action.interfaces.ActionRepIF actionrep=((com.quavanex.PPRNBregistry.action.defaultkit.ActionRow)actionRepset2.getRow()).getRep();
                      bool ret=false;
                      if(forCtxMenu==com.quavanex.PPRNBregistry.action.model.ActionMenuModel.BOTH)
                        ret=true;
                      if(forCtxMenu==com.quavanex.PPRNBregistry.action.model.ActionMenuModel.CTXMENU && actionrep.addInCtxMenu())
                        ret=true;
                      if(forCtxMenu==com.quavanex.PPRNBregistry.action.model.ActionMenuModel.TOOLBAR && actionrep.addInToolBar())
                        ret=true;
                      if(ret==false)
                        continue;
                   }
                    // Uses the same menu filter as the first pass, and the row is added under the
                    // registry key.
                    actionReps.addActionRep(
                    str,
                    ((com.quavanex.PPRNBregistry.action.defaultkit.ActionRow)actionRepset2.getRow()).getRep());
                 }
            }
            catch(Exception e)
            {
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
                java.lang.System.err.println("Exception in O2A PPRRegistryManager.getActionsOn:"+t.getMessage()+" for "+str);
                _trace.traceException("PPRRegistryManager.getActionsOn("+uids+") for "+str,t);
            }
        }
    }
 
    return actionReps;
  }

 }
 
 /// <summary>
 /// Outside portlet mode this is always true. In portlet mode it needs the EnableO2AInWP property
 /// to equal exactly "true", which is its default. It also needs a dialog stored under
 /// MENU_MODEL_CONTAINER_PROPERTY whose document path starts with "/LCANavClient" or "/Root". For
 /// example, "/Root/page" gives true, while a property value of "TRUE" gives false because the
 /// comparison is case-sensitive.
 /// </summary>
 public virtual bool isRegisterActionAvailable(com.quavanex.catjsystem.CATSession iSession)
 {
   if(isWPMode(iSession))
   {
     String isWPActionPanelEnable = java.lang.System.getProperties().getProperty("EnableO2AInWP", "true");
     if(isWPActionPanelEnable.Equals("true"))
     {
     com.quavanex.catjdialog.CATDialog wsActionViewDialog = (com.quavanex.catjdialog.CATDialog)iSession.getVolatileProperty(com.quavanex.PPRNBregistry.action.model.ActionMenuModel.MENU_MODEL_CONTAINER_PROPERTY);
     if(wsActionViewDialog!=null)
     {
        String webpageName = com.quavanex.catjdialog.CATDocumentManager.getDocumentManager(wsActionViewDialog).getPath();
        if(webpageName.StartsWith("/LCANavClient", StringComparison.Ordinal)||webpageName.StartsWith("/Root", StringComparison.Ordinal))
          return true;
     }
     return false;
     }
     else
       return false;
   }
 
   return true;
 
 }
 
 /// <summary>
 /// A session type of 2 is treated as portlet mode, the same test used in getActionsOn and
 /// getActionController.
 /// </summary>
 public virtual bool isWPMode(com.quavanex.catjsystem.CATSession iSession)
 {
     com.quavanex.catjdialog.CATSessionManager sessionManager 
       = com.quavanex.catjdialog.CATSessionManager.getSessionManager(iSession);
     bool isPortletMode
       = sessionManager.getSessionType() == 2;
 
   return isPortletMode;
 
 }
}
}
