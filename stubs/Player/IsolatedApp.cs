// Stand-in for a fresh start of the Unity player, for tests: the app runs in an assembly load context of its own, so that
// each start has fresh statics (engine, managers, singletons) as a new player process would. Tests drive it through Execute.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace Player
{
    public sealed class IsolatedApp
    {
        readonly object _session;
        readonly MethodInfo _execute;

        public IsolatedApp()
        {
            string dir = Path.GetDirectoryName(typeof(IsolatedApp).Assembly.Location);
            AppLoadContext context = new AppLoadContext(dir);
            Type sessionType = context.LoadFromAssemblyPath(Path.Combine(dir, "Player.dll")).GetType(typeof(AppSession).FullName);
            _session = Activator.CreateInstance(sessionType);
            _execute = sessionType.GetMethod("Execute");
            sessionType.GetMethod("Start").Invoke(_session, null);
        }

        /// <summary>Runs one Player command (show, tap, link, type, submit, drag, press, release, pinch, swipe, page, back, wait) and returns what it prints.</summary>
        public string Execute(string line)
        {
            return (string)_execute.Invoke(_session, new object[] { line });
        }

        sealed class AppLoadContext : AssemblyLoadContext
        {
            readonly string _dir;

            public AppLoadContext(string dir) : base("app")
            {
                _dir = dir;
            }

            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(_dir, name.Name + ".dll");
                return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
