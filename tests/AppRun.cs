using System;
using System.IO;
using Player;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace E.Tests
{
    /// <summary>
    /// The server stand-in on a free port and the app started against it as the Player starts it, with a fresh data folder.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        public StandInServer Server { get; }
        public IsolatedApp App { get; private set; }

        public AppRun(Action<ServerData> prepare = null)
        {
            Server = new StandInServer();
            if (prepare != null)
            {
                prepare(Server.Data);
            }
            Server.Start(0);
            string data = Path.Combine(Path.GetTempPath(), "e-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("E_SERVER", Server.BaseUrl);
            Environment.SetEnvironmentVariable("E_DATA", data);
            App = new IsolatedApp();
        }

        public string Run(string command)
        {
            return App.Execute(command);
        }

        /// <summary>Logs in as a user does: the 我的 tab, phone and password into the login view, its login handler.</summary>
        public string Login(string phone, string password)
        {
            Run("tap UIViewMainTag.OnMyClickHandler");
            Run("type UIViewLogin.PhoneNoInput " + phone);
            Run("type UIViewLogin.PasswordInput " + password);
            Run("tap UIViewLogin.OnSubmit");
            return Run("show");
        }

        /// <summary>Starts the app once more on the same data folder and server, as the next start of the player.</summary>
        public void Restart()
        {
            App = new IsolatedApp();
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
