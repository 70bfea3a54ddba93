using System;
using com.quavanex.catjwsinfra;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.action.interfaces
{

    /// <summary>
    /// Resolves one controller from an action ID and target uids, with session and widget details
    /// carried by the PPRActionContext.
    /// </summary>
    public interface ActionControllerContextIF
    {
	    /**
        * Get an action from its given ID with additionnal context information
        * @param iContext The action context
    	* @param iActionID the unique ID of the action
    	* @return The command for the action
    	*/
        ActionCtrlIF getActionController(PPRActionContext iContext, String iActionID, PortalUID[] iUri );
    }
}
