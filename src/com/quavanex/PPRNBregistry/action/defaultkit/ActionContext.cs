/*
 * Carries the portal ID, portlet flag, session, dialog context and multiple-view flag to
 * context-style adapters and controllers. The portal ID and portlet flag are fixed at
 * construction, while the other values are set afterwards through setters. The multiple-view flag
 * stays false until setMultipleView is called.
 */
using System;

namespace com.quavanex.PPRNBregistry.action.defaultkit {
 public
 class ActionContext : com.quavanex.PPRNBregistry.action.interfaces.PPRActionContext {
 public com.quavanex.catjsystem.CATSession _session = null;
 public System.String _portalID = null;
 public bool _portletMode = false;
 public bool _viewMode = false;
 public com.quavanex.PPRNBregistry.dialog.interfaces.PPRWidgetDialogContextIF _dialogContext = null;

 /// <summary>
 /// PPRRegistryManager passes the current portal ID and whether the session type is 2. It then
 /// calls setDialogContext and setSession before handing the context on.
 /// </summary>
 public ActionContext(System.String iPortalID, bool iPortletMode) {
   _portalID=iPortalID;
   _portletMode=iPortletMode;
 }

 public virtual void setMultipleView(bool iViewMode) 
    {
     _viewMode=iViewMode;
 }
 
 public virtual void setSession(com.quavanex.catjsystem.CATSession iSession) {
   _session=iSession;
 }
 public virtual void setDialogContext(com.quavanex.PPRNBregistry.dialog.interfaces.PPRWidgetDialogContextIF iDialogContext) 
    {
     _dialogContext=iDialogContext;
 }
 
 public virtual com.quavanex.catjsystem.CATSession getSession() {
   return(_session);
 }
 public virtual System.String getPortalID() {
   return(_portalID);
 }
 public virtual bool isPortletMode() {
   return(_portletMode);
 }
 public virtual bool isMultipleViewSupported() 
    {
    return(_viewMode);
 }
 
 /**
   * Return the hosting context.
   * @returns ContainerContextIF The hosting context, null if the action is not hosted from a container.
   */
 public virtual com.quavanex.PPRNBregistry.dialog.interfaces.PPRWidgetDialogContextIF getContainerContext() 
    {
    return(_dialogContext);
   }
}
}
