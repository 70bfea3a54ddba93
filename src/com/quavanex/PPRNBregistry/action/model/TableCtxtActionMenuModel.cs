/*
 * Action menu model bound to a table that reloads the table's key model after the base class runs
 * the requested actions.
 */
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBbase.uid;
using com.ms.vjsharp;

namespace com.quavanex.PPRNBregistry.action.model
{
public class TableCtxtActionMenuModel : ActionMenuModel
{
  
  public                     CATTable      _table;
  public TableCtxtActionMenuModel(CATTable iTable) : base(iTable)
  {
    _table = iTable;
  }

  public override void launchActions(CATDialog iSource, ActionCtrlIF [] iActionCtrls, PortalUID [] iUids)
  {
    base.launchActions(iSource, iActionCtrls, iUids);
    
    // The refresh runs after every launch, even when no action applied.
    _table.getKeyModel().refreshContent();
  }
}
}
