using System;
using System.IO;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PPRNBregistry.Tests
{
	/// <summary>
	/// The platform's part for a test: an installation (the shipped resources, then the test's own files),
	/// a settings folder, a persistency database, an environment and a session.
	/// </summary>
	public sealed class Platform : IDisposable
	{
		/// <summary>
		/// A fresh folder for each instance, so tests never share installation, settings or
		/// database files.
		/// </summary>
		public readonly string Root = Path.Combine(Path.GetTempPath(), "pprnb-" + Guid.NewGuid().ToString("N"));
		public readonly string Install;
		public readonly CATEnvironment Env;
		public readonly CATSession Session;

		public Platform(params string[] envLines)
		{
			Install = Path.Combine(Root, "install");
			// The shipped installation is copied first, so files written later through Resource
			// overlay it.
			copy(Path.Combine(AppContext.BaseDirectory, "install"), Install);
			string envFile = Path.Combine(Root, "test.env");
			File.WriteAllLines(envFile, new[] { "CATInstallPath=" + Install, "CATUserSettingPath=" + Path.Combine(Root, "settings"),
				"PPRPersistencyConnection=" + Path.Combine(Root, "PPRNavigator.db") });
			// A test's own lines go after the three default lines.
			File.AppendAllLines(envFile, envLines);
			Env = new CATEnvironment(envFile);
			Session = new CATSession(Env, "alice");
		}

		private static void copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
			foreach (string dir in Directory.GetDirectories(from)) copy(dir, Path.Combine(to, Path.GetFileName(dir)));
		}

		/// <summary>Writes a file of the installation (path relative to resources/).</summary>
		public Platform Resource(string path, string text)
		{
			string file = Path.Combine(Install, "resources", path);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, text);
			return this;
		}

		/// <summary>Declares an adapter in resources/adapters (inner XML of its Adapter element).</summary>
		public Platform Adapter(string name, string catalog, string declaration)
		{
			// A null catalog leaves the attribute out; the declaration goes in as raw inner XML.
			return Resource("adapters/" + name + ".xml", "<Adapter name=\"" + name + "\"" + (catalog != null ? " catalog=\"" + catalog + "\"" : "") + ">" + declaration + "</Adapter>");
		}

		/// <summary>Standard output written meanwhile.</summary>
		public static string Output(Action action)
		{
			TextWriter saved = Console.Out;
			StringWriter captured = new StringWriter();
			Console.SetOut(captured);
			// Console.Out is global, so it is restored even when the action throws; tests run one
			// at a time, per the assembly attribute.
			try { action(); } finally { Console.SetOut(saved); }
			return captured.ToString();
		}

		public void Dispose()
		{
			// The session is closed before its folder is removed; an IOException while deleting is
			// ignored, so cleanup never fails a test.
			Session.close();
			try { Directory.Delete(Root, true); } catch (IOException) { }
		}
	}
}
