// Stand-in of the Visual J# runtime library (vjslib): java.io,
// only the types and members the project calls, with the work handed to .NET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace java.io
{
	public class IOException : java.lang.Exception
	{
		public IOException(string message) : base(message) { }
	}

	public class UnsupportedEncodingException : IOException
	{
		public UnsupportedEncodingException(string encoding) : base(encoding) { }
	}

	internal static class Encodings
	{
		/// <summary>The .NET encoding of a Java encoding name ("UTF8", "UTF-8", "ISO8859_1", ...).</summary>
		internal static Encoding forName(string name)
		{
			string key = name.Replace("-", "").Replace("_", "").ToUpperInvariant();
			switch (key)
			{
				case "UTF8": return new UTF8Encoding(false);
				case "ISO88591": case "LATIN1": return Encoding.Latin1;
				case "ASCII": case "USASCII": return Encoding.ASCII;
				// UTF16 gives little-endian UTF-16 that writes no byte-order mark, whereas Java's
				// UTF-16 encodes big-endian with a leading mark.
				case "UTF16": return Encoding.Unicode;
			}
			try
			{
				return Encoding.GetEncoding(name);
			}
			catch (ArgumentException)
			{
				throw new UnsupportedEncodingException(name);
			}
		}
	}

	public abstract class InputStream
	{
		/// <summary>The next byte (0-255), or -1 at the end.</summary>
		public abstract int read();
	}

	public class ByteArrayInputStream : InputStream
	{
		private readonly sbyte[] _buffer;
		private int _position;

		public ByteArrayInputStream(sbyte[] buffer) { _buffer = buffer; }

		public override int read() { return _position < _buffer.Length ? (byte)_buffer[_position++] : -1; }
	}

	public abstract class OutputStream
	{
		public abstract void write(int b);

		public virtual void write(sbyte[] b, int off, int len)
		{
			for (int i = 0; i < len; i++) write(b[off + i]);
		}

		public virtual void flush() { }

		public virtual void close() { }
	}

	public class ByteArrayOutputStream : OutputStream
	{
		private readonly List<byte> _bytes = new List<byte>();

		public override void write(int b) { _bytes.Add((byte)b); }

		public virtual sbyte[] toByteArray() { return com.ms.vjsharp.lang.StringImpl.toSigned(_bytes.ToArray()); }

		public override string ToString() { return Encoding.UTF8.GetString(_bytes.ToArray()); }
	}

	public abstract class Reader
	{
		/// <summary>Reads up to len characters into cbuf; -1 at the end.</summary>
		public abstract int read(char[] cbuf, int off, int len);

		internal static string readAll(Reader reader)
		{
			StringBuilder sb = new StringBuilder();
			char[] buffer = new char[4096];
			int n;
			while ((n = reader.read(buffer, 0, buffer.Length)) > 0) sb.Append(buffer, 0, n);
			return sb.ToString();
		}
	}

	public class StringReader : Reader
	{
		private readonly string _text;
		private int _position;

		public StringReader(string text) { _text = text; }

		public override int read(char[] cbuf, int off, int len)
		{
			if (_position >= _text.Length) return -1;
			int n = Math.Min(len, _text.Length - _position);
			_text.CopyTo(_position, cbuf, off, n);
			_position += n;
			return n;
		}
	}

	/// <summary>Decodes the bytes of a stream with the named encoding.</summary>
	public class InputStreamReader : Reader
	{
		private readonly InputStream _in;
		private readonly Encoding _encoding;
		private StringReader _decoded;

		public InputStreamReader(InputStream input, string encoding) : this(input, Encodings.forName(encoding)) { }

		private InputStreamReader(InputStream input, Encoding encoding)
		{
			_in = input;
			_encoding = encoding;
		}

		public override int read(char[] cbuf, int off, int len)
		{
			if (_decoded == null)
			{
				List<byte> bytes = new List<byte>();
				int b;
				while ((b = _in.read()) != -1) bytes.Add((byte)b);
				string text = _encoding.GetString(bytes.ToArray());
				// The whole stream is read and decoded on the first call, whereas Java's reader
				// decodes as it goes. A leading U+FEFF is dropped here for every encoding, while
				// Java's UTF-8 decoder keeps it.
				_decoded = new StringReader(text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text);
			}
			return _decoded.read(cbuf, off, len);
		}
	}

	public abstract class Writer
	{
		public abstract void write(char[] cbuf, int off, int len);

		public virtual void write(string str) { write(str.ToCharArray(), 0, str.Length); }

		public virtual void flush() { }

		public virtual void close() { flush(); }
	}

	public class StringWriter : Writer
	{
		private readonly StringBuilder _buffer = new StringBuilder();

		public override void write(char[] cbuf, int off, int len) { _buffer.Append(cbuf, off, len); }

		public override string ToString() { return _buffer.ToString(); }
	}

	/// <summary>Encodes the characters written with the named encoding onto a stream.</summary>
	public class OutputStreamWriter : Writer
	{
		private readonly OutputStream _out;
		private readonly Encoding _encoding;
		private readonly StringBuilder _pending = new StringBuilder();

		public OutputStreamWriter(OutputStream output, string encoding) : this(output, Encodings.forName(encoding)) { }

		private OutputStreamWriter(OutputStream output, Encoding encoding)
		{
			_out = output;
			_encoding = encoding;
		}

		/// <summary>
		/// Characters only gather here and reach the stream on flush or close, whereas Java's
		/// writer also passes them on whenever its buffer fills.
		/// </summary>
		public override void write(char[] cbuf, int off, int len) { _pending.Append(cbuf, off, len); }

		public override void flush()
		{
			byte[] bytes = _encoding.GetBytes(_pending.ToString());
			_pending.Clear();
			_out.write(com.ms.vjsharp.lang.StringImpl.toSigned(bytes), 0, bytes.Length);
			_out.flush();
		}

		public override void close()
		{
			flush();
			_out.close();
		}
	}

	/// <summary>A print stream onto a console writer (System.out, System.err).</summary>
	public class PrintStream
	{
		private readonly Func<TextWriter> _writer;

		internal PrintStream(Func<TextWriter> writer) { _writer = writer; }

		public virtual void println(string text) { _writer().WriteLine(text); }
	}

	public class PrintWriter
	{
		private readonly Writer _out;

		internal PrintWriter(Writer output) { _out = output; }

		/// <summary>
		/// Ends the line with \n rather than the line.separator property that Java's println uses.
		/// </summary>
		public virtual void println(string text) { _out.write(text + "\n"); }
	}

	public class File
	{
		public static readonly string pathSeparator = Path.PathSeparator.ToString();
		private readonly string _path;

		public File(string path) { _path = path; }

		public virtual string getPath() { return _path; }

		public override string ToString() { return _path; }
	}
}
