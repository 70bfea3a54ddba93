using System;

namespace com.quavanex.PPRNBregistry.controler.interfaces.type
{
    /// <summary>
    /// Pairs column metadata with row data; column indexes taken from getMetaData address values in
    /// getResultSet.
    /// </summary>
    public interface WSDatasResultSet
    {
        /**
        * Get the metadata result set
        * @return the metadata result set
        */
        WSMetaData getMetaData();
        /**
        * Get the attributes result set
        * @return the attributes result set
        */
        WSResultSet getResultSet();
        /**
        * Gets the class name.
        * @return the class name
        */
        String getTableName();
    }
}
