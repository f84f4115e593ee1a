// Stand-in for the engine's player start: loads the first scene and reads commands from standard input.
using System;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main()
        {
            Host host = new Host();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                host.Run(line);
                if (line.Trim() == "quit") return 0;
                if (Engine.QuitRequested) break;
            }
            host.Run("quit");
            return 0;
        }
    }
}
