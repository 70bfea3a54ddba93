/*
 * Lets an advanced filter editor inside a CATTable reach its enclosing access widget and the
 * table's filter value. getAccessWidget climbs from the editor's table through its parent dialogs
 * to the first PPRAccessWidgetIF, and getCurrentCriteria asks that widget for its criteria. The
 * filter getter and setter pass straight through to CATTable.
 */
using CATIMonitor = com.quavanex.catjsystem.catjsymonitor.CATIMonitor;
using PPRCriteria = com.quavanex.PPRNBbase.query.PPRCriteria;
using CATDialog = com.quavanex.catjdialog.CATDialog;

using PPRAccessWidgetIF = com.quavanex.PPRNBregistry.interfaces.PPRAccessWidgetIF;
using CATTable = com.quavanex.catjdialog.CATTable;


namespace com.quavanex.PPRNBregistry.services.query
{
    public class PPRSearchResultsAdvFilterEditorSupport 
    {
		public static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRSearchResultsAdvFilterEditorSupport));
		
		
		/// <summary>
		/// The walk starts at the table found for iFrom, not at iFrom itself, and stops at the
		/// nearest matching ancestor; null comes back when no dialog in the chain implements the
		/// interface.
		/// </summary>
		private static PPRAccessWidgetIF getAccessWidget(CATDialog iFrom)
		{
			// Parse all parents to find the PPRAccessWidget if any:
			for(CATDialog dlg=CATTable.advEditorGetTable(iFrom) ; dlg != null ; dlg = dlg.getParent() )
				if( dlg is PPRAccessWidgetIF )
				{
					if( _trace.isTracing(1) )
						_trace.traceText("PPRSearchResultsAdvFilterEditorSupport.getAccessWidget=" + dlg );
					return (PPRAccessWidgetIF) dlg;
				}
			
			if( _trace.isTracing(1) )
				_trace.traceText("PPRSearchResultsAdvFilterEditorSupport.getAccessWidget NULL!" );
	
			return null; // no widget ...
		}
		
		public static PPRCriteria getCurrentCriteria(CATDialog iFrom)
		{
			PPRCriteria retCriteria = null;
	
			// Get the PPRAccessWidget & ask him the Current Criteria:
			PPRAccessWidgetIF pprAccessWidget = getAccessWidget( iFrom );
			// Without an access widget, the criteria stay null instead of an error being raised.
			if( pprAccessWidget != null )
				retCriteria = pprAccessWidget.getCriteria();
	
			if( _trace.isTracing(1) )
				_trace.traceText("PPRSearchResultsAdvFilterEditorSupport.getCurrentCriteria=" + retCriteria );
	
			return retCriteria;
		}
		
		/**
		 * Obtient la valeur courante du filtre
		 */
		public static string getCurrentFilterValue(CATDialog iFrom)
		{
			return CATTable.advEditorGetCurFilterValue(iFrom);
		}
	
		/**
		 * Positionne la valeur du filtre produit à la valeur
		 * de iFilter 
		 */
		public static void setFilterValue(CATDialog iFrom, string iFilter)
		{		
			CATTable.advEditorSetFilterValue(iFrom, iFilter);
		}
	}
}
