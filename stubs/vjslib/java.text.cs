// Stand-in of the Visual J# runtime library (vjslib): java.text,
// only the types and members the project calls, with the work handed to System.Globalization.
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace java.text
{
	public class ParseException : java.lang.Exception
	{
		public ParseException(string message) : base(message) { }
	}

	/// <summary>Compares strings in the current culture; SECONDARY ignores case, TERTIARY does not.</summary>
	public abstract class Collator
	{
		public const int PRIMARY = 0;
		public const int SECONDARY = 1;
		public const int TERTIARY = 2;

		public static Collator getInstance() { return new CultureCollator(CultureInfo.CurrentCulture); }

		public abstract void setStrength(int strength);

		public abstract int compare(string source, string target);

		private sealed class CultureCollator : Collator
		{
			private readonly CompareInfo _compareInfo;
			private CompareOptions _options = CompareOptions.None;

			internal CultureCollator(CultureInfo culture) { _compareInfo = culture.CompareInfo; }

			public override void setStrength(int strength)
			{
				_options = strength == PRIMARY ? CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace
					: strength == SECONDARY ? CompareOptions.IgnoreCase : CompareOptions.None;
			}

			public override int compare(string source, string target)
			{
				return Math.Sign(_compareInfo.Compare(source, target, _options));
			}
		}
	}

	public abstract class DateFormat
	{
		/// <summary>Parses the text; raises ParseException when it does not match.</summary>
		public abstract java.util.Date parse(string text);
	}

	/// <summary>Java date patterns (yyyy, MM, dd, HH, mm, ss, SSS, a, quoted text) over .NET custom formats.</summary>
	public class SimpleDateFormat : DateFormat
	{
		private readonly string _netFormat;

		public SimpleDateFormat(string pattern) { _netFormat = toNetFormat(pattern); }

		private static string toNetFormat(string pattern)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				if (c == '\'')
				{
					int end = pattern.IndexOf('\'', i + 1);
					if (end == i + 1) { sb.Append("\\'"); i++; continue; }
					if (end < 0) end = pattern.Length;
					foreach (char q in pattern.Substring(i + 1, end - i - 1)) sb.Append('\\').Append(q);
					i = end;
					continue;
				}
				int run = 1;
				while (i + run < pattern.Length && pattern[i + run] == c) run++;
				switch (c)
				{
					case 'y': sb.Append(run == 2 ? "yy" : "yyyy"); break;
					case 'M': sb.Append(new string('M', Math.Min(run, 4))); break;
					case 'd': sb.Append(run >= 2 ? "dd" : "d"); break;
					case 'H': sb.Append(run >= 2 ? "HH" : "H"); break;
					case 'h': sb.Append(run >= 2 ? "hh" : "h"); break;
					case 'm': sb.Append(run >= 2 ? "mm" : "m"); break;
					case 's': sb.Append(run >= 2 ? "ss" : "s"); break;
					case 'S': sb.Append(new string('f', Math.Min(run, 7))); break;
					case 'E': sb.Append(run >= 4 ? "dddd" : "ddd"); break;
					case 'a': sb.Append("tt"); break;
					default:
						// Other letters pass on unchanged and take their .NET meaning, so Java's
						// z, a time-zone name, becomes a .NET hour offset.
						if (char.IsLetter(c)) sb.Append(new string(c, run));
						else foreach (char x in new string(c, run)) sb.Append('\\').Append(x);
						break;
				}
				i += run - 1;
			}
			return sb.ToString();
		}

		public override java.util.Date parse(string text)
		{
			DateTime parsed;
			// The trimmed text must match the whole pattern, whereas Java's lenient default
			// accepts text after the match and rolls a field such as month 13 over into the next
			// year.
			if (text == null || !DateTime.TryParseExact(text.Trim(), _netFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out parsed))
				throw new ParseException("Unparseable date: \"" + text + "\"");
			return new java.util.Date(new DateTimeOffset(parsed).ToUnixTimeMilliseconds());
		}
	}

	public abstract class NumberFormat
	{
	}

	/// <summary>A number format built from a Java decimal pattern such as "#,##0.###".</summary>
	public class DecimalFormat : NumberFormat
	{
		private readonly string _pattern;

		public DecimalFormat(string pattern) { _pattern = pattern; }
	}

	public static class MessageFormat
	{
		/// <summary>Puts the arguments in place of {0}, {1}, ...; text between single quotes is kept as it is.</summary>
		public static string format(string pattern, object[] arguments)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < pattern.Length; i++)
			{
				char c = pattern[i];
				if (c == '\'')
				{
					int end = pattern.IndexOf('\'', i + 1);
					if (end == i + 1) { sb.Append('\''); i++; continue; }
					if (end < 0) end = pattern.Length;
					sb.Append(pattern, i + 1, end - i - 1);
					i = end;
				}
				else if (c == '{')
				{
					Match m = Regex.Match(pattern.Substring(i), @"^\{(\d+)\}");
					if (!m.Success) { sb.Append(c); continue; }
					int index = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
					// Only a bare {n} is replaced, using ToString, so {0,number} stays as text and
					// a number is not grouped the way Java writes 1,234.
					sb.Append(index < arguments.Length ? (arguments[index] == null ? "null" : arguments[index].ToString()) : m.Value);
					i += m.Length - 1;
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
