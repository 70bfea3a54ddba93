/*
 * Reads the date and number format preferences from the "PPRNavigator" settings repository and
 * turns them into formatter objects. Each formatter is cached on the session as a volatile
 * property, so later calls on that session reuse it. The other methods look up display strings
 * (labels, tooltips, boolean and OS names, and the unset placeholder) in the session's message
 * catalog under "PPRInfoFormatPrefs". When the session or the entry is missing, they fall back to
 * empty or caller-supplied text. Each session overload builds a CATSetting from the session
 * environment and delegates to its setting overload, which falls back to a default pattern if the
 * read fails.
 */
namespace com.quavanex.PPRNBregistry.admin
{
	using System;
	using java.text;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.quavanex.catjsystem;
	using com.quavanex.catjsystem.catjsymonitor;
	using com.quavanex.catjsystem.catjsysetting;
	using com.quavanex.PPRNBbase.settings;
	
	public class PPRInfoFormatPrefs
	{
		public const string SETTING_REPO_NAME = "PPRNavigator";
		private static CATIMonitor _trace = CATIMonitor.getCATIMonitor(typeof(PPRInfoFormatPrefs));
		
		[JavaFlags(25)]
		public static string getDateFormatNls(int iDateFormat, CATSession iSession)
		{
			// The key is built from the index: for example, iDateFormat 2 gives
			// "DateFormat.2.Value". A null session or a missing entry yields "".
			string str = ((iSession != null) ? iSession.getMessageCatalog().get("PPRInfoFormatPrefs", "DateFormat." + iDateFormat + ".Value") : null);
			return ((str != null) ? str : "");
		}
		
		[JavaFlags(25)]
		public static string getDateFormatTooltip(int iDateFormat, CATSession iSession)
		{
			// This is the same lookup as getDateFormatNls, but for the ".Tooltip" key.
			string str = ((iSession != null) ? iSession.getMessageCatalog().get("PPRInfoFormatPrefs", "DateFormat." + iDateFormat + ".Tooltip") : null);
			return ((str != null) ? str : "");
		}
		
		[JavaFlags(25)]
		public static string getDateFormatPattern(CATSetting iSetting)
		{
			string result = null;
			if (iSetting != null)
			{
				try
				{
					// The third argument is returned when the key is unset. A CATSettingException
					// is traced and leaves result null, so the hard-coded default below is
					// returned instead.
					result = iSetting.getString(SETTING_REPO_NAME, "DateFormat", "yyyy/MM/dd HH:mm:ss");
				}
				catch (CATSettingException ex)
				{
					_trace.traceException("PPRInfoFormatPrefs getDateFormatPattern", ex);
				}
			}
			return ((result != null) ? result : "yyyy/MM/dd HH:mm:ss");
		}
		
		[JavaFlags(25)]
		public static string getDateFormatPattern(CATSession iSession)
		{
			string result = null;
			if (iSession != null)
			{
				// A new CATSetting is created on every call. A null session skips the settings
				// read and returns the default pattern.
				CATSetting setting = new CATSetting(iSession.getEnv(), false);
				result = PPRInfoFormatPrefs.getDateFormatPattern(setting);
			}
			return ((result != null) ? result : "yyyy/MM/dd HH:mm:ss");
		}
		
		[JavaFlags(25)]
		public static DateFormat getDateFormat(CATSession iSession)
		{
			// Only the first call per session reads the pattern. After that the cached formatter
			// is returned, so a later change to the DateFormat setting does not reach that session
			// through this method.
			DateFormat dateFormat = ((iSession != null) ? ((DateFormat)iSession.getVolatileProperty("PPRInfoFormatPrefs.DateFormat")) : null);
			if (dateFormat == null)
			{
				dateFormat = PPRInfoFormatPrefs.getDateFormat(PPRInfoFormatPrefs.getDateFormatPattern(iSession));
				if (iSession != null)
				{
					iSession.setVolatileProperty("PPRInfoFormatPrefs.DateFormat", dateFormat);
				}
			}
			return dateFormat;
		}
		
		[JavaFlags(25)]
		public static DateFormat getDateFormat(string dateFormatPattern)
		{
			// A malformed pattern makes the SimpleDateFormat constructor throw
			// IllegalArgumentException, which is not caught here.
			return ((dateFormatPattern != null) ? new SimpleDateFormat(dateFormatPattern) : null);
		}
		
		[JavaFlags(25)]
		public static DateFormat getCATDateFormat()
		{
			// This fixed pattern ignores the user preference. toCATDate uses it to parse string
			// input, so strings must be in year-month-day form with dashes.
			return new SimpleDateFormat("yyyy-MM-dd");
		}
		
		[JavaFlags(25)]
		public static CATDate toCATDate(CATSession iSession, object o)
		{
			CATDate result = null;
			if (o != null)
			{
				// Types are tried in order. Any other type returns null, and so does a string that
				// fails to parse; the parse failure is traced.
				if (o is CATDate)
				{
					result = (CATDate)o;
				}
				else if (o is java.util.Date)
				{
					result = new CATDate((java.util.Date)o);
				}
				else if (o is string)
				{
					DateFormat dateFormat = PPRInfoFormatPrefs.getCATDateFormat();
					try
					{
						result = ((dateFormat != null) ? new CATDate(dateFormat.parse((string)o)) : null);
					}
					catch (ParseException ex)
					{
						_trace.traceException("toCATDate(" + o + ")", ex);
					}
				}
			}
			return result;
		}
		
		[JavaFlags(25)]
		public static string getNumberFormatNls(int iNumberFormat, CATSession iSession)
		{
			string str = ((iSession != null) ? iSession.getMessageCatalog().get("PPRInfoFormatPrefs", "NumberFormat." + iNumberFormat + ".Value") : null);
			return ((str != null) ? str : "");
		}
		
		[JavaFlags(25)]
		public static string getNumberFormatTooltip(int iNumberFormat, CATSession iSession)
		{
			string str = ((iSession != null) ? iSession.getMessageCatalog().get("PPRInfoFormatPrefs", "NumberFormat." + iNumberFormat + ".Tooltip") : null);
			return ((str != null) ? str : "");
		}
		
		[JavaFlags(25)]
		public static string getNumberFormatPattern(CATSetting iSetting)
		{
			string result = null;
			if (iSetting != null)
			{
				try
				{
					// This is the same read-and-fallback scheme as getDateFormatPattern, with
					// SettingsDef.DEFAULT_NUMBER_FORMAT_PATTERN as the default.
					result = iSetting.getString(SETTING_REPO_NAME, "NumberFormat", SettingsDef.DEFAULT_NUMBER_FORMAT_PATTERN);
				}
				catch (CATSettingException ex)
				{
					_trace.traceException("PPRInfoFormatPrefs getNumberFormatPattern", ex);
				}
			}
			return ((result != null) ? result : SettingsDef.DEFAULT_NUMBER_FORMAT_PATTERN);
		}
		
		[JavaFlags(25)]
		public static string getNumberFormatPattern(CATSession iSession)
		{
			string result = null;
			if (iSession != null)
			{
				CATSetting setting = new CATSetting(iSession.getEnv(), false);
				result = PPRInfoFormatPrefs.getNumberFormatPattern(setting);
			}
			return ((result != null) ? result : SettingsDef.DEFAULT_NUMBER_FORMAT_PATTERN);
		}
		
		[JavaFlags(25)]
		public static NumberFormat getNumberFormat(CATSession iSession)
		{
			// The number formatter is cached per session in the same way as the date formatter,
			// under its own property name.
			NumberFormat numberFormat = ((iSession != null) ? ((NumberFormat)iSession.getVolatileProperty("PPRInfoFormatPrefs.NumberFormat")) : null);
			if (numberFormat == null)
			{
				numberFormat = PPRInfoFormatPrefs.getNumberFormat(PPRInfoFormatPrefs.getNumberFormatPattern(iSession));
				if (iSession != null)
				{
					iSession.setVolatileProperty("PPRInfoFormatPrefs.NumberFormat", numberFormat);
				}
			}
			return numberFormat;
		}
		
		[JavaFlags(25)]
		public static NumberFormat getNumberFormat(string numberFormatPattern)
		{
			return ((numberFormatPattern != null) ? new DecimalFormat(numberFormatPattern) : null);
		}
		
		[JavaFlags(25)]
		public static string getBooleanFormatNls(bool b, CATSession iSession)
		{
			// The key uses the Boolean's string form, "BooleanFormat.true" or
			// "BooleanFormat.false". Without a translation the fallback is the text "true" or
			// "false".
			string str = ((iSession != null) ? iSession.getMessageCatalog().get("PPRInfoFormatPrefs", "BooleanFormat." + new java.lang.Boolean(b)) : null);
			return ((str != null) ? str : "" + new java.lang.Boolean(b));
		}
		
		[JavaFlags(25)]
		public static string getOSFormatNls(string iOperatingSystem, CATSession iSession)
		{
			string str = null;
			if (iSession != null && iOperatingSystem != null)
			{
				// The OS name is upper-cased only for the key, so "linux" looks up "OS.LINUX". The
				// fallback returns the input unchanged, which may be null.
				str = iSession.getMessageCatalog().get("PPRInfoFormatPrefs", "OS." + iOperatingSystem.ToUpper());
			}
			return ((str != null) ? str : iOperatingSystem);
		}
		
		[JavaFlags(25)]
		public static string getUnsetValueNls(CATSession iSession)
		{
			string str = ((iSession != null) ? iSession.getMessageCatalog().get("PPRInfoFormatPrefs", "UnsetValue") : null);
			// The fallback is a single space rather than an empty string.
			return ((str != null) ? str : " ");
		}
	}
}
