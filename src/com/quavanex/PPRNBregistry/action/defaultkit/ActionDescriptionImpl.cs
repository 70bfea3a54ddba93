using System;

namespace com.quavanex.PPRNBregistry.action.defaultkit {
 public
 class ActionDescriptionImpl : com.quavanex.PPRNBregistry.action.interfaces.ActionDescription {
 public System.String _name = null;
 public System.String _method = null;
 public System.String[] _types = null;
 public System.String[] _excludedTypes = null;
 public System.String _icon = null;
 /// <summary>
 /// By default an action takes string input, shows in the context menu and stays out of the tool
 /// bar.
 /// </summary>
 public Int32  inputType = com.quavanex.PPRNBregistry.action.interfaces.ActionDescription.STRING;
 public bool _addInCtxMenu = true;
 public bool _addInToolBar = false;

 /**
   * Constructor of a new action description.
   * @param The name of the action.
   * @param The type for which the action applies.
   */
public ActionDescriptionImpl(System.String name, System.String[] types, System.String icon)
    : this(name, types, null, icon) {
}

/// <summary>
/// Any of these may be null. A null icon falls back to the default in getIcon, and null excluded
/// types means none.
/// </summary>
public ActionDescriptionImpl(System.String name, System.String[] types, System.String[] excludedTypes, System.String icon) {
     _name = name;
     _types = types;
     _excludedTypes = excludedTypes;
     _icon = icon;
}
public ActionDescriptionImpl(System.String name, System.String[] types)
     : this(name, types, null,null) {
}

 /**
   * Set the input type.
   * @param The input type
   * @see ActionDescription#INPUT_OR
   * @see ActionDescription#INPUT_AND
   */
 public virtual void setInputType(Int32 type){ inputType = type; }

 /**
   * Get the icon name of the action.
   * @return the icon name
   */
public virtual System.String  getIcon(){
  if (_icon==null) return("PPR_default.gif");
  return(_icon);
}

 /**
   * Returns the name of the action.
   * @return the name of the action.
   */
public virtual System.String getActionName() { return(_name); }


 /**
   * Returns the type associated to the action.
   * @return the array of associated types.
   */
public virtual System.String[] getAssociatedType() {// e.g {All::V5_ProductReference::any, V5_ProductReference::any, V5_Part::any}
      return(_types); 
  }
 
 /**
   * Returns the type excluded from association to the action.
   * @return the array of excluded types.
   */
public virtual System.String[] getExcludedType() {// e.g {V5_CAD_Drawing::any}
      return(_excludedTypes); 
  }
 
 /**
   * Return the method that will be called by java reflection.
   * @return the method to call.
   */
public virtual System.String getMethodActionName() { 
 // Without an explicit method, the name plus "Performed" is used, e.g. "open" gives
 // "openPerformed".
 System.String methodName = _method != null?_method : _name+"Performed";
 return methodName ;
}

/**
   * Set the method that will be called by java reflection.
   * @param The method to call.
   */
public virtual void setMethodActionName(System.String method) { _method = method; }

/**
   * Return the input mechanism.
   * @return action.INPUT_AND or action.INPUT_OR
   * @see ActionAdapter#INPUT_AND
   * @see ActionAdapter#INPUT_OR
   */
public virtual Int32 getInputType() { return(inputType); }

/**
   * Set whether the action is a shared action to be added in the Window Tool bar when the user is authorized.
   * @param flg <code>true</code> if action is for tool bar.
   */
public virtual void setInToolBar(bool flg) 
    {
    _addInToolBar=flg;
}

/**
   * Set whether the action is to be added in the context menu when the user is authorized.
   * @param flg <code>true</code> if action is for context menu.
   */
public virtual void setInCtxMenu(bool flg) 
    {
   _addInCtxMenu=flg;
}

/**
   * Return <code>true</code> if the action is a shared action to be added in the Window Tool bar when the user is authorized.
   * @returns boolean <code>true</code> if action is for tool bar.
   */
public virtual bool addInToolBar() {
 return _addInToolBar;
}

 /**
   * Return <code>true</code> if the action is to be added in the context menu when the user is authorized.
   * @returns boolean <code>true</code> if action is for context menu.
   */
public virtual bool addInCtxMenu() {
 return _addInCtxMenu;
 }
 
 
 /// <summary>
 /// This kit has no menu path, so the action is never grouped into a sub-menu, and it is always
 /// enabled.
 /// </summary>
 public virtual System.String  getPath()
 {
   return null;
 }
 
 public virtual bool isEnabled()
 {
   return true;
 }
}
}
