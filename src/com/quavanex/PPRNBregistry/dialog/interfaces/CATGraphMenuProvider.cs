/*
 * Callback source exposing the notification that signals its menu events.
 */
using com.quavanex.catjdialog;

namespace com.quavanex.PPRNBregistry.dialog.interfaces
{
    public interface CATGraphMenuProvider : CATCallbackSource
    {
        CATMenuNotification getMenuNotification();
    }
}
