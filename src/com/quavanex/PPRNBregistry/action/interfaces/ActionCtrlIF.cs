using System;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Command returned by the controller lookups. getType reports its kind, and the constants
    /// below number the kinds 1 to 9; callers compare against these values, so renumbering one
    /// changes what every caller matches. getInputs may return null, and when it does not, the
    /// order of the array must follow the inputs listed for the action.
    /// </summary>
    public interface ActionCtrlIF
    {
    	/** 
		* The type of this action is Java. 
		**/
        const int BPAction = 1;
        /** 
		* The type of this action is Java. 
		**/
        const int JAction = 2;
        /** 
		* The type of this action is Java. 
		**/
        const int JHookupAction = 3;
        /** 
		* The type of this action is Java. 
		**/
        const int JCommand = 4;
        /** 
		* The type of this action is Java. 
		**/
        const int JURL = 5;
        /** 
		* The type of this action is XML Command. 
		**/
        const int JXMLCommand = 6;
        /** 
		* The type of this action is Java. 
		**/
        const int JMessageBox = 7;
        /** 
		* The type of this action is Java. 
		**/
        const int JCommandInNewWindow = 8;
        /** 
		* The type of this action is Java. 
		**/
        const int JStatusMessage = 9;
        
    	/** 
		* Get action identifier 
        * @return Action ID 
		*/
        String getID();
    
    	/** 
    	* Get action type 
        * @return Action type
    	*/
        int getType();
        
    	/** 
    	* Get action version 
        * @return Action version
    	*/
        int getVersion();
         
    	/** 
    	* Get the name of the software motor, which provides the commands
        * @return The name of the CAA motor
    	*/
        String getMotor();
        
    	/** 
    	* Give the inputs requested for executing the command
        * <BR>They must correspond to the list of inputs given in the BPAction. They have to be provided in the same order 
        * in the vector.
        * @return The inputs must be given within a vector. The function can return a null value
    	*/
        String[] getInputs();
    }
}
