using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.defaultkit;
using com.quavanex.PPRNBregistry.dialog.interfaces;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Like ActionAdapterSessionIF, but the widget context is passed next to the session rather
    /// than inside a PPRActionContext.
    /// </summary>
    public interface PPRContextualActionAdapterIF
    {
        /** 
        * Get actions for described objects
        * @param iSession The session
        * @param iWidgetContext The widget Context in which is required action
    	* @param iUids the uri of the objects to get
    	* @return A set representing the actions
    	*/
        ActionRepSet getActionsOn(CATSession iSession, PPRWidgetDialogContextIF iWidgetContext, PortalUID[] iUids);
    }
}
