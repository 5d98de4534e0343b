// Stand-in for Windows Installer running the setup's custom action, written for this project:
// Mono's installutil.exe neither takes /key=value parameters nor sets the installer's Context.
// Usage: mono InstallUtil.exe /server=… /user=… /pwd=… /dbname=… /targetdir=… DBCustomAction.dll
// It creates each [RunInstaller(true)] Installer in the assembly, hands it the parameters through
// its Context (filled here: Mono's InstallContext lowercases the values it parses), and calls Install, then Commit; on an error it calls Rollback and exits with 1.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;

class InstallUtil
{
	static int Main(string[] args)
	{
		InstallContext context = new InstallContext();
		string assemblyPath = null;
		foreach (string arg in args)
		{
			int eq = arg.IndexOf('=');
			if (arg.StartsWith("/") && eq > 0) context.Parameters[arg.Substring(1, eq - 1)] = arg.Substring(eq + 1);
			else assemblyPath = arg;
		}
		foreach (Type type in Assembly.LoadFrom(assemblyPath).GetTypes())
		{
			RunInstallerAttribute run = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
			if (run == null || !run.RunInstaller || !typeof(Installer).IsAssignableFrom(type)) continue;
			Installer installer = (Installer)Activator.CreateInstance(type);
			installer.Context = context;
			IDictionary state = new Hashtable();
			try
			{
				installer.Install(state);
				installer.Commit(state);
				Console.WriteLine(type.FullName + ": installed");
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(type.FullName + ": " + e);
				try { installer.Rollback(state); } catch (Exception) { }
				return 1;
			}
		}
		return 0;
	}
}
