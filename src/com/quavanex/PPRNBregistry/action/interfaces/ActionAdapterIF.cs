using System;
using com.quavanex.catjsystem;
using com.quavanex.catjwsinfra;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.defaultkit;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Obsolete in favour of ActionAdapterSessionIF; the false flag means any use compiles with a
    /// warning, not an error.
    /// </summary>
    [Obsolete("use ActionAdapterSessionIF", false)]	
    public interface ActionAdapterIF
    {
	    /** 
	    * Get actions for selected objects
	    * @param sessionToken The session
    	* @param uids the portal uid of the objects to get
    	* @return A set representing the actions
    	*/
        ActionRepSet getActionsOn(SessionToken sessionToken, PortalUID[] uids);
    }
}
