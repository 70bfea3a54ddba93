using System;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBregistry.action.model;
using com.quavanex.PPRNBregistry.dialog.interfaces;
namespace com.quavanex.PPRNBregistry.action
{
public partial class PPRActionManager
{
/// <summary>
/// * Fire an action.
/// * @param document the manager of the document.
/// * @param amm the menu model the action comes from (may be null).
/// * @param listenerID id of the action to fire: ctrlName.method.inputType.
/// * @param uids the uids on which the action will be performed.
/// * Calls the method on the registered widgets of the controller (those of the document's page),
/// * handing the objects in the form the input type names.
/// </summary>
public virtual void fireAction(CATDocumentManager document, ActionMenuModel amm, string listenerID, PortalUID[] uids) {
if (_trace.isTracing(1)) {
_trace.traceText("PPRActionManager fireAction listenerID=" + listenerID + " amm=" + amm);
}
// The listener ID is "ctrlName.method.inputType". The first dot ends the controller name, the last
// dot starts the input type, and the method is everything in between. For example "Viewer.open.1"
// gives ctrlName "Viewer", method "open" and input type 1.
int first = listenerID.IndexOf('.');
int last = listenerID.LastIndexOf('.');
// Fires nothing, silently, when the controller name is empty, the ID has only one dot, or there
// are no objects.
if (first <= 0 || last == first || uids == null || uids.Length == 0)
return;
string ctrlName = listenerID.Substring(0, first);
string method = listenerID.Substring(first + 1, last - first - 1);
// int.Parse throws when the text after the last dot is not an integer.
object input = getActionInput(int.Parse(listenerID.Substring(last + 1)), uids);
java.util.Enumeration widgets = this.getWidget(ctrlName);
while (widgets != null && widgets.hasMoreElements()) {
PPRWidgetDialogIF widget = (PPRWidgetDialogIF)widgets.nextElement();
// When a document is given, widgets on other pages are skipped. Widgets without a container are
// always called.
if (document != null && widget.getContainerWdg() != null && !CATPrivate.areInSamePage(document, widget.getContainerWdg()))
continue;
// Looks up a public method of that name whose single parameter matches the runtime type of the
// input. Widgets without such a method are traced and skipped.
System.Reflection.MethodInfo action = widget.GetType().GetMethod(method, new Type[] { input.GetType() });
if (action == null) {
_trace.traceText("PPRActionManager fireAction no method " + method + "(" + input.GetType() + ") on " + widget);
continue;
}
try {
action.Invoke(widget, new object[] { input });
}
catch (System.Reflection.TargetInvocationException e) {
// Rethrows the widget's own exception with its stack instead of the reflection wrapper. Widgets
// after it are not called.
System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
}
}
}
/// <summary>
/// The objects in the form of the input type (ActionDescription constants).
/// </summary>
private static object getActionInput(int inputType, PortalUID[] uids) {
// Only the URL input types escape each UID's text. The single-value types use the first object
// only, and any other input type receives the whole array of texts.
string[] texts = new string[uids.Length];
for (int i = 0; i < uids.Length; i++)
texts[i] = (inputType == ActionDescription.URLFORMAT || inputType == ActionDescription.ARRAY_URLFORMAT) ? Uri.EscapeDataString(uids[i].ToString()) : uids[i].ToString();
switch (inputType) {
case ActionDescription.PORTALUID: return uids[0];
case ActionDescription.ARRAY_PORTALUID: return uids;
case ActionDescription.STRING:
case ActionDescription.URLFORMAT: return texts[0];
default: return texts;
}
}
}
}
