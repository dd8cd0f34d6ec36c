/*
 * Runs a text-driven host in ime or app mode, chosen by the first argument after the `--data DIR`
 * pair is removed; a bad combination prints usage and exits with code 2. After showing the data
 * folder and the first screen, a background thread feeds standard-input lines into a blocking
 * queue until end of input. The main thread waits at most 20 ms for each line. While no line
 * arrives it runs pending main-looper work, so posted callbacks such as delayed results still
 * execute. Each non-blank line is echoed and the screen returned by `host.Run` is printed.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Threading;
using Android.OS;

namespace Host
{
    /// <summary>
    /// dotnet run --project examples/Host -- ime [--data DIR]
    /// dotnet run --project examples/Host -- app [FILE] [--data DIR]
    /// 然后从标准输入逐行读命令，打印每条命令之后的屏幕
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            int dataAt = Array.IndexOf(args, "--data");
            string data = dataAt >= 0 && dataAt + 1 < args.Length ? args[dataAt + 1] : null;
            // Drops `--data` and the value after it, and keeps everything when `--data` is absent.
            // For example, `app f.txt --data d` leaves `app f.txt`. A trailing `--data` with no
            // value is still dropped while `data` stays null.
            var rest = args.Where((a, i) => i != dataAt && i != dataAt + 1 || dataAt < 0).ToArray();
            Host host;
            if (rest.Length >= 1 && rest[0] == "ime" && rest.Length == 1) host = Host.Ime(data);
            else if (rest.Length >= 1 && rest[0] == "app" && rest.Length <= 2) host = Host.App(rest.Length == 2 ? rest[1] : null, data);
            else
            {
                Console.Error.WriteLine("usage: Host ime [--data DIR] | Host app [FILE] [--data DIR]");
                return 2;
            }
            Console.WriteLine("data: " + host.DataFolder);
            Console.WriteLine(host.Screen());
            // 等下一条命令时主线程照常运行：延时与后台线程交回的消息随到随执行
            var lines = new BlockingCollection<string>();
            new Thread(() =>
            {
                for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
                // Completing the queue lets `IsCompleted` turn true once the remaining lines are
                // taken, which ends the loop below.
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            while (!lines.IsCompleted)
            {
                // A timeout here is not end of input. It only means no command is ready, so queued
                // looper messages get their turn before waiting again.
                if (!lines.TryTake(out var line, 20))
                {
                    Looper.MainLooper.RunUntilIdle(0);
                    continue;
                }
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                Console.WriteLine(host.Run(line));
            }
            return 0;
        }
    }
}
