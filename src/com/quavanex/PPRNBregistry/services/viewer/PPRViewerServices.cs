using System;
using com.quavanex.catjsystem;
using com.quavanex.PPRNBbase.exception;
using com.quavanex.catjsystem.catjsymonitor;
using com.quavanex.PPRNBbase.uid;


using com.quavanex.PPRNBbase.resource;

namespace com.quavanex.PPRNBregistry.services.viewer{

  /**
   * Business services associated with viewer launcher management.
   *<br>
   * <ul>
   * <li> <code>getListOfSupported3DExtensions</code> retrieves the list of CATIA supported 3D extensions.
   * <li> <code>getListOfSupported2DExtensions</code> retrieves the list of CATIA supporte 2D extensions.
   * <li> <code>getListOfSupportedOpenExtensions</code> retrieves the list of CATIA supported open command extensions, backward compatibility.
   * <li> <code>is3DExtension</code> returns true if CATIA viewer handles that extension as a 3D or not.
   * <li> <code>is2DExtension</code> returns true if CATIA viewer handles that extension as a 2D or not.
   * <li> <code>isOpenExtension</code> returns true if CATIA viewer handles that extension as an open or not.
   * <li> <code>getViewerFormats</code> retrieves the viewer format.
   * <li> <code>isViewerFormatNative</code> retrieves a Boolean that determines if the format is native.
   * <li> <code>isViewerFormatType3D</code> returns a Boolean that determines if the format type is 3D.
   * <li> <code>isViewerFormatType2D</code> returns a Boolean that determines if the format type is 2D.
   * <li> <code>isViewerFormatTypeAssembly</code> returns a Boolean that determines if the format type is assembly.
   * <li> <code>getViewerFormatOS</code> retrieves the Operating system on which the viewer is beeing launched.
   * <li> <code>getViewerFormatInfo</code> retrieves the associated format information.
   *</ul>
   */
  public partial class PPRViewerServices {
    /// <summary>
    /// The FORMAT_TYPE_* constants below are bit flags that can be combined with '|'.
    /// FORMAT_TYPE_UNKNOWN (0) sets no bit.
    /// </summary>
    public static CATIMonitor _trace = CATIMonitorManager.getMonitor(typeof(com.quavanex.PPRNBregistry.services.viewer.PPRViewerServices));
    
    /** Viewer format type 3D */
    public const int FORMAT_TYPE_3D   = 0x00000001;
    /** Viewer format type 2D */
    public const int FORMAT_TYPE_2D   = 0x00000002;
    /** Viewer format type Assembly */
    public const int FORMAT_TYPE_ASM  = 0x00000004;
    /** Viewer format type undefined */
    public const int FORMAT_TYPE_UNKNOWN = 0x00000000;
    
    /** Windows Env */
    public const System.String FORMAT_OS_WINDOWS = "Windows";
    /** Unix Env */
    public const System.String FORMAT_OS_UNIX = "Unix";
    /** All Env */
    public const System.String FORMAT_OS_ALL = "All";
    
    /**
    * Retrieves list of CATIA supported 3D extensions.
    * <br><b>NOTE:</b>
    * <ul>
    *  <li>Viewer MT settings file path is : "3DViewerMTSettings"</li>
    * </ul>
    * @param iSession The CATIA session.
    * @return java.util.Vector     List of extension + its "file associated" mime type
    */
	public static java.util.Vector getListOfSupported3DExtensions(CATSession iSession)
	{
		// The mask is 3D | ASM (0x5), so assembly formats count as 3D extensions. is3DExtension
		// must use the same file and mask.
		return getListOfSupportedExtensions(iSession, "3DViewerMTSettings", null, FORMAT_TYPE_3D | FORMAT_TYPE_ASM);
	}
    
    /**
	 * Retrieves list of CATIA supported 2D extensions.
     * <br><b>NOTE:</b>
     * <ul>
     *  <li>Viewer MT settings file path is : "2DViewerMTSettings"</li>
     * </ul>
	 * @param iSession The CATIA session.
	 * @return java.util.Vector     List of extension + its "file associated" mime type
    */
	public static java.util.Vector getListOfSupported2DExtensions(CATSession iSession)
    {
		// Same file and mask as is2DExtension; keep the two in step.
		return getListOfSupportedExtensions(iSession, "2DViewerMTSettings", null, FORMAT_TYPE_2D);
    }
    
    /**
     * Retrieves list of CATIA supported open command nextensions.
     * <br><b>NOTE:</b> This method exists backward compatibility with V5.
     *<ul>
     *  <li>Open MT settings file path is : "OpenCMDMTSettings"</li>
     * </ul>
     * @param iSession The CATIA session.
     * @return java.util.Vector     List of extension + its "file associated" mime type
     */
	public static java.util.Vector getListOfSupportedOpenExtensions(CATSession iSession)
	{
		// Unlike the 3D and 2D lists, this passes an inline XML list of mime types and a zero
		// mask. isOpenExtension passes the identical string, and both must stay equal.
		return getListOfSupportedExtensions(iSession,
				"OpenCMDMTSettings",
				"<?xml version=\"1.0\" encoding=\"UTF-8\"?><OpenCMDMT><MimeType value=\"PDF\"/><MimeType value=\"XLS\"/><MimeType value=\"DOC\"/><MimeType value=\"PPT\"/><MimeType value=\"HTML\"/><MimeType value=\"GIF\"/><MimeType value=\"TXT\"/></OpenCMDMT>",
				FORMAT_TYPE_UNKNOWN);
	}
    
    /**
	 * Tests if CATIA viewer handles that extension as a 3D or not.
	 * @param iSession The CATIA session.
	 * @param iExtension 3D extension format.
	 * @return boolean     true if handled natively by CATIA
	 */
	public static bool is3DExtension(CATSession iSession, System.String iExtension)
	{
		// Same settings file and 3D | ASM mask as getListOfSupported3DExtensions, so the list and
		// the test agree.
		return isSupportedExtension(iSession, "3DViewerMTSettings", null, FORMAT_TYPE_3D | FORMAT_TYPE_ASM, iExtension);
	}
    
    /**
     * Tests if CATIA viewer handles that extension as a 2D or not.
     * @param iSession The CATIA session.
     * @param iExtension 2D extension format.
     * @return boolean     true if handled natively by CATIA
     */
	public static bool is2DExtension(CATSession iSession, System.String iExtension)
	{
		// Same settings file and mask as getListOfSupported2DExtensions.
		return isSupportedExtension(iSession, "2DViewerMTSettings", null, FORMAT_TYPE_2D, iExtension);
	}
    
    /**
	 * Tests if CATIA viewer handles that extension as an open command extension or not.
	 * @param iSession The CATIA session.
	 * @param iExtension open command extension format.
	 * @return boolean     true if handled natively by CATIA
	 */
	public static bool isOpenExtension(CATSession iSession, System.String iExtension)
	{
        // This XML must match the one in getListOfSupportedOpenExtensions.
        return isSupportedExtension(iSession,
                "OpenCMDMTSettings",
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?><OpenCMDMT><MimeType value=\"PDF\"/><MimeType value=\"XLS\"/><MimeType value=\"DOC\"/><MimeType value=\"PPT\"/><MimeType value=\"HTML\"/><MimeType value=\"GIF\"/><MimeType value=\"TXT\"/></OpenCMDMT>",
                FORMAT_TYPE_UNKNOWN, iExtension);
	}
    
    /**
    * Retrieves the viewer format.
    * @param iSession The CATIA Session.
    * @return java.util.Properties The viewer formats.
    */
	public static java.util.Properties getViewerFormats(CATSession iSession)
	{
		// Returns null when no session exists or the file cannot be read. Every format query below
		// then falls back to its default.
		java.util.Properties vProperties = null;
		try
		{
			// A null session falls back to the current session.
			if (iSession == null)
				iSession = CATSession.getCurrentSession();
			
			if (iSession != null)
			{
				// The properties are loaded once per session and cached under this key. Later
				// calls share the same object.
				vProperties = (java.util.Properties) iSession.getVolatileProperty("PPRViewerServices.Formats");
				if (vProperties == null)
				{
					// The platform separator builds the relative path
					// webviewer/ViewerFormatSupport.properties.
					System.String vSeparator = java.lang.System.getProperty("file.separator");
					// If loading throws, nothing is cached, so the next call tries to load again.
					vProperties = new JExtProperties(iSession.getEnv(), "webviewer" + vSeparator + "ViewerFormatSupport.properties", null);
					iSession.setVolatileProperty("PPRViewerServices.Formats", vProperties);
				}
			}
		}
		catch (java.io.IOException ioe)
		{
			_trace.traceException("PPRViewerServices.getViewerFormats", ioe);
			System.Console.Error.WriteLine("PPRViewerServices.getViewerFormats" + ioe.getMessage());
		}
		
		return vProperties;
	}
    
    /**
     * Tests if the format is native (defined in catweb/webviewer/ViewerFormatSupport.properties file).
     * @param iSession The CATIA session.
     * @param iExtension The extension format.
     * @return bool true if handled natively by CATIA
     * NOTE: No Use of Constant for properties keys
     */
	public static bool isViewerFormatNative(CATSession iSession, System.String iExtension)
	{
		bool vIsViewerFormatNative = false;
		if (iExtension != null)
		{
			java.util.Properties vProperties = getViewerFormats(iSession);
			if (vProperties != null)
			{
				// Keys use the uppercased extension: "cgr" looks up "CGR.Direct", so keys in the
				// file must be uppercase. java.lang.Boolean is true only for "true" in any case;
				// any other value gives false.
				System.String vValue = vProperties.getProperty(iExtension.ToUpper() + ".Direct");
				if (vValue != null)
				{
					vIsViewerFormatNative = new java.lang.Boolean(vValue).booleanValue();
				}
			}
		}
		
		return vIsViewerFormatNative;
    }
    
    /**
     * Tests if the format is native (defined in catweb/webviewer/ViewerFormatSupport.properties file).
     * @param iSession The CATIA session.
     * @param iUid The portal UID.
    * @return bool true if handled natively by CATIA
	 */
	public static bool isViewerFormatNative(CATSession iSession, PortalUID iUid)
    {
		bool vIsViewerFormatNative = false;
		if (iUid != null)
		{
			java.util.Properties vProperties = getViewerFormats(iSession);
			System.String vType = iUid.getType();
			// A null type skips the extension lookup too, so the result is false.
			if (vProperties != null && vType != null)
			{
				// The type key is tried first and the extension only when it is absent. A present
				// type entry wins even when it is "false".
				System.String vValue = vProperties.getProperty(vType.ToUpper() + ".Direct");
				if (vValue == null)
				{
					System.String vExtension = iUid.getExtension();
					if (vExtension != null)
						vValue = vProperties.getProperty(vExtension.ToUpper() + ".Direct");
				}
				
				if (vValue != null)
				{
					vIsViewerFormatNative = new java.lang.Boolean(vValue).booleanValue();
				}
			}
		}
		
		return vIsViewerFormatNative;
    }
    
    /**
    * Tests if the format type is 3D.
    * @param iViewerFormatType The viewer format type.
    * @return boolean true if the type is 3D.
    */
    public static bool isViewerFormatType3D(int iViewerFormatType)
    {
		// A combined value such as 0x5 (3D | ASM) passes both the 3D and the assembly tests. 0
		// passes none.
		return ((iViewerFormatType & FORMAT_TYPE_3D) == FORMAT_TYPE_3D);
    }
    
    /**
    * Tests if the format type is 2D.
    * @param iViewerFormatType The viewer format type.
    * @return boolean true if the type is 2D.
    */
    public static bool isViewerFormatType2D(int iViewerFormatType)
    {
		return ((iViewerFormatType & FORMAT_TYPE_2D) == FORMAT_TYPE_2D);
    }
    
    /**
    * Tests if the format type is Assembly.
    * @param iViewerFormatType The viewer format type.
    * @return boolean true if the type is Assembly.
    */
    public static bool isViewerFormatTypeAssembly(int iViewerFormatType)
    {
		return ((iViewerFormatType & FORMAT_TYPE_ASM) == FORMAT_TYPE_ASM);
    }
    
    /**
     * Retrieves the Operating system on which the viewer is beeing launched.
     * @param iSession The CATIA session.
     * @param iExtension The format extension.
     * @return System.String "Windows", "Unix" or "All".
     * NOTE: No Use of Constant for properties keys
     */
	public static System.String getViewerFormatOS(CATSession iSession, System.String iExtension)
	{
		System.String vFormatOS = null;
		if (iExtension != null)
		{
			java.util.Properties vProperties = getViewerFormats(iSession);
			if (vProperties != null)
				vFormatOS = vProperties.getProperty(iExtension.ToUpper() + ".OS");
		}
		
		// A null extension, a missing entry or missing properties all give "All". The file value
		// is returned as is, not checked against the three constants.
		return (vFormatOS != null) ? vFormatOS : FORMAT_OS_ALL;
	}
    
    /**
     * Retrieves the Operating system on which the viewer is beeing launched.
     * @param iSession The CATIA session.
     * @param iUid The portal UID.
     * @return System.String "Windows", "Unix" or "All".
     * NOTE: No Use of Constant for properties keys
     */
	public static System.String getViewerFormatOS(CATSession iSession, PortalUID iUid)
	{
		System.String vFormatOS = null;
		if (iUid != null)
		{
			java.util.Properties vProperties = getViewerFormats(iSession);
			if (vProperties != null)
			{
				// A null type yields "All" even when the extension has an ".OS" entry.
				System.String vType = iUid.getType();
				if (vType != null)
				{
					vFormatOS = vProperties.getProperty(vType.ToUpper() + ".OS");
					if (vFormatOS == null)
					{
						System.String vExtension = iUid.getExtension();
						if (vExtension != null)
							vFormatOS = vProperties.getProperty(vExtension.ToUpper() + ".OS");
					}
				}
			}
		}
		
		return (vFormatOS != null) ? vFormatOS : FORMAT_OS_ALL;
    }
    
    /**
     * Retrieves the associated format information.
     * @param iSession The CATIA session.
     * @param iExtension The format extension.
     * @return System.String The associated format information.
     * NOTE: No Use of Constant for properties keys
     */
	public static System.String getViewerFormatInfo(CATSession iSession, System.String iExtension)
	{
		System.String vFormatInfo = null;
		if (iExtension != null)
		{
			java.util.Properties vProperties = getViewerFormats(iSession);
			if (vProperties != null)
				vFormatInfo = vProperties.getProperty(iExtension.ToUpper() + ".Info");
		}
		
		// Unlike getViewerFormatOS, there is no default: null means no ".Info" entry.
		return vFormatInfo;
    }
    
    /**
     * Retrieves the associated format information.
     * @param iSession The CATIA session.
     * @param iUid The portal UID.
     * @return System.String The associated format information.
     * NOTE: No Use of Constant for properties keys
     */
	public static System.String getViewerFormatInfo(CATSession iSession, PortalUID iUid)
    {
		System.String vFormatInfo = null;
		if (iUid != null)
		{
			java.util.Properties vProperties = getViewerFormats(iSession);
			if (vProperties != null)
			{
				System.String vType = iUid.getType();
				if (vType != null)
				{
					// Type first, then extension. A null type returns null without trying the
					// extension.
					vFormatInfo = vProperties.getProperty(vType.ToUpper() + ".Info");
					if (vFormatInfo == null)
					{
						System.String vExtension = iUid.getExtension();
						if (vExtension != null)
							vFormatInfo = vProperties.getProperty(vExtension.ToUpper() + ".Info");
					}
				}
			}
		}
		
		return vFormatInfo;
	}
  }
}
