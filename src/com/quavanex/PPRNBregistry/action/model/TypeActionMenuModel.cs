/*
 * Abstract action menu model whose actions are found by object type. setType2Action builds one
 * portal UID per adapter, environment and type entry and asks the session's PPRActionManager for
 * the internal and external action lists. Every command handler, whether for group menu, menu or
 * toolbar commands, asks the subclass for its targets through retrievePortalUIDList and hands the
 * command to launchAction. All fields start null until setType2Action is called.
 */
using System;

using com.ms.vjsharp;

using com.quavanex.catjdialog;
using com.quavanex.catjsystem.catjsymonitor;


using com.quavanex.PPRNBbase.uid;

using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.dialog.interfaces;

namespace com.quavanex.PPRNBregistry.action.model
{
public abstract class TypeActionMenuModel :
  ActionMenuModel
{
  public    String[] _type;
  public    String[] _adapter;
  public    String[] _envrmnt;

  public static CATIMonitor       _trace = CATIMonitor.getCATIMonitor(typeof(TypeActionMenuModel));

  public TypeActionMenuModel()
  {
    _type = null;
    _adapter = null;
    _envrmnt = null;
  }

  public TypeActionMenuModel(CATDialog container) : base(container)
  {
    _type = null;
    _adapter = null;
    _envrmnt = null;
  }

  public TypeActionMenuModel(CATDialog container, String category) : base(container, category, BOTH)
  {
    _type = null;
    _adapter = null;
    _envrmnt = null;
  }

  public TypeActionMenuModel(CATDialog container, PPRWidgetDialogIF parent) : base(container, parent)
  {
    _type = null;
    _adapter = null;
    _envrmnt = null;
  }
  public TypeActionMenuModel(CATDialog container, PPRWidgetDialogIF parent, String category) : base(container, parent, category, BOTH)
  {
    _type = null;
    _adapter = null;
    _envrmnt = null;
  }

  /// <summary>
  /// The three arrays are parallel, and types drives the loop, so adapter and env must be at least
  /// as long as types. The manager is started before its session property is read.
  /// </summary>
  public virtual void setType2Action(String [] adapter, String [] env, String [] types)
  {
    if (_trace.isTracing(1))
      _trace.traceText("setType2Action TypeActionMenuModel category="+category);
    _type = types;
    _adapter = adapter;
    _envrmnt = env;
    PPRActionManager.startPPRActionManager(_session);
    PPRActionManager manager = (PPRActionManager)_session.getProperty("PPR.ActionManager");
    
    // One UID per type: two types give two UIDs, built from adapter[i], env[i] and types[i].
    PortalUID [] uids = new PortalUID[types.Length];
    for (int i = 0 ;i<types.Length; i++)
      uids[i] = PortalUID.getPortalUID(adapter[i],env[i],"", types[i]);

    if (manager != null)
    {
      if (_trace.isTracing(1))
        _trace.traceText("### \nTypeActionMenuModel setType2Action  ");

      // The container is set as a volatile session property, or removed when absent, just before
      // the action lists are fetched.
      if (_session != null)
      {
        if (_container != null)
          _session.setVolatileProperty(MENU_MODEL_CONTAINER_PROPERTY, _container);
        else
          _session.removeVolatileProperty(MENU_MODEL_CONTAINER_PROPERTY);
      }
      
      // Both lists are rebuilt on each call; when no manager is found they keep their previous
      // values.
      actionsList = manager.getActionsList(uids, _widgetContext, this, BOTH);
      actionsSet  = manager.getExternalActionsList(_session, uids, _widgetContext, category, BOTH);
    }
  }

  public override void onGroupMenuCommand(CATDialog       iSource,
                         CATNotification iNotification, Object iData)
  {
    // The cast assumes the notification came through PPRGroupMenuModel's grouped routing.
    PPRGroupMenuNotification notif = (PPRGroupMenuNotification)iNotification;
    PortalUID [] uids = retrievePortalUIDList();
    launchAction(iSource, notif.getCommand(), uids);
  }

  public override void OnMenuCommand(CATDialog       iSource,
                         CATNotification iNotification, Object iData)
  {
    CATMenuNotification notif = (CATMenuNotification)iNotification;

    PortalUID [] uids = retrievePortalUIDList();
    launchAction(iSource, notif.getCommand(), uids);

  }

  public override void OnToolBarCommand(CATDialog       iSource,
                          CATNotification iNotification, Object iData)
  {
    CATToolbarCommandNotification notif = (CATToolbarCommandNotification)iNotification; 
    PortalUID [] uids = retrievePortalUIDList();
    launchAction(iSource, notif.getCommand(), uids);

  }

  /// <summary>
  /// Subclasses supply the current targets; TableToolbarActionMenuModel returns null for an empty
  /// selection.
  /// </summary>
  public abstract PortalUID [] retrievePortalUIDList();

}//-public class TypeActionMenuModel:
}
