/*
 * Toolbar action menu model for a table. The constructor fixes one adapter, environment and type
 * triple for looking up actions. The targets are the table's selected keys converted to portal
 * UIDs. After running actions, it refreshes the table and can warn when no UID was passed.
 */
using System;
using com.quavanex.catjdialog;
using com.quavanex.PPRNBregistry.action.type;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.uid;
using com.ms.vjsharp;

namespace com.quavanex.PPRNBregistry.action.model
{
public class TableToolbarActionMenuModel : TypeActionMenuModel
{
  public                     CATTable      _table;
  private                    bool          _checkSelectionNotEmpty = true;
  public TableToolbarActionMenuModel(CATTable iTable, CATToolbar iToolbar, String iAdapter, String iEnv, String iType) : base(iToolbar)
  {
    _table = iTable;
    String [] adapter = new String [] { iAdapter };
    String [] env     = new String [] { iEnv }; 
    String [] type    = new String [] { iType };
    // The single triple is wrapped in one-element arrays because setType2Action takes parallel
    // arrays.
    setType2Action(adapter, env, type);
  }

  public override PortalUID [] retrievePortalUIDList()
  {
    PortalUID [] puid = null;
    // Retrieve current selection
    String[] selection = _table.getSelectedKeys();
    // An empty or null selection returns null, which launchActions then treats as "nothing
    // selected".
    if (selection != null && selection.Length > 0)
    {
      // Create portal UIDs
      puid = new PortalUID[selection.Length];
      for (int i =0;i<selection.Length; i++)
        puid[i] = PortalUIDServices.convertToUID(selection[i]);
    }

    return puid;    
  }

  public override void launchActions(CATDialog iSource, ActionCtrlIF [] iActionCtrls, PortalUID [] iUids)
  {
    base.launchActions(iSource, iActionCtrls, iUids);
    _table.getKeyModel().refreshContent();
    // empty selection  
    if (_checkSelectionNotEmpty)
      if (iUids == null || iUids.Length == 0)
      {
        // Last valid selection is no more, then display a message
        String message = null;
        String title   = null;
        if (_session != null)
        {
          // Retrieve standard message from catalog
          CATMessageCatalog catalog = _session.getMessageCatalog();
          if (catalog != null)
          {
            message = catalog.get("PPRSearchResultsForm", "NoEltSel");
            title   = catalog.get("PPRSearchResultsForm", "NoEltSelTitle");
          }
        }
        // Default texts are used when there is no session, no catalog or no catalog entry.
        if (message == null)
          message = "No element has been selected.";
        if (title == null)
          title = "Action from toolbar";

        // MessageBox
        CATDocumentManager manager =
          CATDocumentManager.getDocumentManager(_table);
        // Without a document manager for the table, no message is shown.
        if (manager != null)
        {
          manager.MessageBox(title, message, 1);
        }
      }
  }
 public virtual bool isCheckSelectionNotEmpty()
 {
   return _checkSelectionNotEmpty;
 }
 public virtual void setCheckSelectionNotEmpty(bool iCheckSelectionNotEmpty)
 {
   this._checkSelectionNotEmpty = iCheckSelectionNotEmpty;
 }
}
}
