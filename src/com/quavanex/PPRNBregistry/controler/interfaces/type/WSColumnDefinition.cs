using System;

namespace com.quavanex.PPRNBregistry.controler.interfaces.type
{
    /// <summary>
    /// Describes one attribute column. The obsolete constants have values 0, 1, 10 and 11, which
    /// are not contiguous, so code must compare against the named values rather than test a range.
    /// They carry no error flag, so using them only warns. Mandatory, read-only and visible are
    /// separate flags, and a column may report any mix of them.
    /// </summary>
    public interface WSColumnDefinition
    {

        /**
         *Will be use to be sure to have a SEEINTERFACE implementation and not caused a CastClass 
    	* @since V5R14
        * @deprecated No More instanceof use. Instead, use {@link #getValueType()}
        **/
		[Obsolete("use getValueType()")]
        const int STRING = 0;

        /**
         * Will be use to be sure to have a INT implementation and not caused a CastClass
    	* @since V5R14
        * @deprecated No More instanceof use. Instead use {@link #getValueType()}
        **/
        [Obsolete("use getValueType()")]
        const int INT = 1;

        /**
         * Will be use to be sure to have a INT implementation and not caused a CastClass
    	* @since R18
        * @deprecated No More instanceof use. Instead use {@link #getValueType()}
        **/
        [Obsolete("use getValueType()")]
        const int LIVENAME = 11;

       /**
        * * Will be use to be sure to have a INT implementation and not caused a CastClass
	   * @since R18
       * @deprecated No More instanceof use. Instead use {@link #getValueType()}
       **/
       [Obsolete("use getValueType()")]
       const int DATE = 10;


        /**
        * Provides the type (INT, STRING...) of the attribute.
        * @return the type
        * @since V5R18
        */
        int getValueType();

        /**
        * Check if the attribute is mandatory or not
        * @return true if the attribute is mandatory.
        */
        bool isMandatory();

        /**
        * Check if the attribute is a read-only attribute
        * @return true if the attribute is a read-only attribute.
        */
        bool readOnly();

        /**
        * get the name of the column
        * @return the name of the column.
        */
        String getName();

        /**
        * Gets the name of the operators supported for this column
        * @return the operators supported
        */
        String[] getOperators();
        
        /**
         * Check if the attribute is visible or not
         * @return true if the attribute is visible.
         */
         bool isVisible();
    }
}
