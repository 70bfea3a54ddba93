using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Context-based form of the action adapter: the caller passes a PPRActionContext in place of a
    /// bare session.
    /// </summary>
    public interface ActionAdapterContextIF
    {
    	/** 
        * Get actions for described objects
        * @param iContext The context in which is required action
    	* @param iUris the uri of the objects to get
    	* @return A set representing the actions
    	*/
        com.quavanex.PPRNBregistry.action.defaultkit.ActionRepSet getActionsOn(PPRActionContext iContext, com.quavanex.PPRNBbase.uid.PortalUID[] iUri );
    }
}
