using System;
using com.quavanex.catjwsinfra;
using com.quavanex.PPRNBbase.uid;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Obsolete in favour of ActionControllerSessionIF, which also takes a source identifier; any
    /// use raises only a warning.
    /// </summary>
    [Obsolete("use ActionControllerSessionIF", false)]
    public interface ActionControlerIF
    {
	    /**
        * Get an action from its given ID
    	* @param sessionTocken The session
    	* @param ActionID the unique ID of the action
    	* @return The command for the action
    	*/
        ActionCtrlIF getActionControler(SessionToken sessionToken, String ActionID, PortalUID[] uids);
    }
}
