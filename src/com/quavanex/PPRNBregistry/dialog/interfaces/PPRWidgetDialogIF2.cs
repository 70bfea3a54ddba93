/*
 * Extends the widget dialog with access to its widget context.
 */
namespace com.quavanex.PPRNBregistry.dialog.interfaces
{
    public interface PPRWidgetDialogIF2 : PPRWidgetDialogIF
    {
        PPRWidgetDialogContextIF getWidgetContext();
    }
}
