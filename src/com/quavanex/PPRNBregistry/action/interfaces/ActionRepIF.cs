using System;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /**
	* Represents an action on a targer, the content of this class isn't used, particulary
	* the version is not relevant,this object only serves as a command representative.
	*
	*/
    public interface ActionRepIF
    {
    	/**
    	* Returns the unique id of the action
        * @return id.
        */
        String getID();

    	/**
    	* Returns the commercial name of the action
        * @return name.
        */
        String getAlias();

        /**
        * Path for the action in the menus ( toolbar and context menu)
        * @return path
        */
        String getPath();

        /**
        * Icon for the action
        * @return icon
        */
        String getIcon();

        /**
        * Action can be performed ?
        * @return True or False
        */
        bool isEnabled();

        /**
        * In the ToolBar?
        * @return True or False
        */
        bool addInToolBar();

        /**
        * In the ContextMenu?
        * @return True or False
        */
        bool addInCtxMenu();
    }
}
