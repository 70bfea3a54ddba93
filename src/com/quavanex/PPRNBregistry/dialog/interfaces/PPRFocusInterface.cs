/*
 * Lets listeners register and remove named callback methods for notifications, including focus
 * changes.
 */
using System;
using com.quavanex.catjdialog;

namespace com.quavanex.PPRNBregistry.dialog.interfaces
{
    public interface PPRFocusInterface
    {
        CATNotification getFocusNotification();
        /// <summary>
        /// Single notification named Focus shared by every implementer of this interface.
        /// </summary>
        public static readonly CATNotification focusNotification = new CATNotification("Focus");

        void addCallback(CATNotification iNotification, Object iListener, String iMethod,  Object iData);
        void removeCallback(CATNotification iNotification, Object iListener, String iMethod,  Object iData);
    }
}
