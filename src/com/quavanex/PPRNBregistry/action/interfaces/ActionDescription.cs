using System;
using com.quavanex.catjsystem;

namespace com.quavanex.PPRNBregistry.action.interfaces
{

    /// <summary>
    /// Describes one action a widget supports. getInputType returns one of the constants below: the
    /// single-target kinds are 1 to 3, and each multi-target kind is its single kind times ten, for
    /// example PORTALUID 2 pairs with ARRAY_PORTALUID 20. With these values, any input type of 10
    /// or more means more than one target. getPath gives a comma-separated menu path, so
    /// "Edit,Tools" names two levels.
    /// </summary>
    public interface ActionDescription
    {
    	//Define the type of input action
        /** 
		* If the Action accepts only one object as target, the type is this one.
		**/
        const int STRING      = 1;
    	//Define the type of input action
        /** 
		* If the Action accepts more then one object as target, the type is this one.
		**/
        const int ARRAY_STRING= 10;
    	//Define the type of input action
        /** 
		* If the Action accepts only one object as target, the type is this one.
		**/
        const int PORTALUID      = 2;
    	//Define the type of input action
        /** 
		* If the Action accepts more then one object as target, the type is this one.
		**/
        const int ARRAY_PORTALUID = 20;
    	//Define the type of input action
        /** 
		* If the Action accepts only one object as target, the type is this one.
		**/
        const int URLFORMAT      = 3;
    	//Define the type of input action
        /** 
		* If the Action accepts more then one object as target, the type is this one.
		**/
        const int ARRAY_URLFORMAT = 30;



        /** 
		* Action name
		* @return The action name
		**/
        String getActionName();

        /** 
		* Icon Action name
		* @return the icon action nale
		**/
        String getIcon();

        /** 
		* Method action name
		* @return the method action nale
		**/
        String getMethodActionName();

        /** 
		* Target type of the given action
		* @return The target type
		**/
        String[] getAssociatedType();

        /** 
		* Excluded type for the given action
		* @return The target type
		**/
        String[] getExcludedType();

        /** 
	    * Input type :
        *     -<BR>Action accepts only one object as target : STRING, PORTALUID, URLFORMAT
        *     -<BR>More then one object as target  (selecting hardware infras f.i) : ARRAY_STRING, ARRAY_PORTALUID, ARRAY_URLFORMAT
        * @return The level type
		* </PRE>
		**/
        int getInputType();

        /** 
		* Indicates if the Action must be performed in the toolbar
		* @return True or False
		**/
        bool addInToolBar();

        /** 
		* Indicates if the Action must be performed in the Context Menu
		* @return True or False
		**/
        bool addInCtxMenu();

        /** 
		* Indicates if the Action is enable 
		* @return True or False
		**/
        bool isEnabled();

        /** 
		* Gets the path where the action should be set
		* @return the path  "Edit,Tools" 
		**/
        String getPath();

    }
}
