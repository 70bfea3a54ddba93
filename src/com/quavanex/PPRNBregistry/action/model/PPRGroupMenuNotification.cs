/*
 * Menu notification carrying a menu ID, used in PPRGroupMenuModel both as the key for
 * registerMenuModel's callback and as the notification sent for each command. Equality and hash
 * code depend only on the exact type and the menu ID.
 */
using System;
using com.ms.vjsharp;
using com.quavanex.catjdialog;

namespace com.quavanex.PPRNBregistry.action.model
{
public class  PPRGroupMenuNotification :
  CATMenuNotification
{
  private const           String DESCR   = "Group Menu Notification";
  private                 String _menuId = null;

  public PPRGroupMenuNotification(String iMenuId) : base(DESCR)
  {
      _menuId = iMenuId;
  }

  public virtual String getMenuId()
  {
    return _menuId;
  }

  public virtual void setMenuId(String iMenuId)
  {
    _menuId = iMenuId;
  }

  public override bool Equals(Object obj)
  {
    bool isEquals = false;
    if (obj != null)
    {
      // The exact type is compared, so a subclass instance never equals this one even when the IDs
      // match.
      if (obj.GetType() == this.GetType())
      {
        String menuId = ((PPRGroupMenuNotification)obj).getMenuId();
        isEquals = (_menuId==null)?(menuId==null):_menuId.Equals(menuId);
      }
    }
    return isEquals;
  }

  public override int GetHashCode()
  {
    int hashcode;
    // All instances with a null ID share one hash, which stays consistent with Equals treating two
    // null IDs as equal.
    if (_menuId == null)
      hashcode = GetType().GetHashCode();
    else
      hashcode = _menuId.GetHashCode();

    return hashcode;
  }
}
}
