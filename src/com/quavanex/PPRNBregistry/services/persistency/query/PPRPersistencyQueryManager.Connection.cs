using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
namespace com.quavanex.PPRNBregistry.services.persistency.query
{
	public partial class PPRPersistencyQueryManager
	{
		/// <summary>
		/// Environment variable naming the connection: the SQLite database of the persistencies.
		///</summary>
		public const string CONNECTION_VARIABLE = "PPRPersistencyConnection";

		/// <summary>
		/// com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQueryManager.initConnectionName (CATEnvironment)
		///</summary>
		private void initConnectionName(com.quavanex.catjsystem.catjsyenv.CATEnvironment iEnv)
		{
			// Null when the variable is not set. testConnectionDriver then returns early and
			// _valid stays false.
			_connectionName = iEnv.getValue(CONNECTION_VARIABLE, null);
			_trace.traceText("initConnectionName " + _connectionName);
		}
		//----------------------------------------------------------------------------//

		/// <summary>
		/// Sets _valid when the connection and its table can be used.
		///</summary>
		private void testConnectionDriver()
		{
			_valid = false;
			if (_connectionName == null)
				return;
			try
			{
				// Probe: a select with no conditions that returns only Id, closed at once. Any
				// exception is traced rather than rethrown, and _valid stays false.
				com.quavanex.catjsystem.catjsypersistency.CATPersistencyManager.getConnection(_connectionName).select(PPRPersistencyQuery.getStaticTableDef(),
					new String[0], new Object[0], new String[]{"Id"}).close();
				_valid = true;
			}
			catch (System.Exception e)
			{
				_trace.traceException("testConnectionDriver " + _connectionName, ThrowableWrapper.wrapThrowable(e));
			}
		}
		//----------------------------------------------------------------------------//
	}
}
