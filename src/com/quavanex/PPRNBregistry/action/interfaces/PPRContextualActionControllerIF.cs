using System;
using com.quavanex.catjsystem;
using com.quavanex.catjwsinfra;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.dialog.interfaces;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Unlike the other controller lookups this returns an array, so one action ID may resolve to
    /// several controllers for the given uids.
    /// </summary>
    public interface PPRContextualActionControllerIF
    {
        /**
        * Get an action from its given ID with additionnal context information - must implement CATGraphMenuProvider
        * @param iSession The session
        * @param iWidgetContext The widget context associated to the action context
    	* @param iActionID the unique ID of the action
    	* @return The command for the action
    	*/
        ActionCtrlIF[] getActionController(CATSession iSession, PPRWidgetDialogContextIF iWidgetContext, String iActionID, PortalUID[] iUids);
    }
}
