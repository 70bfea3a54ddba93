/*
 * Collects actions under one name and icon. _list, _nls and _icons are parallel vectors: index i
 * in each gives a listener ID, its display name and its icon. The private addAction builds the ID
 * "widget.method.inputType" and adds it only if absent. The public overloads append the name and
 * icon only when the ID was new, which keeps the three vectors aligned. addActions merges another
 * list and skips IDs already present.
 */
using System;
using com.ms.vjsharp;
using com.quavanex.PPRNBregistry.action.model;
using com.quavanex.PPRNBregistry.action.type;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.dialog;
using com.quavanex.PPRNBregistry.dialog.interfaces;

namespace com.quavanex.PPRNBregistry.action.type
{
public class ActionList
{
  private static CATTrace _trace = new CATTrace("ActionList");

  public java.util.Vector     _list = null; // FuncName
  public java.util.Vector     _nls  = null; // nls
  public java.util.Vector     _icons = null;

  public String _name;
  public String _icon;
  /// <summary>
  /// The vectors stay null until the first add, so a new list reports zero widgets.
  /// </summary>
  public ActionList(String name, String icon)
  {
    _list = null;
    _nls = null;
    _icons = null;
    _name = name;
    _icon = icon;
  }

  public ActionList(PPRWidgetDialog widget, ActionDescription desc) : this(desc.getActionName(), desc.getIcon())
  {
    _trace.println("ActionListPPRWidgetDialog");
    // The display name and icon are added only when the key was new, so a duplicate leaves all
    // three vectors unchanged.
    if (addAction(widget.getCtrlName(), desc.getMethodActionName(), desc.getInputType()))
    {
      if (_nls == null) _nls = new java.util.Vector();
      if (_icons == null) _icons = new java.util.Vector();      
      _nls.addElement(widget.getNLSName());
      _icons.addElement(desc.getIcon());      
    }
  }
  public ActionList(PPRWidgetDialogIF iWidgetIF, ActionDescription desc) : this(desc.getActionName(), desc.getIcon())
  {
    _trace.println("ActionList PPRWidgetDialogIF");
    if (addAction(iWidgetIF.getCtrlName(), desc.getMethodActionName(), desc.getInputType()))
    {
      if (_nls == null) _nls = new java.util.Vector();
      if (_icons == null) _icons = new java.util.Vector();      
      _trace.println("iWidgetIF.getNLSName()="+iWidgetIF.getNLSName());
      _nls.addElement(iWidgetIF.getNLSName());
      _icons.addElement(desc.getIcon());      
    }
  }

  /* === ajout de 2 widgetIF ou PPRWidgetDialog(found NLS)=== */
  public virtual void addAction(PPRWidgetDialogIF iWidgetIF, ActionDescription desc)
  {
    if (addAction(iWidgetIF.getCtrlName(), desc.getMethodActionName(), desc.getInputType()))
    {
      if (_nls == null) _nls = new java.util.Vector();
      if (_icons == null) _icons = new java.util.Vector();      
      _nls.addElement(iWidgetIF.getNLSName());
      _icons.addElement(desc.getIcon());      
    }
  }
  public virtual void addAction(PPRWidgetDialog widget, ActionDescription desc)
  {
    if (addAction(widget.getCtrlName(), desc.getMethodActionName(), desc.getInputType()))
    {
      if (_nls == null) _nls = new java.util.Vector();
      if (_icons == null) _icons = new java.util.Vector();      
      _nls.addElement(widget.getNLSName());
      _icons.addElement(desc.getIcon());      
    }
  }

  /// <summary>
  /// Merge example: the current list holds "W.run.1" and the other holds "W.run.1" and "V.open.0";
  /// only "V.open.0" is added, together with its name and icon.
  /// </summary>
  public virtual void addActions(ActionList lst_actions)
  {
    int count = lst_actions.getNumberOfWidget();
    for (int i=0;i<count;i++)
    {
      // Reading by index from the other list assumes its three vectors are aligned.
      String listenerID = lst_actions.getListenerID(i);
      if (_list == null) _list = new java.util.Vector();
      if (_nls == null) _nls = new java.util.Vector();
      if (_icons == null) _icons = new java.util.Vector();      
      if (!_list.contains(listenerID))
      {
          _list.addElement(listenerID);
          _nls.addElement(lst_actions.getListenerNLSName(i));
          _icons.addElement(lst_actions.getIcon(i));          
      }
    }
  }

  /// <summary>
  /// Returns 0 before any action has been added.
  /// </summary>
  public virtual int getNumberOfWidget()
  {
    if (_list == null)
      return 0;
    return _list.size();
  }

  /// <summary>
  /// Returns null when no icons exist yet; an index past the end throws.
  /// </summary>
  public virtual String getIcon(int idx)
  {
    if (_icons == null) return null;
    return (String)_icons.elementAt(idx);
  }

  public virtual String getListenerNLSName(int idx)
  {
    if (_nls == null) return null;
    return (String)_nls.elementAt(idx);
  }

  public virtual String getListenerID(int idx)
  {
    if (_list == null) return null;
    return (String)_list.elementAt(idx);
  }
  /// <summary>
  /// The icon of the whole list, distinct from the per-entry icons returned by getIcon(int).
  /// </summary>
  public virtual String getIcon()
  {
    return _icon;
  }
  public virtual String getName()
  {
    return _name;
  }
  private bool addAction(String widget, String method, int inputType)
  {
      if (_list == null) { _list = new java.util.Vector();}
      // Example: widget "W", method "run" and input type 2 give "W.run.2"; the same triple always
      // gives the same key, so it is deduplicated.
      String name = widget + "." + method + "." + inputType;
      _trace.println("ActionList addAction("+widget+","+method+","+inputType+")");
      if (!_list.contains(name))
      {
        _list.addElement(name);
        return true;
      }
      return false;
  }
} // -- end of ActionList
}
