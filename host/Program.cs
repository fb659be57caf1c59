// Starts the game server stand-in on the port of the shipped config's base_url and the game in the
// host, then runs the commands read from standard input (or from the file given as argument).
using System;
using System.IO;
using System.Text.RegularExpressions;

using UnityEngine;

namespace FennoRo.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var config = Resources.Load<TextAsset>("Config/config.orange").text;
            var port = int.Parse(Regex.Match(config, @"(?m)^base_url;http://127\.0\.0\.1:(\d+)").Groups[1].Value);
            using (var server = FennoRo.Stubs.GameServer.Start(port))
            {
                var host = new GameHost();
                host.Boot();
                // Thirty frames so the first scene has started before the first command.
                Player.Frames(30);
                var input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
                string line;
                // Stops at the end of the input or on "quit".
                while ((line = input.ReadLine()) != null && host.Execute(line))
                {
                }
            }
            return 0;
        }
    }
}
