/*
 * Keeps, for each session, one manager that collects dialog widgets announced through a session
 * hookup notification and works out which widget actions apply to a selection of portal uids.
 * Widgets enter the widget list through the hookup callback and leave it through their close
 * notification or when the session closes. Each getActionsList call rebuilds two tables from that
 * list: the provider table (control name, then widget ID, then widget) and the type table
 * (lower-case type, then action name, then ActionList). It then merges the entries found for every
 * uid type and extension. External actions and action controllers are passed on to the registry
 * manager, using the session token of the first uid's adapter.
 */
using System;
using com.quavanex.catjdialog;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.catjwsinfra;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.type;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.action.model;
using com.quavanex.PPRNBregistry.dialog.interfaces;
using com.quavanex.PPRNBregistry.services.register;
using com.quavanex.PPRNBregistry.dialog;
namespace com.quavanex.PPRNBregistry.action
{
/// <summary>
/// This manager returns Actions which are registered to a given instance.
/// When Workbench manager starts , it also starts action manager.
/// Action manager listens to  the hookup dedicated to register/unregister dialog.
/// Actually the manager gets at this hookup the widget. Widget implements getSupportedActions mthod and action manager takes it.
/// PPR Customization is done the same way but we provide an management object for widget.
/// </summary>
public partial class PPRActionManager : CATISessionListener
{
/// <summary>
/// Class-wide lock used by startPPRActionManager, so that two threads starting the manager for one
/// session cannot both find the property empty and create two managers.
/// </summary>
private static java.lang.Class classLock = java.lang.Class.forName("com.quavanex.PPRNBregistry.action.PPRActionManager");
/// <summary>
/// Maps a lower-case, interned type name (or "all", or a dotted segment) to a table of action name
/// to ActionList; it is cleared and refilled by registerActionList on every getActionsList call.
/// </summary>
private java.util.Hashtable ActionsOnType = null;
/// <summary>
/// Maps a widget control name to a table of widget ID to widget; the first widget seen for an ID is
/// kept, and a control-name entry is dropped once its inner table is empty.
/// </summary>
private java.util.Hashtable provider = null;
/// <summary>
/// Widgets announced through the hookup, in arrival order; the same widget can appear more than
/// once because registration does not check for duplicates.
/// </summary>
private java.util.Vector i_widget = null;
public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRActionManager));
/// <summary>
/// Static notification object shared by every manager; adding and removing the hookup callback both
/// pass this same instance, so they must stay paired on it.
/// </summary>
public static CATHookupNotification _WRegisterNotification = new CATHookupNotification(null);
/// <summary>
/// Create a PPRActionManager to the session.
/// * @param session the session
/// </summary>
public PPRActionManager(CATSession _session) {
if (_trace.isTracing(1)) {
_trace.traceText("PPRActionManager add callback on hookup");
}
// Subscribes registerWidget to the session hookup and listens for session events, so that close is
// called when the session ends.
CATHookup hookup = com.quavanex.catjdialog.CATHookup.getHookup(_session);
hookup.addCallback(_WRegisterNotification, this, "registerWidget", null);
_session.addSessionListener(this);
}
/// <summary>
/// * @param session the session
/// </summary>
public virtual void close(CATSession session) {
lock(this) {
if (_trace.isTracing(1)) {
_trace.traceText("PPRActionManager close session");
}
// Drops the type table here; the provider table is emptied below, one widget at a time, through
// removeProvider.
this.ActionsOnType = null;
if (session != null) {
CATHookup hookup = com.quavanex.catjdialog.CATHookup.getHookup(session);
hookup.removeCallback(_WRegisterNotification, this, "registerWidget", null);
}
// Each widget loses its close callback before its provider entry is removed, so a widget closing
// later cannot call back into a manager whose widget list is already null.
java.util.Enumeration lst = this.i_widget != null ? this.i_widget.elements() : null;
if (lst != null) {
while (lst.hasMoreElements()) {
object elt = lst.nextElement();
if (elt is PPRWidgetDialog)
((PPRWidgetDialog)elt).removeCallback(((PPRWidgetDialog)elt).getCloseNotification(), this, "unregisterWidget", null);
this.removeProvider((PPRWidgetDialogIF)elt);
}
this.i_widget = null;
}
}
}
/// <summary>
/// Gets the session property containing the manager. JavaDoc:Property="PPR.ActionManager".
/// * @return this session property
/// </summary>
public static PPRActionManager getPPRActionManager(CATSession _session) {
// Returns null when startPPRActionManager has not yet run for this session.
return ((PPRActionManager)_session.getProperty("PPR.ActionManager"));
}
/// <summary>
/// Launch the action manager attached to this session.
/// </summary>
public static void startPPRActionManager(CATSession _session) {
lock(classLock) {
if (PPRActionManager._trace.isTracing(1)) {
PPRActionManager._trace.traceText("PPRActionManager startPPRActionManager in session");
}
// Creates at most one manager per session; later calls find the stored property and do nothing.
PPRActionManager manager = (PPRActionManager)_session.getProperty("PPR.ActionManager");
if (manager == null) {
manager = new PPRActionManager(_session);
_session.setProperty("PPR.ActionManager", manager);
}
}
}
/// <summary>
/// Register a widget for one of its icon.
/// * @param iDialog the notification
/// * @param iNotification the hookup notification
/// * @param iData type the NotificationData
/// </summary>
public virtual void registerWidget(CATDialog iDialog, CATNotification iNotification, object iData) {
lock(this) {
if (_trace.isTracing(1)) {
_trace.traceText("registerWidget notification=" + iDialog + " iNotification=" + iNotification);
}
// Only hookup objects that implement the widget interface are kept, and other objects are ignored.
// Dialog widgets also get a close callback, so they unregister themselves when they close.
if (((CATHookupNotification)iNotification).getObject() != null && ((CATHookupNotification)iNotification).getObject() is PPRWidgetDialogIF) {
PPRWidgetDialogIF widget = (PPRWidgetDialogIF)((CATHookupNotification)iNotification).getObject();
if (widget is PPRWidgetDialog)
((PPRWidgetDialog)widget).addCallback(((PPRWidgetDialog)widget).getCloseNotification(), this, "unregisterWidget", null);
if (this.i_widget == null)
this.i_widget = new java.util.Vector();
if (_trace.isTracing(1)) {
_trace.traceText("registerWidget widget=" + widget + " isContain widget=" + this.i_widget.contains(widget));
}
// Only stores the widget; its actions are read later, when registerActionList rebuilds the tables.
this.i_widget.addElement(widget);
}
}
}
/// <summary>
/// Adds one widget's actions to the type table for the given uids. Without a menu model, the
/// widget's general actions and its uid-specific actions are concatenated; with one, only the
/// model's actions are used. A widget whose control name is empty adds neither a provider entry nor
/// any action.
/// </summary>
private void registerWidget(PPRWidgetDialogIF widget, ActionMenuModel amm, PortalUID[] uid, bool multiSel, int forCtxMenu) {
lock(this) {
if (_trace.isTracing(1)) {
_trace.traceText("registerWidget : ");
}
ActionDescription[] actions = null;
if (amm == null) {
ActionDescription[] actions1 = widget.getSupportedActions();
ActionDescription[] actions2 = widget.getSupportedActions(uid);
// A null list from the widget counts as empty, so the concatenation below cannot fail on either
// part.
if (actions1 == null) {
actions1 = new ActionDescription[0];
}
if (actions2 == null) {
actions2 = new ActionDescription[0];
}
if (_trace.isTracing(1)) {
_trace.traceText(">>>>PPRActionManager actions1=" + actions1 + " actions2=" + actions2);
}
// General actions come first, then uid-specific ones; for example 2 and 3 actions give a 5-slot
// array with the uid-specific ones in slots 2 to 4.
actions = new ActionDescription[actions1.Length + actions2.Length];
for (int i = 0; i < actions1.Length; i++) {
actions[i] = actions1[i];
}
for (int i = 0; i < actions2.Length; i++) {
actions[i + actions1.Length] = actions2[i];
}
}
else actions = amm.getSupportedActions(uid);
if (this.ActionsOnType == null)
this.ActionsOnType = new java.util.Hashtable();
if (this.provider == null)
this.provider = new java.util.Hashtable();
if (_trace.isTracing(1)) {
_trace.traceText(">>PPRActionManager registerWidget<<");
_trace.traceText(">>>>PPRActionManager Widget Name=" + widget.getCtrlName() + " Id=" + widget.getWidgetID() + " actions=" + actions);
}
if (actions != null && widget.getCtrlName().Length != 0) {
string iD = widget.getWidgetID();
// The first widget registered under a control name and ID stays in the table; a later widget with
// the same pair is not stored.
if (!this.provider.containsKey(widget.getCtrlName())) {
java.util.Hashtable hWLst = new java.util.Hashtable();
hWLst.put(iD, widget);
this.provider.put(widget.getCtrlName(), hWLst);
}
else {
java.util.Hashtable hWLst = (java.util.Hashtable)this.provider.get(widget.getCtrlName());
if (!hWLst.containsKey(iD)) {
hWLst.put(iD, widget);
}
}
if (_trace.isTracing(1)) {
_trace.traceText(">>>>>>PPRActionManager actions length=" + actions.Length);
}
java.util.Hashtable actionMap = null;
for (int bc = 0; bc < actions.Length; bc++) {
if (_trace.isTracing(1)) {
_trace.traceText(">>>>>>PPRActionManager actions[" + bc + "] actions[bc].addInCtxMenu()=" + actions[bc].addInCtxMenu() + " actions[bc].addInToolBar()=" + actions[bc].addInToolBar() + " forCtxMenu=" + forCtxMenu);
}
// An action must target the context menu or the toolbar. With BOTH every such action passes; with
// CTXMENU or TOOLBAR only actions flagged for that target pass.
if (actions[bc].addInCtxMenu() || actions[bc].addInToolBar()) {
bool addActionInMenu = false;
if (forCtxMenu == ActionMenuModel.BOTH) addActionInMenu = true;
if (forCtxMenu == ActionMenuModel.CTXMENU && actions[bc].addInCtxMenu()) addActionInMenu = true;
if (forCtxMenu == ActionMenuModel.TOOLBAR && actions[bc].addInToolBar()) addActionInMenu = true;
if (addActionInMenu) {
// An input type of 10 or more passes for any selection, while a lower input type passes only when
// a single uid is selected.
if (actions[bc].getInputType() > 9 || actions[bc].getInputType() < 10 && !multiSel) {
string[] types = actions[bc].getAssociatedType();
string[] excludedTypes = actions[bc].getExcludedType();
bool ret = false;
java.util.Vector lstOK = null;
// An action with no associated types is never recorded. If any uid matches an excluded type,
// checked with severity 1, the action is skipped; otherwise every uid must match an associated
// type, and the matched types are collected in lstOK.
if (types != null) {
lstOK = new java.util.Vector();
if (excludedTypes != null) {
ret = this.isTypeInList(uid, excludedTypes, 1, lstOK);
if (ret)
ret = false;
else ret = this.isTypeInList(uid, types, 0, lstOK);
}
else ret = this.isTypeInList(uid, types, 0, lstOK);
}
if (ret) {
int typeCount = lstOK.size();
for (int ij = 0; ij < typeCount; ij++) {
System.String currentType = (System.String)lstOK.elementAt(ij);
if (_trace.isTracing(1)) {
_trace.traceText(">>>>>>PPRActionManager type=" + currentType + " action=" + actions[bc].getActionName());
}
// Actions with the same name under one type share one ActionList, which gathers each widget that
// supplies that action.
if (!this.ActionsOnType.containsKey(currentType)) {
actionMap = new java.util.Hashtable();
actionMap.put(actions[bc].getActionName(), new ActionList(widget, actions[bc]));
}
else {
actionMap = this.getActionsOnType(currentType);
if (!actionMap.containsKey(actions[bc].getActionName())) {
actionMap.put(actions[bc].getActionName(), new ActionList(widget, actions[bc]));
}
else {
ActionList lstActions = (ActionList)actionMap.get(actions[bc].getActionName());
lstActions.addAction(widget, actions[bc]);
}
}
// The type is stored interned. Lookups use Hashtable equality, so interning does not change which
// entry is found.
this.ActionsOnType.put(System.String.Intern(currentType), actionMap);
}
}
}
}
}
}
}
else if (_trace.isTracing(1)) {
_trace.traceText(">>>>PPRActionManager No Action");
}
}
}
/// <summary>
/// With severity 0, every non-null uid must match a type (by its own type or, failing that, its
/// Extension parameter), and the loop stops at the first miss. Each matched name is added to lstOK
/// once. With severity 1, the method returns true at the first uid that matches and adds nothing.
/// An empty uid array gives false.
/// </summary>
private bool isTypeInList(PortalUID[] uids, string[] types, int severity, java.util.Vector lstOK) {
bool ret = true;
int uidCount = uids.Length;
if (uidCount == 0)
ret = false;
for (int ij = 0; ij < uidCount && (ret != false || severity == 1); ij++)
if (uids[ij] != null) {
string type = uids[ij].getType();
if (type != null) {
type = type.ToLower();
int size = types.Length;
// A type already collected for an earlier uid counts as a match without checking the list again,
// which also keeps duplicates out of lstOK.
ret = lstOK.contains(type);
for (int t = 0; t < size && !ret; t++) {
if (types[t] != null) {
string currentType = types[t].ToLower();
// For example, uid type "Part" against the list {"pa*"} lowercases to "part". It is not "all" and
// not equal, but isSubType finds the prefix "pa", so "part" matches and is collected.
if (currentType.Equals("all"))
ret = true;
else if (currentType.Equals(type))
ret = true;
else ret = this.isSubType(type, currentType);
}
if (ret && severity != 1) {
lstOK.addElement(type);
}
}
}
// check Extension
if (ret == false) {
// The Extension parameter is checked only when the uid's own type did not match, and it is
// compared the same way: "all", an exact match, or a wildcard prefix.
java.util.Hashtable htpUID = uids[ij].extractParameters();
if (htpUID != null && htpUID.containsKey("Extension")) {
string extension = ((string)htpUID.get("Extension")).ToLower();
if (_trace.isTracing(1)) {
_trace.traceText(">>>>PPRActionManager isTypeInList Extension=" + extension);
}
int size = types.Length;
ret = lstOK.contains(extension.ToLower());
for (int t = 0; t < size && !ret; t++) {
string currentType = types[t].ToLower();
if (currentType.Equals("all"))
ret = true;
else if (currentType.Equals(extension))
ret = true;
else ret = this.isSubType(extension, currentType);
if (ret && severity != 1) {
lstOK.addElement(extension);
}
}
if (_trace.isTracing(1)) {
_trace.traceText(">>>>PPRActionManager isTypeInList Extension=" + extension + " findTypes=" + ret);
}
}
}
if (severity == 1) {
if (ret)
return ret; // we already know that the constraint match
}
}
return ret;
}
/// <summary>
/// Only a pattern ending in "*" can match; the text before the last star must be a prefix, so
/// "document" matches "doc*" but not "doc". The caller passes both values in lower case.
/// </summary>
private bool isSubType(string currentType, string type) {
bool ret = false;
// the tested type content '*', so tested UIDs type are sub typed classes
if (type.EndsWith("*")) {
int index = type.LastIndexOf("*");
string cmpType = type.Substring(0, index);
if (currentType.StartsWith(cmpType))
ret = true;
}
return ret;
}
/// <summary>
/// * Unregister a widget.
/// * @param iDialog the notification
/// * @param iNotification the hookup notification
/// * @param iData type the NotificationData
/// </summary>
public virtual void unregisterWidget(CATDialog iDialog, CATNotification iNotification, object iData) {
lock(this) {
if (_trace.isTracing(1)) {
_trace.traceText(">>>>PPRActionManager unregisterWidget notification (" + iDialog + ")");
}
// Removes the close callback before dropping the widget, so the callback added in registerWidget
// fires at most once for each registration.
if (iDialog is PPRWidgetDialog)
((PPRWidgetDialog)iDialog).removeCallback(((PPRWidgetDialog)iDialog).getCloseNotification(), this, "unregisterWidget", null);
if (iDialog is PPRWidgetDialogIF)
this.unregisterWidget((PPRWidgetDialogIF)iDialog);
}
}
/// <summary>
/// * Unregister a widget.
/// * @param widget the widget.
/// </summary>
public virtual void unregisterWidget(PPRWidgetDialogIF widget) {
lock(this) {
if (_trace.isTracing(1)) {
_trace.traceText(">>>>PPRActionManager unregisterWidget (" + widget + ")");
}
removeProvider(widget);
// Vector.removeElement removes only the first occurrence, so a widget registered twice stays in
// the list once.
this.i_widget.removeElement(widget);
}
}
private void removeProvider(PPRWidgetDialogIF widget) {
if (_trace.isTracing(1)) {
_trace.traceText(">>>>PPRActionManager removeProvider (" + widget + ")");
}
if (this.provider != null) {
if (_trace.isTracing(1)) {
_trace.traceText(">>>>PPRActionManager removeProvider [containsKey]=" + this.provider.containsKey(widget.getCtrlName()));
}
if (this.provider.containsKey(widget.getCtrlName())) {
java.util.Hashtable hWLst = (java.util.Hashtable)this.provider.get(widget.getCtrlName());
if (hWLst != null) {
if (_trace.isTracing(1)) {
_trace.traceText(">>>>PPRActionManager removeProvider instance.remove");
}
hWLst.remove(widget.getWidgetID());
// An empty inner table is removed, so getWidget falls back to scanning the widget list for that
// control name.
if (hWLst.size() == 0)
this.provider.remove(widget.getCtrlName());
}
}
}
}
/// <summary>
/// Rebuilds both tables from scratch for this selection. The widget whose ID matches the context's
/// widget gets the menu model; other widgets are used without a model, and only when
/// areWidgetAvailable accepts them. Returns false and leaves the tables unchanged while no widget
/// has been announced.
/// </summary>
private bool registerActionList(PPRWidgetDialogContextIF iWidgetContext, ActionMenuModel amm, PortalUID[] uid, bool multiSel, int forCtxMenu) {
if (_trace.isTracing(1)) {
_trace.traceText("<<registerActionList>> PPRWidgetDialogContext=" + iWidgetContext);
}
if (this.i_widget != null) {
if (this.ActionsOnType != null)
this.ActionsOnType.clear();
if (this.provider != null)
this.provider.clear();
// With no context or no context ID, no widget gets the menu model, and areWidgetAvailable accepts
// every widget because the content dialog stays null.
string currentWidgetId = iWidgetContext != null ? iWidgetContext.getWidgetID() : null;
CATDialog iDialog = null;
if (currentWidgetId != null)
iDialog = getCATDialogWidget(currentWidgetId);
java.util.Enumeration e = this.i_widget.elements();
while (e.hasMoreElements()) {
PPRWidgetDialogIF lstW = (PPRWidgetDialogIF)e.nextElement();
if (currentWidgetId != null && currentWidgetId.Equals(lstW.getWidgetID()))
registerWidget(lstW, amm, uid, multiSel, forCtxMenu);
else {
if (areWidgetAvailable(currentWidgetId, iDialog, lstW)) {
registerWidget(lstW, null, uid, multiSel, forCtxMenu);
}
}
}
return true;
}
return false;
}
/// <summary>
/// Is the iCtrlID available?
/// * @param ctrlID   controller id
/// * @param iWidgetContext  widget context.
/// * @return true if available.
/// </summary>
public virtual bool isControllerAvailable(System.String iCtrlID, PPRWidgetDialogContextIF iWidgetContext) {
bool ret = false;
// Stops at the first widget with the given control name whose page check passes; a widget with
// that name that fails the check does not end the search.
java.util.Enumeration e = this.i_widget != null ? this.i_widget.elements() : null;
while (e != null && e.hasMoreElements() && ret == false) {
PPRWidgetDialogIF lstW = (PPRWidgetDialogIF)e.nextElement();
java.lang.System.@out.println("isControllerAvailable " + iCtrlID + " " + lstW.getCtrlName());
if (iCtrlID.Equals(lstW.getCtrlName())) {
string currentWidgetId = iWidgetContext != null ? iWidgetContext.getWidgetID() : null;
CATDialog iDialog = null;
if (currentWidgetId != null)
iDialog = getCATDialogWidget(currentWidgetId);
java.lang.System.@out.println("isControllerAvailable widgetId=" + currentWidgetId + " iContent=" + iDialog + " catwdg=" + lstW);
ret = areWidgetAvailable(currentWidgetId, iDialog, lstW);
}
}
return ret;
}
/// <summary>
/// Returns true unless both the context dialog and the widget's container are known; in that case
/// the result is whether CATPrivate places them in the same page.
/// </summary>
private bool areWidgetAvailable(String iContentID, CATDialog iContent, PPRWidgetDialogIF iCatwdg) {
bool ret = true;
if (_trace.isTracing(1)) {
_trace.traceText("areWidgetAvailable iContent=" + iContent);
}
if (iContent != null && iCatwdg.getContainerWdg() != null) {
if (_trace.isTracing(1)) {
_trace.traceText("areWidgetAvailable iCatwdg=" + iCatwdg.getContainerWdg());
_trace.traceText("areWidgetAvailable iContent getTopDocMgr=" + com.quavanex.catjdialog.CATPrivate.getTopDocMgr(iContent));
_trace.traceText("areWidgetAvailable iCatwdg.getContainerWdg() getTopDocMgr=" + com.quavanex.catjdialog.CATPrivate.getTopDocMgr(iCatwdg.getContainerWdg()));
if (com.quavanex.catjdialog.CATPrivate.getTopDocMgr(iContent) != null)
_trace.traceText("areWidgetAvailable iContent _internalGetPageID=" + com.quavanex.catjdialog.CATPrivate.getTopDocMgr(iContent)._internalGetPageID());
if (com.quavanex.catjdialog.CATPrivate.getTopDocMgr(iCatwdg.getContainerWdg()) != null)
_trace.traceText("areWidgetAvailable iCatwdg _internalGetPageID=" + com.quavanex.catjdialog.CATPrivate.getTopDocMgr(iCatwdg.getContainerWdg())._internalGetPageID());
}
ret = com.quavanex.catjdialog.CATPrivate.areInSamePage(iContent, iCatwdg.getContainerWdg());
if (_trace.isTracing(1)) {
_trace.traceText("areWidgetAvailable iContent=" + iContent + " iCatwdg=" + iCatwdg.getContainerWdg() + " in same page=" + ret);
}
}
return ret;
}
/// <summary>
/// Returns the container of the first widget with the given ID, or null. Callers reach it only
/// while the widget list exists.
/// </summary>
private CATDialog getCATDialogWidget(String iDialogID) {
CATDialog ret = null;
java.util.Enumeration e = this.i_widget.elements();
while (e.hasMoreElements() && ret == null) {
PPRWidgetDialogIF lstW = (PPRWidgetDialogIF)e.nextElement();
if (iDialogID.Equals(lstW.getWidgetID()))
ret = lstW.getContainerWdg();
}
return ret;
}
/// <summary>
/// * Gets the controllers of an action for the given uids.
/// * @param iActionAdapter  the action adapter.
/// * @param iSession     the session.
/// * @param iWidgetContext  widget context.
/// * @param ActionID     identifier of the action.
/// * @param uids         uids for whom the controller is required.
/// * @return the set of controller.
/// </summary>
public virtual ActionCtrlIF[] getActionController(string iActionAdapter, CATSession iSession, PPRWidgetDialogContextIF iWidgetContext, string ActionID, PortalUID[] uids) {
ActionCtrlIF[] ret = null;
// Returns null when there is no first uid. The session token comes from the first uid's adapter
// only, even for a mixed selection.
if (uids != null && uids.Length > 0 && uids[0] != null) {
SessionToken token = WSRegisterManager.getRegisterManager(iSession).getSessionToken(uids[0].getAdapter());
PPRRegistryManager manager = PPRRegistryManager.getPPRRegistryManager();
ret = manager.getActionController(iActionAdapter, iSession, token, iWidgetContext, ActionID, uids);
}
return ret;
}
/// <summary>
/// getExternalActionsList
/// return list of external actions (i.e not declared in a widget)
///  tha can be performed on the selectionned PortalUIDs
/// </summary>
public virtual ActionRepSet getExternalActionsList(CATSession iSession, PortalUID[] uids, PPRWidgetDialogContextIF iWidgetContext, string category, int forCtxMenu) {
ActionRepSet ret = null;
if (uids != null && uids.Length > 0 && uids[0] != null) {
SessionToken token = WSRegisterManager.getRegisterManager(iSession).getSessionToken(uids[0].getAdapter());
PPRRegistryManager manager = PPRRegistryManager.getPPRRegistryManager();
ret = manager.getActionsOn(iSession, token, uids, iWidgetContext, category, forCtxMenu);
} else {
PPRRegistryManager manager = PPRRegistryManager.getPPRRegistryManager();
ret = manager.getActionsOn(iSession, null, new PortalUID[0], iWidgetContext, category, forCtxMenu);
}
return ret;
}
public virtual ActionList[] getActionsList2(PortalUID[] uids) {
if (_trace.isTracing(1)) {
_trace.traceText("getActionsList 1 ");
}
return this.getActionsList(uids, null, null, ActionMenuModel.BOTH);
}
public virtual ActionList[] getActionsList(PortalUID[] uids, PPRWidgetDialogContextIF iWidgetContext, ActionMenuModel amm, int forCtxMenu) {
if (_trace.isTracing(1)) {
_trace.traceText("getActionsList 2 forCtxMenu=" + forCtxMenu);
}
// A null uid array gives null, while a selection with no matching action gives an empty array.
if (uids != null) {
int aSize = uids.Length;
bool multiSelect = false;
// More than one uid counts as a multi-selection, which removes actions whose input type is below
// 10 during the rebuild below.
if (aSize > 1)
multiSelect = true;
bool ret = this.registerActionList(iWidgetContext, amm, uids, multiSelect, forCtxMenu);
java.util.Hashtable types = new java.util.Hashtable(aSize);
for (int i = 0; i < aSize; i++)
if (uids[i] != null) {
string type = uids[i].getType() != null ? uids[i].getType().ToLower() : null;
// Each distinct lower-case type and extension is looked up once, so ten uids of one type cost a
// single lookup.
if (type != null && !types.containsKey(type))
types.put(type, this.getHashtableAction(type));
java.util.Hashtable extracted = uids[i].extractParameters();
if (extracted != null && extracted.get("Extension") != null) {
string extension = (string)extracted.get("Extension");
if (!types.containsKey(extension.ToLower()))
types.put(extension.ToLower(), this.getHashtableAction(extension.ToLower()));
}
}
java.util.Enumeration keys = types.keys();
ActionList[] olstAction = new ActionList[0];
if (keys.hasMoreElements()) {
string currentType = (System.String)keys.nextElement();
java.util.Hashtable hCmd = (java.util.Hashtable)types.get(currentType);
while (keys.hasMoreElements()) {
currentType = (System.String)keys.nextElement();
// Folds every per-type table into the first one. Actions under one name join a single ActionList,
// and each ActionList appears once in the result, in Hashtable enumeration order.
hCmd = this.mergeActions(hCmd, (java.util.Hashtable)types.get(currentType));
}
int count = hCmd.size();
olstAction = new ActionList[count];
java.util.Enumeration enumeration = hCmd.elements();
int j = 0;
while (enumeration.hasMoreElements()) {
olstAction[j] = (ActionList)enumeration.nextElement();
j++;
}
}
return olstAction;
}
return null;
}
/// <summary>
/// * @param uids the uids the actions are (or not) associated.
/// * @return the Actions which are in adequation.
/// </summary>
public virtual ActionList[] getActionsList(PortalUID uid) {
PortalUID[] uids = { uid };
return this.getActionsList(uids, null, null, ActionMenuModel.BOTH);
}
private java.util.Hashtable getActionsOnType(string iType) {
java.util.Hashtable lstAction = null;
if (this.ActionsOnType != null)
lstAction = (java.util.Hashtable)this.ActionsOnType.get(iType);
return lstAction;
}
/// <summary>
/// Combines the actions for the full type, for "all", and for each dot-separated segment before the
/// last dot. For "a.b.c" the segments "a" and "b" are looked up; "c" is reached only through the
/// full name. A missing type yields an empty table, never null.
/// </summary>
private java.util.Hashtable getHashtableAction(System.String _type) {
java.util.Hashtable actions = this.mergeActions(this.getActionsOnType(_type), getActionsOnType("all"));
int index = _type.IndexOf(".");
if (index != -1) {
int position = 0;
do {
string s_type = _type.Substring(position, index - position);
if (_trace.isTracing(1)) {
_trace.traceText("s_type=" + s_type);
}
actions = this.mergeActions(getActionsOnType(s_type), actions);
// Once the last dot is at the end of the string, position reaches the length and the loop ends
// without another search.
position = index + 1;
if (position < _type.Length)
index = _type.IndexOf(".", position);
else index = -1;
} while (index != -1);
}
if (actions == null)
return new java.util.Hashtable();
else return (actions);
}
/// <summary>
/// * merge the two hashtable represented the applications.
/// * @param actionsByType the application in order of the type
/// * @param actionsAll the applications
/// * @return a merged hashtable.
/// </summary>
public virtual java.util.Hashtable mergeActions(java.util.Hashtable actionsByType, java.util.Hashtable actionsAll) {
// Writes into the first table and into its ActionList objects, and returns one of the inputs
// itself when the other is empty. The returned table can therefore be one held in the type table,
// and later merges add to it until the next rebuild clears it.
lock(this) {
if (actionsByType == null || actionsByType.size() == 0)
return actionsAll;
else if (actionsAll == null || actionsAll.size() == 0)
return actionsByType;
else {
java.util.Enumeration e = actionsAll.keys();
while (e.hasMoreElements()) {
System.Object iKey = e.nextElement();
if (actionsByType.containsKey(iKey)) {
ActionList olstActionType = (ActionList)actionsByType.get(iKey);
// On a shared action name, the second table's entries are appended to the first table's ActionList
// rather than replacing it.
olstActionType.addActions((ActionList)actionsAll.get(iKey));
}
else actionsByType.put(iKey, actionsAll.get(iKey));
}
return actionsByType;
}
}
}
/// <summary>
/// * Fire an action.
/// * @param document the manager of the document.
/// * @param listenerID id of the action to fire.
/// * @param uid the uid on which the action will be performed.
/// </summary>
public virtual void fireAction(CATDocumentManager document, string listenerID, PortalUID uid) {
PortalUID[] uids = { uid };
this.fireAction(document, null, listenerID, uids);
}
/// <summary>
/// Returns null only while the provider table has never been created. A name with no provider entry
/// falls back to the widgets in the list with that exact control name, which may be an empty
/// enumeration.
/// </summary>
public virtual java.util.Enumeration getWidget(string widgetname) {
if (this.provider == null)
return null;
java.util.Hashtable hWLst = (java.util.Hashtable)this.provider.get(widgetname);
if (hWLst == null) {
java.util.Vector vec = new java.util.Vector();
java.util.Enumeration e = this.i_widget != null ? this.i_widget.elements() : null;
while (e != null && e.hasMoreElements()) {
PPRWidgetDialogIF lstW = (PPRWidgetDialogIF)e.nextElement();
if (lstW.getCtrlName().Equals(widgetname))
vec.addElement(lstW);
}
return vec.elements();
}
else return hWLst.elements();
}
}
}
