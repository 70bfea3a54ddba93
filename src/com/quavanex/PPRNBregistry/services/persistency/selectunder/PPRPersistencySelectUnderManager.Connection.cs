/*
 * Locates and probes the database of stored selections. initConnectionName reads the same
 * environment variable as the saved-query manager, so both share one database.
 * testConnectionDriver then sets _valid by a trial select on the selection table, relying on
 * _connectionName set before.
 */
using System;
using com.ms.vjsharp.lang;
using CATPersistencyManager = com.quavanex.catjsystem.catjsypersistency.CATPersistencyManager;
using CATEnvironment = com.quavanex.catjsystem.catjsyenv.CATEnvironment;
using PPRPersistencyQueryManager = com.quavanex.PPRNBregistry.services.persistency.query.PPRPersistencyQueryManager;

namespace com.quavanex.PPRNBregistry.services.persistency.selectunder
{
    public partial class PPRPersistencySelectUnderManager 
    {
		// The connection is the one of the saved queries.
		private void initConnectionName(CATEnvironment iEnv)
		{
			_connectionName = iEnv.getValue(PPRPersistencyQueryManager.CONNECTION_VARIABLE, null);
			_trace.traceText("initConnectionName " + _connectionName);
		}

		// Sets _valid when the connection and its table can be used.
		private void testConnectionDriver()
		{
			// Reset first, so a missing name or a failed probe leaves the manager marked unusable.
			_valid = false;
			if( _connectionName == null )
				return;
			try
			{
				// A select with empty name and value arrays whose result is closed at once; any
				// exception is traced and leaves _valid false.
				CATPersistencyManager.getConnection(_connectionName).select(PPRPersistencySelectUnder.getStaticTableDef(),
					new string[0], new object[0], new string[]{"Id"}).close();
				_valid = true;
			}
			catch( System.Exception e )
			{
				_trace.traceException("testConnectionDriver " + _connectionName, ThrowableWrapper.wrapThrowable(e));
			}
		}
	}
}
