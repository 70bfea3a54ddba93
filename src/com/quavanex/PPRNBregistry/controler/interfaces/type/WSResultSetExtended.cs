using com.quavanex.pprgenericws;


namespace com.quavanex.PPRNBregistry.controler.interfaces.type
{
    /// <summary>
    /// Adds sorting by a column index; false sorts in descending order.
    /// </summary>
    public interface WSResultSetExtended : WSResultSet
    {
        /**
          * sort according one column.
          * @param column column index to sort
          * @param ascending ascending or descending order
         */
        void sort(int column, bool ascending);
    }
}
