using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
                // The data is changed before Start, so the server never serves the prepared data
                // in its earlier state.
                prepare(Server.Data);
            }
            Server.Start(0);
            // Each run gets a new folder named from a GUID as 32 hex digits, so no run sees
            // another run's saved state.
            string data = Path.Combine(Path.GetTempPath(), "e-tests-" + Guid.NewGuid().ToString("N"));
            // Environment variables are shared by the whole process, which is why the assembly
            // runs its tests one at a time: two runs in parallel would overwrite each other's
            // server and data folder.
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
            // The login view is reached through the 我的 tab, so this tap has to come before the
            // typing.
            Run("tap UIViewMainTag.OnMyClickHandler");
            Run("type UIViewLogin.PhoneNoInput " + phone);
            Run("type UIViewLogin.PasswordInput " + password);
            Run("tap UIViewLogin.OnSubmit");
            // Returns the screen as it stands after the submit.
            return Run("show");
        }

        public string Login(User user)
        {
            return Login(user.Phone, user.Password);
        }

        /// <summary>The user who registered last, with nothing of their own yet.</summary>
        public static User Newcomer(ServerData data)
        {
            // The smallest RegisterDays is the newest user. This throws if the data has no users.
            return data.Users.OrderBy(u => u.RegisterDays).First();
        }

        /// <summary>Starts the app once more on the same data folder and server, as the next start of the player.</summary>
        public void Restart()
        {
            // The environment variables are still set, so the new app gets the same server and
            // data folder.
            App = new IsolatedApp();
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>What the tests read in a show.</summary>
    public static class Show
    {
        /// <summary>The tip of an action behind login while logged out.</summary>
        public const string NotLoggedIn = "  TipsLabel UILabel \"您还没有登录,请先登录\"";

        /// <summary>A label's line.</summary>
        public static string Label(string field, object text)
        {
            // For example, Label("myCoinNum", 120) gives `  myCoinNum UILabel "120"`. The
            // two-space indent marks a widget line under its view's header.
            return "  " + field + " UILabel \"" + text + "\"";
        }

        /// <summary>The lines of an open view (Type#n), up to the next view.</summary>
        public static string View(string screen, string view)
        {
            // Multiline lets ^ match the header line. The capture takes the indented lines that
            // follow and stops at the first unindented line, which is the next view.
            Match m = Regex.Match(screen, "^" + Regex.Escape(view) + "\n((?:  .*\n?)*)", RegexOptions.Multiline);
            Assert.True(m.Success, view + " is not open:\n" + screen);
            return m.Groups[1].Value;
        }

        /// <summary>The text of a widget of an open view (Type#n).</summary>
        public static string Text(string screen, string view, string field)
        {
            // Only indented lines may be skipped, so the match stays inside the view. Group 1 is
            // the last skipped line and group 2 is the quoted text.
            Match m = Regex.Match(screen, Regex.Escape(view) + "\n(  .*\n)*?  " + Regex.Escape(field) + " UI\\w+ \"(.*)\"");
            Assert.True(m.Success, view + "." + field + " in\n" + screen);
            return m.Groups[2].Value;
        }

        /// <summary>The texts of one label of every open view of a type, in order, as the label wraps them taken back.</summary>
        public static List<string> Labels(string screen, string view, string label)
        {
            // Removes the literal two-character \n marks, so a wrapped text compares equal to the
            // same text unwrapped.
            return Regex.Matches(screen, "^" + view + "#\\d+\n(?:  .*\n)*?  " + label + " UILabel \"(.*)\"", RegexOptions.Multiline)
                .Select(m => m.Groups[1].Value.Replace("\\n", string.Empty)).ToList();
        }

        /// <summary>How many views of a type are open.</summary>
        public static int Count(string screen, string view)
        {
            // Counts header lines such as "UIViewItemHBGoodsList#3", one per open instance.
            return Regex.Matches(screen, "^" + view + "#", RegexOptions.Multiline).Count;
        }
    }
}
