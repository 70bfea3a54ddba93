using System;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBbase.query;

namespace com.quavanex.PPRNBregistry.interfaces
{
    /**
    *    This interface provide a simplified access to the management platform. It will
    * be implemented by the major part of system's widget. It increase the capacity to use the system through objects.
    */
    public interface PPRAccessWidgetIF
    {
        /**
        * indicates the adapter to be expanded
        * @param an adapter name
        */
        void setAdapter(String iAdapter );
        /**
        * indicates the environment to be expanded
        * @param an environment name
        */
        void setEnvironment(String iEnvironment );

        /**
        * indicates the type to be expanded
        * @param a type name
        */
        void setType(String iType );

        /**
        * indicates the criteria to be expanded
        * @param a criteria
        */
        void setCriteria(PPRCriteria iCriteria);

       /**
        * Get a list of actions which are supported for the selected system objects.
        * @return the list of actions
        */
        ActionDescription[] getAccessSupportedActions();
        /**
        * Get the current criteria
        * @return a criteria
        */
        PPRCriteria getCriteria();

    }
}
