using System;

namespace com.quavanex.PPRNBregistry.controler.interfaces.type
{
    /// <summary>
    /// Column indexes start at 0, so the valid indexes run from 0 to getColumnCount() minus one;
    /// with 5 columns the last is 4. getColumnIndex maps a name back to such an index.
    /// </summary>
    public interface WSMetaData {
        /**
        * Provides the number of columns in the result set.
        * @return the number of columns
        */
        int getColumnCount();

        /**
        * Provides the index of a column, provided the name of the column
        * @param name the name of the column
        * @return the index of the column
        * @since CATIA V5R13
        */
        int getColumnIndex(String name);

        /**
        * Provides the label of a given column.
        * @param column The index of the column which first column has index 0
        * @return the label of a given column
        */
        String getColumnLabel(int column);
        
        /**
        * Provides the metaData of a given column.
        * @param column The index of the column which first column has index 0
        * @return the WSColumnDefinition of a given column
        */
        WSColumnDefinition getColumnDefinition(int column);
    }
}
