// The player's program: `dotnet run --project stubs/Player`, then one command a line on standard input
// (see Host.Do); the game runs between commands.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Player
{
    static class Program
    {
        static void Main()
        {
            Host host = new Host();
            host.Start();
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    lines.Add(line);
                lines.CompleteAdding();
            });
            reader.IsBackground = true;
            reader.Start();
            while (!UnityEngine.EngineHost.quitRequested)
            {
                string line;
                if (lines.TryTake(out line))
                {
                    if (line.Trim() == "quit")
                        break;
                    try
                    {
                        string output = host.Do(line);
                        if (output.Length > 0)
                            Console.WriteLine(output.TrimEnd());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                    }
                    continue;
                }
                if (lines.IsCompleted)
                    break;
                host.Wait(Host.FrameTime);
            }
            host.Stop();
        }
    }
}
