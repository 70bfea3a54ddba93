using System;
using com.quavanex.pprgenericws;


namespace com.quavanex.PPRNBregistry.controler.interfaces.type
{
    /// <summary>
    /// Cursor over result rows. resetPosition sets the position to -1, before the first row, so the
    /// first row is reached with fetch(0). getRowCount bounds fetch: with 3 rows the valid
    /// positions are 0 to 2. Column indexes here match those in WSMetaData.
    /// </summary>
    public interface WSResultSet
    {
        /** Moves the set back to its initial position. 
        * All row fetching functions assume the initial
        * state of the handle upon invocation and do not allow
        * repeated invocation of the same function.
        * @return true if you can proceed
        */
        bool next();

        /** 
        * Fetches the requested row
        * @param position the index of row, first row has index 0
        * @return true if you can proceed
        */
        bool fetch(int position);

        /**
        * Returns the current datas.
        * @return current datas
        */
        Object getRow();

        /**
        * Returns the value of the column with the index specified in
        * parameter, value is returned as a string
        * @param column the index columns.
        * @return the value of the column with the index specified in
        * parameter.
        */
        String getStringValue(int column);

        /**
        * Returns the value of the column with the index specified in
        * parameter, value is returned as an Object
        * @param column the index columns.
        * @return the value of the column with the index specified in
        * parameter.
        * @since V5R15
        */
        Object getValue(int column);

        /**
         * Reset current position to -1;
         * @since V5R15
         */
         void resetPosition();
         
         /**
         * Gets the number of row
         * @return the number of row
         * @since V5R15
         */
         int getRowCount();
    }
}
