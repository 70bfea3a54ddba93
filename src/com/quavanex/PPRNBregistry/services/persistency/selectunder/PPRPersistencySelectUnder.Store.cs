using System;
using com.ms.vjsharp.cor;
using com.quavanex.catjsystem.catjsypersistency;
namespace com.quavanex.PPRNBregistry.services.persistency.selectunder
{
	public partial class PPRPersistencySelectUnder
	{
		/// <summary>
		/// Stores the selection in the connection; its criteria go in Value, in the text form PPRCriteria.readCriteria reads.
		///</summary>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public virtual void doStore(String iConnection)
		{
            // With no criteria the row is still inserted, and Value holds the bytes of an empty
            // text.
            java.io.StringWriter criteria = new java.io.StringWriter();
            if (_criteria != null)
                _criteria.writeCriteria(criteria);
            // The values are positional and must follow the column order of _staticTable. The
            // criteria text is encoded with StringImpl.getBytes, and getFromResultSet decodes it
            // with StringImpl.createString.
            CATPersistencyManager.getConnection(iConnection).insert(_staticTable, new Object[] {
                _id, _username, _adapterId, new java.lang.Integer(getCriteriaType()), new java.lang.Boolean(_isShared), _selectionName,
                com.ms.vjsharp.lang.StringImpl.getBytes(criteria.ToString())});
		}
		//----------------------------------------------------------------------------//

		/// <summary>
		/// Deletes the selection of the given id from the connection.
		///</summary>
		[JavaThrownExceptions("1;com/quavanex/PPRNBbase/exception/CATPPRAccessError;")]
		public static void doDelete(String iId, String iConnection)
		{
            // Removes every row whose Id matches, on this class's table only.
            CATPersistencyManager.getConnection(iConnection).delete(_staticTable, new String[] {"Id"}, new Object[] {iId});
		}
		//----------------------------------------------------------------------------//
	}
}
