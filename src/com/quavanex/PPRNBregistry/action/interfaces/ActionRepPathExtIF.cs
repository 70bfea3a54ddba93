using System;

namespace com.quavanex.PPRNBregistry.action.interfaces
{
    /// <summary>
    /// Adds path descriptions for the localized action node and icon node.
    /// </summary>
    public interface ActionRepPathExtIF : ActionRepIF
    {
        /**
        * Path description for the Action's localized node
        * @return pathAlias
        */
        String getPathAlias();

        /**
        * Path Description for the icon's localized node
        * @return pathIcon
        */
        String getPathIcon();
    }
}
