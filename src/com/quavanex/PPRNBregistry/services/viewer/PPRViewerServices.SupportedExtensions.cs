using System;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsymonitor;

namespace com.quavanex.PPRNBregistry.services.viewer{

  public partial class PPRViewerServices {
    /** Repository of the viewer MT settings */
    public const System.String SETTING_REPO_NAME = "PPRNavigator";

    /**
    * Retrieves the extensions of a viewer MT setting: the value of each MimeType element.
    * @param iSession The CATIA session.
    * @param iSettingName The viewer MT setting.
    * @param iDefaultSetting The setting's XML when it is not set (null for none).
    * @param iFormatType The viewer format type the setting lists.
    * @return java.util.Vector     List of extensions
    */
    public static java.util.Vector getListOfSupportedExtensions(CATSession iSession, System.String iSettingName, System.String iDefaultSetting, int iFormatType)
    {
      java.util.Vector vExtensions = new java.util.Vector();
      try
      {
        CATSetting vSetting = new CATSetting(iSession.getEnv(), false);
        // A null default setting is passed on as a null byte array rather than converted.
        sbyte[] vXml = vSetting.getXML(SETTING_REPO_NAME, iSettingName, iDefaultSetting != null ? com.ms.vjsharp.lang.StringImpl.getBytes(iDefaultSetting) : null);
        if (vXml != null)
        {
          // Only direct children of the root are read; nested elements are not searched.
          CATXMLNode vRoot = CATXMLNode.createNode(new java.io.StringReader(com.ms.vjsharp.lang.StringImpl.createString(vXml)));
          for (java.util.Enumeration e = vRoot.getChildren(); e.hasMoreElements();)
          {
            CATXMLNode vMimeType = (CATXMLNode) e.nextElement();
            System.String vValue = vMimeType.getAttributeValue("value");
            // Children with another tag or with no value attribute are skipped; duplicate values
            // are kept.
            if (vMimeType.tagIs("MimeType") && vValue != null)
              vExtensions.addElement(vValue);
          }
        }
      }
      catch (System.Exception exc)
      {
        // iFormatType is only used in this trace message. Any failure is traced, and the
        // extensions collected so far are returned, so callers get a partial or empty list instead
        // of an exception.
        _trace.traceException("PPRViewerServices.getListOfSupportedExtensions(" + iSettingName + "," + iFormatType + ")", com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(exc));
      }
      return vExtensions;
    }

    /**
    * Tests if the extension is in a viewer MT setting, ignoring case.
    * @param iSession The CATIA session.
    * @param iSettingName The viewer MT setting.
    * @param iDefaultSetting The setting's XML when it is not set (null for none).
    * @param iFormatType The viewer format type the setting lists.
    * @param iExtension The extension format.
    * @return boolean     true if the setting lists it
    */
    public static bool isSupportedExtension(CATSession iSession, System.String iSettingName, System.String iDefaultSetting, int iFormatType, System.String iExtension)
    {
      // A null extension is never supported, and the setting is not read.
      if (iExtension == null)
        return false;
      java.util.Vector vExtensions = getListOfSupportedExtensions(iSession, iSettingName, iDefaultSetting, iFormatType);
      // Every call rereads and reparses the setting. Comparison is ordinal and ignores case, so
      // "PDF" matches "pdf".
      for (int i = 0; i < vExtensions.size(); i++)
        if (iExtension.Equals((System.String) vExtensions.elementAt(i), StringComparison.OrdinalIgnoreCase))
          return true;
      return false;
    }
  }
}
