// Stand-in for the installer host (the Windows Installer running an InstallUtil custom action), which Mono lacks:
// Mono's Installer.Install does nothing and its installutil hands the Installer no Context. This host does the
// host's part and no more: it loads the custom-action assembly, gives each [RunInstaller(true)] Installer a Context
// with the assembly path, and runs its hooks in the host's order.
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Reflection;

namespace installhost
{
    static class Program
    {
        /// <summary>installhost.exe /i|/u path/to/custom-action.dll</summary>
        static int Main(string[] args)
        {
            if (args.Length != 2 || (args[0] != "/i" && args[0] != "/u"))
            {
                Console.Error.WriteLine("usage: installhost.exe /i|/u <assembly>");
                return 2;
            }
            var path = Path.GetFullPath(args[1]);
            foreach (var type in Assembly.LoadFrom(path).GetTypes())
            {
                var attr = (RunInstallerAttribute)Attribute.GetCustomAttribute(type, typeof(RunInstallerAttribute));
                if (attr == null || !attr.RunInstaller || !typeof(Installer).IsAssignableFrom(type))
                    continue;
                var installer = (Installer)Activator.CreateInstance(type);
                installer.Context = new InstallContext(null, new[] { "assemblypath=" + path });
                // Mono's InstallContext lower-cases what it parses: hand on the path as given.
                installer.Context.Parameters["assemblypath"] = path;
                var state = new Hashtable();
                var hooks = args[0] == "/i" ? new[] { "OnBeforeInstall", "OnAfterInstall" } : new[] { "OnBeforeUninstall" };
                foreach (var hook in hooks)
                {
                    Console.WriteLine("{0}.{1}", type.FullName, hook);
                    type.GetMethod(hook, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { state });
                }
            }
            return 0;
        }
    }
}
