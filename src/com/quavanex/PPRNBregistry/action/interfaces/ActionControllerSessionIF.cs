using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Session-based lookup of one controller; unlike the obsolete ActionControlerIF it also takes
    /// a source identifier.
    /// </summary>
    public interface ActionControllerSessionIF
    {
	    /**
        * Get an action from its given ID
        * @param iSession The current session
        * @param isourceID The source Identifier
    	* @param iActionID the unique ID of the action
    	* @return The command for the action
    	*/
        ActionCtrlIF getActionController(CATSession iSession, String isourceID, String iActionID, PortalUID[] iUids);
    }
}
