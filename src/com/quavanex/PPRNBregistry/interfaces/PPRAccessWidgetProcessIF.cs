/*
 * Setters that mark an access widget as in process and as persistable.
 */
using com.quavanex.catjdialog;
using com.quavanex.PPRNBregistry.action.interfaces;
using com.quavanex.PPRNBbase.query;

namespace com.quavanex.PPRNBregistry.interfaces
{
    public interface PPRAccessWidgetProcessIF
    {
        void setInProcess( bool inProcess );
        
        void setPersistable( bool isPersistable );

    }
}
