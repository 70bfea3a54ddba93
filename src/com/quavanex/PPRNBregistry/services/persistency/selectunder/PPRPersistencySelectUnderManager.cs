/*
 * Stores, deletes, updates and reads PPRPersistencySelectUnder records through a named persistency
 * connection, and turns result rows back into objects. Every CRUD and query method first calls
 * isConnectionValid, which throws CATPPRAccessError while _valid is false. The constructor and
 * destroy both leave _valid false, and init resolves the connection name from the environment and
 * then tests the driver. List queries build parallel filter, column and order arrays and try
 * selectExt. If that is not supported they fall back to plain select with client-side collator
 * sorting, then map each row through getFromResultSet using a shift code that records which
 * columns were fetched.
 */
using System;
using com.ms.vjsharp.lang;
using Vector = java.util.Vector;
using Integer = java.lang.Integer;
using StringBuffer = java.lang.StringBuffer;
using Throwable = java.lang.Throwable;
using StringReader = java.io.StringReader;
using Collator = java.text.Collator;
using CATIMonitor = com.quavanex.catjsystem.catjsymonitor.CATIMonitor;
using CATResultSet = com.quavanex.catjsystem.catjsypersistency.CATResultSet;
using CATPersistencyManager = com.quavanex.catjsystem.catjsypersistency.CATPersistencyManager;

using CATPPRAccessError = com.quavanex.PPRNBbase.exception.CATPPRAccessError;
using PPRCriteria = com.quavanex.PPRNBbase.query.PPRCriteria;

using CATSession = com.quavanex.catjsystem.CATSession;
using CATEnvironment = com.quavanex.catjsystem.catjsyenv.CATEnvironment;

namespace com.quavanex.PPRNBregistry.services.persistency.selectunder
{
    public partial class PPRPersistencySelectUnderManager 
    {
		private const string COMPONENT_NAME = "PPRNBRegistry";
		
		private static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRPersistencySelectUnderManager));
		
		private bool _valid;	// Set to true if the Connection is valid
		/// <summary>
		/// Name passed to CATPersistencyManager.getConnection and to the doStore, doDelete and
		/// doUpdate calls; it also fills parameter 1 of the connection error, as the text Null when
		/// unset.
		/// </summary>
		private string _connectionName;

		//----------------------------
		public PPRPersistencySelectUnderManager()
		{	
			_trace.traceText("Initilializing PPRPersistencySelectUnderManager...");
			_valid = false;
		}
	
		/// <summary>
		/// iEnv must not be null, because its name is read for the trace before the connection name
		/// is resolved and the driver is tested.
		/// </summary>
		public virtual void init(CATEnvironment iEnv)
		{
			_trace.traceText("init " + iEnv.getName());
			
			this.initConnectionName(iEnv);
			this.testConnectionDriver();
		}
	
		public virtual void destroy()
		{
			_trace.traceText("destroy");
			_valid = false;
		}
	
		/// <summary>
		/// Never returns false: either _valid is true and true comes back, or a CATPPRAccessError
		/// keyed persist_query_conn_error is thrown, so the if (isConnectionValid()) guards in
		/// callers either run their body or unwind.
		/// </summary>
		private bool isConnectionValid()
			 //throws CATPPRAccessError
		{
			if( !_valid )
			{
				CATPPRAccessError err = new CATPPRAccessError
					(null, COMPONENT_NAME, "persist_query_conn_error");
				if( _connectionName == null )
					err.setParameter( 1 , "Null");
				else
					err.setParameter( 1 , _connectionName);
					
				throw err ;
			}
			
			return _valid;
		}


		//--------------------------------------------------
		// CRUD for PPRPersistencySelectUnder class
		//--------------------------------------------------
		public virtual void store( PPRPersistencySelectUnder sel ) 
			//throws CATPPRAccessError
		{
			_trace.traceText("PPRPersistencySelectUnderManager.store("+sel+")");
				
			//-----------------------------------------------
			// Check Connection is valid
			//-----------------------------------------------
			if( isConnectionValid() )
			{
				// doStore runs before the status change, so if it throws, sel keeps its previous
				// save status.
				sel.doStore( _connectionName );
				sel.setSaveStatus( PPRPersistencySelectUnder.SAVED );
			
				_trace.traceText("PPRPersistencySelectUnderManager.store("+sel+") done!");
			}					
		}


		public virtual void delete( PPRPersistencySelectUnder sel ) 
			//throws CATPPRAccessError
		{
			_trace.traceText("PPRPersistencySelectUnderManager.delete("+sel+")");
				
			//-----------------------------------------------
			// Check Connection is valid
			//-----------------------------------------------
			if( isConnectionValid() )
			{
				sel.doDelete( _connectionName );
				// A deleted object is marked TO_IGNORE rather than SAVED, unlike store and update.
				sel.setSaveStatus( PPRPersistencySelectUnder.TO_IGNORE );
			
				_trace.traceText("PPRPersistencySelectUnderManager.delete("+sel.getId()+") done!");
			}					
		}


		/// <summary>
		/// Deletes by id through the static doDelete; no object is at hand, so no save status
		/// changes.
		/// </summary>
		public virtual void delete( string uid ) 
			//throws CATPPRAccessError
		{
			_trace.traceText("PPRPersistencySelectUnderManager.delete("+uid+")");
				
			//-----------------------------------------------
			// Check Connection is valid
			//-----------------------------------------------
			if( isConnectionValid() )
			{
				PPRPersistencySelectUnder.doDelete( uid, _connectionName );
			
				_trace.traceText("PPRPersistencySelectUnderManager.delete("+uid+") done!");
			}					
		}

		public virtual void update( PPRPersistencySelectUnder sel ) 
			//throws CATPPRAccessError
		{
			_trace.traceText("PPRPersistencySelectUnderManager.update("+sel+")");
				
			//-----------------------------------------------
			// Check Connection is valid
			//-----------------------------------------------
			if( isConnectionValid() )
			{
				sel.doUpdate( _connectionName );
				sel.setSaveStatus( PPRPersistencySelectUnder.SAVED );
			
				_trace.traceText("PPRPersistencySelectUnderManager.update("+sel+") done!");
			}					
		}
	
		/// <summary>
		/// getParam packs two facts: 10 is added when the Value column was left out for light
		/// loading, and the remainder is 0 when AdapterID was fetched and 1 when an adapter filter
		/// replaced it. Example: light load with an adapter gives 11, so Value is skipped, 11-10=1,
		/// and Selname is read from row[3]. A full load without an adapter gives 0, so Value is
		/// parsed and Selname comes from row[4]. The Shared column is fetched but not read here.
		/// </summary>
		private PPRPersistencySelectUnder getFromResultSet(CATResultSet rs, int getParam)
		{
			PPRPersistencySelectUnder sel = new PPRPersistencySelectUnder();
		
			//-----------------
			// Criteria
			//-----------------
			if( getParam < 10 ) // Value column has not been taken in Lite resquest
			{
				// The Value column holds the serialized criteria as bytes; they become a string
				// that PPRCriteria.readCriteria parses through a reader.
				sbyte[] charray = rs.getBytes("Value");
				
				StringReader reader = new StringReader( StringImpl.createString(charray) );
				
				PPRCriteria criteria = PPRCriteria.readCriteria(reader);
				sel.setCriteria(criteria);
			}
			else
				getParam -= 10;
			//-----------------
			// one line
			//-----------------
			object[] row = rs.getRow();
		
			// Positions follow the cols array of the query; Id and Username sit at 0 and 1 in
			// every column layout built in this class.
			sel.setId((string)row[0]);
			sel.setUsername((string)row[1]);
			switch(getParam)
			{
				case 0:
					sel.setAdapterId((string)row[2]);
					sel.setSelectionName((string)row[4]);
					break;
	
				// Any remainder other than 0 takes the adapter-filtered layout, where AdapterID is
				// not fetched and Selname sits at index 3.
				default:
					sel.setSelectionName((string)row[3]);
					break;
			}
			// Rows come from storage, so each rebuilt object starts as SAVED.
			sel.setSaveStatus( PPRPersistencySelectUnder.SAVED );
			
			if( _trace.isTracing(1) )
				_trace.traceText("PPRPersistencySelectUnderManager getFromResultSet sel=" + sel);
			return sel;
		}
	
		//----------------------------------------
		public virtual Vector getPersistencySelectUnderListFor( CATSession session
											, string adapterId
											, int  criteriaType )
			//throws CATPPRAccessError
		{
			// The public overloads all go through the private worker; the count variant unwraps an
			// Integer and the list variants cast to Vector, matching the isCount flag each passes.
			return (Vector) getPersistencySelectUnderListFor( session, adapterId, new Integer( criteriaType), false, false);
		}
		//----------------------------------------
		public virtual int getPersistencySelectUnderCountFor( CATSession session
											, string adapterId
											, int  criteriaType )
			//throws CATPPRAccessError
		{
			return ((Integer) getPersistencySelectUnderListFor( session, adapterId, new Integer( criteriaType), true, false)).intValue();
		}
		
		//----------------------------------------
		public virtual Vector getPersistencySelectUnderListFor( CATSession session )
			//throws CATPPRAccessError
		{
			// With no adapter, only the Username filter applies, so the list holds every selection
			// of the session user.
			return (Vector) getPersistencySelectUnderListFor( session, null, null, false, false);
		}
		
		//----------------------------------------
		public virtual Vector getPersistencySelectUnderListFor( CATSession session, bool isLightLoading )
			//throws CATPPRAccessError
		{
			return (Vector) getPersistencySelectUnderListFor( session, null, null, false, isLightLoading);
		}
		//----------------------------------------
		// return a Vector of PPRPersistencySelectUnder objects
		// in function of the current session user.
		private object getPersistencySelectUnderListFor( CATSession session
											, string adapterId, Integer  criteriaType 
											, bool isCount, bool isLightLoading )
			//throws CATPPRAccessError
		{
			// retObj is typed by isCount: an Integer for counts, a Vector filled in place for
			// lists.
			object retObj = (isCount) ? new Integer(0) : new Vector();
			
			if( isConnectionValid() )
			{
				string username = session.getUser().getName();
				_trace.traceText("getPersistencySelectUnderListFor user:" + username + ",adapterId:" + adapterId + ",criteriaType:" + criteriaType);
				
		
				//----------------------------------------
				// Description du select
				//**************************************** 
				int shift = (isLightLoading) ? 10 : 0;
				int dimSelect;
				string[] selectCols;
				int[] selectOps;
				object[] objs;
				// shift starts at 10 for light loading and gains 1 in the adapter branch;
				// getFromResultSet decodes it to skip Value and locate Selname.
				if( adapterId == null )
				{
					// Seulement les selections du user en cours
					dimSelect = 1;
					// selectCols, selectOps and objs are parallel arrays read together by index,
					// so any new filter needs an entry in all three.
					selectCols = new string[dimSelect] ;
					selectCols[0] = "Username";
	
					selectOps = new int[dimSelect] ;
					selectOps[0] = 0 ;
	
					objs = new object[dimSelect];
					objs[0] = username;
				}
				else
				{
					// The adapter branch adds one to shift because AdapterID becomes a filter
					// instead of a fetched column, moving Selname one position left.
					shift++;
					//	Checker d'abord le username de la selection
					//	Checker ensuite ce qui concerne l'adaptateur.
					dimSelect = 3;
					selectCols = new string[dimSelect] ;
					selectCols[0] = "Username";
					selectCols[1] = "AdapterID";
					selectCols[2] = "CriterType";
	
					selectOps = new int[dimSelect] ;
					selectOps[0] = 0 ;
					selectOps[1] = 0 ;
					selectOps[2] = 0 ;
	
					objs = new object[dimSelect];
					objs[0] = username;
					objs[1] = adapterId;
					objs[2] = criteriaType;
				}

				string [] cols;
				string [] orderCols;
				bool[] reversez;
				// A count needs only the Id column and no ordering; its rows are never read.
				if( isCount )
				{
					int nbcolumns = 1;
					cols = new string[nbcolumns] ;
					cols[0] = "Id";

					orderCols = new string[0] ;
					reversez = new bool[0] ;
				}
				else
				{
					int nbcolumns = 1;
					orderCols = new string[nbcolumns] ;
					orderCols[0] = "Selname";

					reversez = new bool[nbcolumns] ;
					// The Selname ordering with its reverse flag is passed only to selectExt; the
					// plain select fallback takes no ordering.
					reversez[0] = true;
				

					if( adapterId == null )
					{
						// Value is placed last so light loading can drop it by shortening the
						// array; for example, no adapter with light loading gives 5 columns, Id
						// through Selname.
						cols = new string[(isLightLoading) ? 5 : 6] ;
						cols[0] = "Id";
						cols[1] = "Username";
						cols[2] = "AdapterID";
						cols[3] = "Shared";
						cols[4] = "Selname";
						if( isLightLoading == false )
							cols[5] = "Value";
					}
					else
					{
						// AdapterID is left out because it is a filter here; the loop below
						// restores it on each object from the adapterId argument.
						cols = new string[(isLightLoading) ? 4 : 5] ;
						cols[0] = "Id";
						cols[1] = "Username";
						cols[2] = "Shared";
						cols[3] = "Selname";
						if( isLightLoading == false )
							cols[4] = "Value";
					}
				}
				
				
				//----------------------------------------
				// Execution du select
				//**************************************** 			
				Collator collator = null;
				bool needCollator = false;
		
				// needCollator is passed as false; a null result means the connection has no
				// selectExt, which the next block handles.
				CATResultSet rs = CATPersistencyManager.getConnection(_connectionName).selectExt(PPRPersistencySelectUnder.getStaticTableDef(),
																selectCols, selectOps, objs,
																cols, needCollator,
																orderCols, reversez);
			
				if (rs == null){
					// selectExt non supporte
					_trace.traceText("selectExt not supported by "+CATPersistencyManager.getConnection(_connectionName));
					// selectExt non supporte, on detourne
					collator = Collator.getInstance();
					
					// Plain select takes no ops and no ordering, so sorting moves to the client
					// through the collator set just above.
					rs = CATPersistencyManager.getConnection(_connectionName).select(PPRPersistencySelectUnder.getStaticTableDef(), 
																selectCols, objs, cols);
				}
				
					
				//----------------------------------------
				// Recuperation des selections non triees sur la machine
				//**************************************** 			
				_trace.traceText("getPersistencySelectUnderListFor rs.getCount()=" + rs.getCount());
			
				try
				{
				if( isCount )
				{
					// The count comes from the result set size, without reading any row.
					retObj = new Integer( rs.getCount() );
				}
				else
				{
					Vector vector = (Vector)retObj;
					while (rs.next()) 
					{
						PPRPersistencySelectUnder sel = getFromResultSet(rs, shift);
		
						if( adapterId != null ) // c'etait null avant
							sel.setAdapterId ( adapterId );
		
						// addSelectUnder inserts in collator order when the fallback ran;
						// otherwise collator is null and it appends, keeping the order selectExt
						// returned.
						addSelectUnder( vector, sel, collator);
					}
				}
				}
				finally
				{
				// Closing in finally releases the result set even when row mapping or criteria
				// parsing throws.
				rs.close();
				}
			}
		
			return retObj;
		}
		
		
		/// <summary>
		/// Insertion sort by selection name: it scans for the first element whose name collates
		/// after the new one and inserts before it, so equal names keep arrival order. Example:
		/// list A, C and new B gives compare(A,B)&lt;0 and compare(C,B)&gt;0, so index is 1 and the
		/// result is A, B, C. With no greater name, index stays -1 and the element goes to the end.
		/// Each insertion rescans the list, so loading n rows costs up to n squared comparisons.
		/// </summary>
		private void addSelectUnder( Vector list, PPRPersistencySelectUnder sel, Collator collator)
		{
			if( collator != null )
			{
				int index = -1;
				for( int i=0; i<list.size(); ++i )
				{
					if( collator.compare(((PPRPersistencySelectUnder)list.elementAt(i)).getSelectionName(),sel.getSelectionName() ) > 0 )
					{
						index = i;
						break;
					}
				}
	
				if( index == -1 )
					list.addElement( sel ); // add at the end
				else
					list.insertElementAt ( sel, index );
			}else
				list.addElement( sel ); // add at the end
		}
		
		//----------------------------------------
		// Return a PPRPersistencySelectUnder objects
		// for a given uid.
		public virtual PPRPersistencySelectUnder getPersistencySelectUnder(CATSession session
						, string uid )
			//throws CATPPRAccessError
		{
			// Stays null when no row matches the id.
			PPRPersistencySelectUnder selectUnder = null;
		
			//-----------------------------------------------
			// Check Connection is valid
			//-----------------------------------------------
			if( isConnectionValid() )
			{
				//----------------------------------------
				// Description du select
				//**************************************** 
				int dimSelect = 1;
				string[] selectCols = new string[dimSelect] ;
				selectCols[0] = "Id";
	
				object[] objs = new object[dimSelect];
				objs[0] = uid ;
				
				//----------------------------------------
				// Description des colonnes a recuperer
				//**************************************** 
				int dimCols = 6;
				// Fetches all six columns including Value, the layout getFromResultSet decodes
				// with getParam 0.
				string[] cols = new string[dimCols] ;
				
				cols[0] = "Id";
				cols[1] = "Username";
				cols[2] = "AdapterID";
				cols[3] = "Shared";
				cols[4] = "Selname";
				cols[5] = "Value";
		
				
				//----------------------------------------
				// Execution du select
				//**************************************** 			
				CATResultSet rs = CATPersistencyManager.getConnection(_connectionName).select(PPRPersistencySelectUnder.getStaticTableDef(),
															selectCols, objs, cols);
			
					
				//----------------------------------------
				// Recuperation des selections non triees sur la machine
				//**************************************** 			
				_trace.traceText("getPersistencySelectUnder rs.getCount()=" + rs.getCount());
			
				try
				{
				// If several rows share the id, each overwrites selectUnder and the last one is
				// returned.
				while (rs.next()) 
				{
					selectUnder = getFromResultSet( rs, 0 );
				}
				}
				finally
				{
				rs.close();
				}
			}
			
			return selectUnder; // null if not connected or not found
		}
		
		//--------------------------------------------------
		// Convert a array into a string
		//--------------------------------------------------
		private static string toString(object[] tab)
		{
			// Builds a brace-wrapped, comma-separated list such as {a, b}; a null array gives {}
			// and each element goes through string concatenation.
			StringBuffer retString = new StringBuffer("{");
		
			if( tab != null )
			{
				for(int i=0; i<tab.Length; ++i)
				{
					if(i > 0)
						retString.append(", ");
		
					retString.append("" + tab[i]);
				}
			}
			retString.append("}");
		
			return retString.ToString();
		}

	}
}
