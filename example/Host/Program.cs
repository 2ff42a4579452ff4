// The host's part: Unity's player. It builds the boot scene, runs the player loop in real time
// and reads typed commands (see UnityStandIn.TextScreen.Help) from standard input.
using System;
using System.Diagnostics;
using System.Threading;
using UnityStandIn;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            PlayerLoop.BuildScene(BootScene.Build);
            Console.WriteLine(TextScreen.Help);
            var input = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    TextScreen.Enqueue(line);
                }
            });
            input.IsBackground = true;
            input.Start();
            Stopwatch clock = Stopwatch.StartNew();
            double last = 0;
            while (!PlayerLoop.QuitRequested)
            {
                Thread.Sleep(16);
                TextScreen.Pump(Console.WriteLine);
                double now = clock.Elapsed.TotalSeconds;
                PlayerLoop.Step((float)(now - last));
                last = now;
            }
        }
    }
}
