namespace com.quavanex.PPRNBregistry.controler.interfaces.type
{
    /// <summary>
    /// Adds sorting by a zero-based column index; false sorts descending.
    /// </summary>
    public interface WSDatasResultSetExtended : WSDatasResultSet
    {
        /**
           * sort according one column.
           * @param column column index to sort
           * @param ascending ascending or descending order
          */
         void sort(int column, bool ascending);
    }
}
