// Stand-in for the Unity player: loads the start scene (one object carrying E.AppManager), then takes one command a line
// from stdin (show, tap, link, type, submit, drag, press, release, pinch, swipe, page, back, wait, quit; lines starting with #
// are ignored) and prints what it shows.
using System;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            AppSession session = new AppSession();
            session.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                if (line == "quit")
                {
                    break;
                }
                Console.WriteLine(session.Execute(line));
                Console.Out.Flush();
            }
            return 0;
        }
    }
}
