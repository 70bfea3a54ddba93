/*
 * Merges several menu models into one menu by prefixing each child's command IDs with the menu ID
 * it was registered under and the "__" separator. setInContainer hooks onMenuCommand or
 * onToolbarCommand to the container, depending on the container's type. Those handlers split the
 * incoming command ID and re-send it on the source dialog as a PPRGroupMenuNotification for that
 * menu ID, which reaches the listener that registerMenuModel attached for the ID. The query
 * methods for icon, label, items, check box, checked, submenu and disabled split the composite ID
 * the same way and forward the command part to the registered child model. A vector of registered
 * IDs fixes the order of top-level items, and a hashtable maps each ID to its model.
 */
using System;

using com.ms.vjsharp;

using com.quavanex.catjdialog;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBregistry.action.model
{
/// <summary>
/// Implementing CATMenuModelDisabledEx lets isDisabled queries reach the children that support it.
/// </summary>
public class PPRGroupMenuModel :
  CATMenuModel, CATMenuModelDisabledEx
{
  // Traces
  //-------
  private static readonly CATIMonitor       _trace        = CATIMonitor.getCATIMonitor(typeof(PPRGroupMenuModel));
  // Constants
  //----------
  private const               String        MENU_SEPARATOR = "__";
  // Member vars
  //------------
  private                     CATDialog     _menuContainer;
  /// <summary>
  /// Menu IDs in registration order, each held once; getItems walks it to build the top-level menu.
  /// </summary>
  private                     java.util.Vector      _registeredMenuIds;
  /// <summary>
  /// Menu ID to child model; registering an existing ID again replaces the model here but keeps its
  /// original place in _registeredMenuIds.
  /// </summary>
  private                     java.util.Hashtable   _registeredMenuIds2Model;

  /// <summary>
  /// Both collections are built before setInContainer, so registration can start as soon as the
  /// constructor returns.
  /// </summary>
  public PPRGroupMenuModel(CATDialog iMenuContainer)
  {
      _menuContainer = null;
      _registeredMenuIds = null;
      _registeredMenuIds2Model = null;
      _registeredMenuIds      = new java.util.Vector();
      _registeredMenuIds2Model = new java.util.Hashtable();
      setInContainer(iMenuContainer);
  }

  // Registration and Deregistration
  //--------------------------------
  public virtual void setInContainer(CATDialog iMenuContainer)
  {
    // The container is stored even when null, and the type tests form one if/else chain where the
    // first match wins. Menu providers are routed to onMenuCommand and toolbars to
    // onToolbarCommand; a container matching no test is stored but gets no callback.
    _menuContainer = iMenuContainer;
    if (iMenuContainer != null)
    {
      if (iMenuContainer is CATIMenuProvider)
        ((CATIMenuProvider)iMenuContainer).addCallback(((CATIMenuProvider)iMenuContainer).getMenuNotification(), this, "onMenuCommand", null);
      else if (iMenuContainer is CATToolbar)
      {
        ((CATToolbar)iMenuContainer).addCallback(((CATToolbar)iMenuContainer).getCommandNotification(),   this, "onToolbarCommand", null);
      }
      else if(iMenuContainer is com.quavanex.PPRNBregistry.dialog.interfaces.CATGraphMenuProvider)
      {
        ((com.quavanex.PPRNBregistry.dialog.interfaces.CATGraphMenuProvider)iMenuContainer).addCallback(((com.quavanex.PPRNBregistry.dialog.interfaces.CATGraphMenuProvider)iMenuContainer).getMenuNotification(), this, "onMenuCommand", null);
      }
      else if(iMenuContainer is CATIToolbarHolder)
      {
        ((CATIToolbarHolder)iMenuContainer).addCallback(((CATIToolbarHolder)iMenuContainer).getToolbarNotification(),   this, "onToolbarCommand", null);
      }
    }
  }

  /// <summary>
  /// _menuContainer is cleared whatever container is passed, and the removal tests mirror
  /// setInContainer so the same notification and method name are detached.
  /// </summary>
  public virtual void removeFromContainer(CATDialog iMenuContainer)
  {
    _menuContainer = null;
    if (iMenuContainer != null)
    {
      if (iMenuContainer is CATIMenuProvider)
        ((CATIMenuProvider)iMenuContainer).removeCallback(((CATIMenuProvider)iMenuContainer).getMenuNotification(), this, "onMenuCommand", null);
      else if (iMenuContainer is CATToolbar)
      {
        ((CATToolbar)iMenuContainer).removeCallback(((CATToolbar)iMenuContainer).getCommandNotification(),   this, "onToolbarCommand", null);
      }
      else if(iMenuContainer is com.quavanex.PPRNBregistry.dialog.interfaces.CATGraphMenuProvider)
      {
        ((com.quavanex.PPRNBregistry.dialog.interfaces.CATGraphMenuProvider)iMenuContainer).removeCallback(((com.quavanex.PPRNBregistry.dialog.interfaces.CATGraphMenuProvider)iMenuContainer).getMenuNotification(), this, "onMenuCommand", null);
      }
      else if(iMenuContainer is CATIToolbarHolder)
      {
        ((CATIToolbarHolder)iMenuContainer).removeCallback(((CATIToolbarHolder)iMenuContainer).getToolbarNotification(),   this, "onToolbarCommand", null);
      }
    }
  }

  // interface com.quavanex.catjdialog.CATMenuModel
  //--------------------------------------------------------

  /**
   * @see com.quavanex.catjdialog.CATMenuModel#onMenuCommand
   */
  public virtual void onMenuCommand(CATDialog iSource,
                                       CATNotification iNotification, Object iData)
  {
    // The notification is cast unchecked to CATMenuNotification, which is the only one here that
    // carries a context.
    CATMenuNotification n    = (CATMenuNotification)iNotification;
    sendMenuNotification(iSource,
                       n.getCommand(),
                       n.getContext());
  }

  public virtual void onToolbarCommand(CATDialog iSource,
                                          CATNotification iNotification, Object iData)
  {
    // Toolbar command notifications carry no context, so null is forwarded as the context.
    CATToolbarCommandNotification n = (CATToolbarCommandNotification)iNotification;
    sendMenuNotification(iSource,
                       n.getCommand(),
                       null);
  }

  /// <summary>
  /// Example: "grp__copy" gives the menu ID "grp" and the command "copy", and the notification is
  /// keyed by "grp". Without a separator, both parts are the whole ID. Nothing is sent when the
  /// source is null.
  /// </summary>
  private void sendMenuNotification(CATDialog iSource,
                                    String    iCommandID,
                                    Object    iContext)
  {
    if (_trace.isTracing(1))
      _trace.traceText("PPRGroupMenuModel.sendMenuNotification commandID=" + iCommandID);
    String menuId        = getMenuIdFrom(iCommandID);
    String menuCommandId = getMenuCommandIdFrom(iCommandID);
    if (iSource != null)
    {
      // PPRGroupMenuNotification compares equal by menu ID, so this notification equals the one
      // passed to addCallback in registerMenuModel for the same ID.
      PPRGroupMenuNotification n = new PPRGroupMenuNotification(menuId);
      n.set(iContext, menuCommandId);
      iSource.sendNotification(n);
    }
  }

  // Registration of several CATMenuModels
  //--------------------------------------

  /**
   * Allows to describe a ActionMenuModel
   * @param iMenuId : Menu identifier
   * @param iMenuModel : Menu Model
   */
  public virtual void registerMenuModel(String iMenuId, ActionMenuModel iMenuModel)
  {
      // The ActionMenuModel serves as both the model and the listener, and its onGroupMenuCommand
      // receives the grouped notifications.
      registerMenuModel(iMenuId,
                    iMenuModel,
                    iMenuModel,
                    "onGroupMenuCommand",
                    null);
  }

  /**
   * Allows to describe any Catia CATMenuModel to know internal commands
   * @param iMenuId : Menu identifier
   * @param iMenuModel : Menu Model
   */
  public virtual void registerMenuModel(String      iMenuId,
                                        CATMenuModel iMenuModel,
                                        Object       iObjectListener,
                                        String       iMethod,
                                        Object       iData)
  {
    if (_trace.isTracing(1))
      _trace.traceText("PPRGroupMenuModel.registerMenuModel iMenuId=" + iMenuId);
    // A null ID or null model is ignored without any warning.
    if (iMenuId != null &&
        iMenuModel != null)
    {
      // A duplicate ID only logs a warning; the model is still replaced and another callback is
      // still added below.
      if (_registeredMenuIds.contains(iMenuId))
      {
        java.lang.System.err.println("WARNING! PPRGroupMenuModel already contains "+iMenuId);
        _trace.traceText("WARNING! PPRGroupMenuModel already contains " + iMenuId);
      }
      else
        _registeredMenuIds.addElement(iMenuId);

      _registeredMenuIds2Model.put(iMenuId, iMenuModel);
      // The ActionMenuModel is detached from the shared container so that the container does not
      // also call it directly with the prefixed command IDs.
      if (iMenuModel is ActionMenuModel)
      {
        if (_trace.isTracing(1))
          _trace.traceText("PPRGroupMenuModel.registerMenuModel unregister direct callback for ActionMenuModel");

        // OnMenu model must not be registered directly
        ((ActionMenuModel)iMenuModel).removeFromContainer(_menuContainer);
      }
      // The listener is attached only when a container is already set, so registering before
      // setInContainer leaves the model unreachable by commands.
      if (_menuContainer != null)
        _menuContainer.addCallback(new PPRGroupMenuNotification(iMenuId), iObjectListener, iMethod, iData);
    }
  }

  /// <summary>
  /// Returns null for a null ID or for an ID that was never registered.
  /// </summary>
  public virtual CATMenuModel getMenuModelFromId(String iMenuId)
  {
    CATMenuModel model = null;
    if (iMenuId!=null)
      model = (CATMenuModel)_registeredMenuIds2Model.get(iMenuId);
    return model;
  }
  /// <summary>
  /// Cuts at the first "__" only, so "a__b__c" gives "a". A null ID returns null.
  /// </summary>
  private String getMenuIdFrom(String iCommandID)
  {
    String menuId = iCommandID;
    if (iCommandID != null)
    {
      int split = iCommandID.IndexOf(MENU_SEPARATOR, StringComparison.Ordinal);
      if (split != -1)
        menuId = iCommandID.Substring(0, split);
    }
    return menuId;
  }
  /// <summary>
  /// Keeps everything after the first "__", so "a__b__c" gives "b__c", which a nested group model
  /// can split again.
  /// </summary>
  private String getMenuCommandIdFrom(String iCommandID)
  {
    String menuId = iCommandID;
    if (iCommandID != null)
    {
      int split = iCommandID.IndexOf(MENU_SEPARATOR, StringComparison.Ordinal);
      if (split != -1)
        menuId = iCommandID.Substring(split+MENU_SEPARATOR.Length);
    }
    return menuId;
  }
  /// <summary>
  /// Performs the same lookup as getMenuModelFromId, after taking the menu ID from a full command
  /// ID.
  /// </summary>
  private CATMenuModel getMenuModelFromCommand(String iCommandID)
  {
    CATMenuModel model = null;
    String menuId          = getMenuIdFrom(iCommandID);

    if (menuId!=null)
      model = (CATMenuModel)_registeredMenuIds2Model.get(menuId);
    return model;
  }

  /**
   * @see com.quavanex.catjdialog.CATMenuModel#getItemIcon
   */
  public virtual String getItemIcon(String iCommandID, Object iContext)
  {
    // Returns null for a null command or an unregistered prefix; otherwise it returns the child's
    // icon for the unprefixed command.
    String iconLocation = null;
    if (iCommandID != null)
    {
      String menuId               = getMenuIdFrom(iCommandID);
      CATMenuModel model          = getMenuModelFromId(menuId);
      String        menuCommandId = getMenuCommandIdFrom(iCommandID);

      if (model!=null)
        iconLocation = model.getItemIcon(menuCommandId,iContext);
    }
    return iconLocation;
  }

  /**
   * @see com.quavanex.catjdialog.CATMenuModel#getItemLabel
   */
  public virtual String getItemLabel(String iCommandID, Object iContext)
  {
    String label = null;
    if (iCommandID != null)
    {
      String menuId               = getMenuIdFrom(iCommandID);
      CATMenuModel model          = getMenuModelFromId(menuId);
      String        menuCommandId = getMenuCommandIdFrom(iCommandID);

      if (model!=null)
        label = model.getItemLabel(menuCommandId,iContext);
    }
    return label;
  }

  /**
   * @see com.quavanex.catjdialog.CATMenuModel#getItems
   */
  public virtual java.util.Enumeration getItems(String iCommandID, Object iContext)
  {
    // In both branches, every returned item is re-prefixed with its menu ID, so later calls route
    // back to the same child.
    java.util.Vector items = new java.util.Vector();
    // Submenu case: the child lists the items under its own command, e.g. a child registered as
    // "grp" returning "paste" yields "grp__paste".
    if (iCommandID != null)
    {
      String menuId             = getMenuIdFrom(iCommandID);
      CATMenuModel model  = getMenuModelFromId(menuId);
      String menuCommandId      = getMenuCommandIdFrom(iCommandID);
      if (model!=null)
      {
        java.util.Enumeration submenus = model.getItems(menuCommandId,iContext);
        while (submenus.hasMoreElements())
        {
          items.addElement(menuId + MENU_SEPARATOR + submenus.nextElement());
        }
      }
    }
    else
    {
      // Top-level case: the top-level items of each registered model are concatenated in
      // registration order. Example: A gives x and y, B gives nothing, C gives z, which yields
      // "A__x", "A__y", "$$$separator$$$", "C__z".
      int count = _registeredMenuIds.size();
      String menuId;
      CATMenuModel model;
      bool separatorNeeded = true;
      for (int i =0 ; i< count; i++)
      {
        menuId = (String)_registeredMenuIds.elementAt(i);
        // The model is never null here, because registerMenuModel stores an ID only together with
        // a non-null model.
        model  = getMenuModelFromId(menuId);
        separatorNeeded = true;
        // The body runs before the increment step adds each element, so the separator test sees
        // the list as it was before this model's first item.
        for (java.util.Enumeration submenus = model.getItems(null,iContext);
                  submenus.hasMoreElements(); items.addElement(menuId + MENU_SEPARATOR + submenus.nextElement()))
        {
            if(separatorNeeded)
            {
              separatorNeeded = false;
              // A separator is added only between models that produce items, never at the start of
              // the list.
              if(!(items.isEmpty()))
                items.addElement("$$$separator$$$");
            }
        }
        
      }
    }
    return items.elements();
  }

  /**
   * @see com.quavanex.catjdialog.CATMenuModel#isCheckBox
   */
  public virtual bool isCheckBox(String iCommandID, Object iContext)
  {
    // Returns false for a null command or an unregistered prefix.
    bool isCheckBox = false;
    if (iCommandID != null)
    {
      String menuId               = getMenuIdFrom(iCommandID);
      CATMenuModel model          = getMenuModelFromId(menuId);
      String        menuCommandId = getMenuCommandIdFrom(iCommandID);

      if (model!=null)
        isCheckBox = model.isCheckBox(menuCommandId,iContext);
    }
    return isCheckBox;
  }

  /**
   * @see com.quavanex.catjdialog.CATMenuModel#isChecked
   */
  public virtual bool isChecked(String iCommandID, Object iContext)
  {
    bool isChecked    = false;
    if (iCommandID != null)
    {
      String menuId               = getMenuIdFrom(iCommandID);
      CATMenuModel model          = getMenuModelFromId(menuId);
      String        menuCommandId = getMenuCommandIdFrom(iCommandID);

      if (model!=null)
        isChecked = model.isChecked(menuCommandId,iContext);
    }
    return isChecked;
  }

  /**
   * @see com.quavanex.catjdialog.CATMenuModel#isSubMenu
   */
  public virtual bool isSubMenu(String iCommandID, Object iContext)
  {
    bool isSubMenu = false;
    if (iCommandID != null)
    {
      String menuId               = getMenuIdFrom(iCommandID);
      CATMenuModel model          = getMenuModelFromId(menuId);
      String        menuCommandId = getMenuCommandIdFrom(iCommandID);

      if (model!=null)
        isSubMenu = model.isSubMenu(menuCommandId,iContext);
    }
    return isSubMenu;
  }

  /**
   * @see com.quavanex.catjdialog.CATMenuModel#isDisabled
   */
  public virtual bool isDisabled(String iCommandID, Object iContext)
  {
    // Returns false for a null command or an unregistered prefix.
    bool isDisabled = false;
    if (iCommandID != null)
    {
      String menuId               = getMenuIdFrom(iCommandID);
      CATMenuModel model          = getMenuModelFromId(menuId);
      String        menuCommandId = getMenuCommandIdFrom(iCommandID);

      // Children that do not implement CATMenuModelDisabledEx are always reported as enabled.
      if (model!=null && model is CATMenuModelDisabledEx)
        isDisabled = ((CATMenuModelDisabledEx)model).isDisabled(menuCommandId, iContext);
    }
    return isDisabled;
  }
}
}
