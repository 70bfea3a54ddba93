using com.quavanex.catjsystem;
using com.quavanex.catjwsinfra;
using com.quavanex.PPRNBbase.uid;
using com.quavanex.PPRNBregistry.action.defaultkit;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Takes the place of the obsolete ActionAdapterIF with the same call shape, but takes a
    /// CATSession instead of a SessionToken.
    /// </summary>
    public interface ActionAdapterSessionIF
    {
        /** 
        * Get actions for described objects
        * @param iSession The session
    	* @param uids the uri of the objects to get
    	* @return A set representing the actions
    	*/
        ActionRepSet getActionsOn(CATSession iSession, PortalUID[] uids);
    }

}
