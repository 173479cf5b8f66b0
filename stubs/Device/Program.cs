// The device program: starts the app and reads one command a line from a file or standard
// input, printing the screen after each.
using System;
using System.IO;
using System.Reflection;

namespace Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataDir = null;
            string file = null;
            Assembly app = null;
            var host = default(DeviceHost);
            var fingerEnrolled = true;
            var cap = 30000;
            for (var i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--data": dataDir = args[++i]; break;
                    case "--app": app = Assembly.LoadFrom(Path.GetFullPath(args[++i])); break;
                    case "--no-finger": fingerEnrolled = false; break;
                    case "--cap": cap = int.Parse(args[++i]); break;
                    case "--help":
                        Console.WriteLine("usage: Device [--data DIR] [--app VTP.Droid.dll] [--no-finger] [--cap MS] [COMMAND_FILE]");
                        Console.WriteLine("commands: " + string.Join(", ", System.Linq.Enumerable.Select(DeviceHost.Commands.Values, c => c.Usage)) + ", quit");
                        return 0;
                    default: file = args[i]; break;
                }
            }
            host = new DeviceHost(dataDir ?? Environment.GetEnvironmentVariable("DEVICE_DATA"), app) { FingerEnrolled = fingerEnrolled, IdleCapMs = cap };
            Console.Write(host.Launch());
            var input = file == null ? Console.In : new StreamReader(file);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("//"))
                {
                    continue;
                }
                if (line.Trim() == "quit")
                {
                    break;
                }
                if (file != null)
                {
                    Console.WriteLine("> " + line.Trim());
                }
                Console.Write(host.Run(line));
            }
            return 0;
        }
    }
}
