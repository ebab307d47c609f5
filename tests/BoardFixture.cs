// Shared board stand-in for tests (stubs/board): mark a test class [Collection("Board")] and take a
// BoardFixture in its constructor; the stand-in then serves BoardFixture.Port for the whole run, and
// all classes of the collection run one after another. Restart("--chipid", "03FC") restarts it with
// other stand-in options, Restart() with the defaults, Stop() takes the board away; Log() shows
// what the stand-in received ("> command < reply" lines). The test run needs LD_PRELOAD (test.sh).
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    [CollectionDefinition("Board")]
    public class BoardCollection : ICollectionFixture<BoardFixture>
    {
    }

    public class BoardFixture : IDisposable
    {
        public const string Port = "/dev/ttyUSB0";
        const string LogFile = "/tmp/boardstandin-ttyUSB0/board.log";
        static readonly string BoardDir = FindBoardDir();

        public BoardFixture()
        {
            Restart();
        }

        /// <summary>(Re)starts the stand-in and its pty pair with the given stand-in options.</summary>
        public void Restart(params string[] options)
        {
            Run("start.sh", string.Join(" ", options));
        }

        /// <summary>Stops the stand-in; Port no longer exists until the next Restart.</summary>
        public void Stop()
        {
            Run("stop.sh", "");
        }

        public string Log()
        {
            using (FileStream fs = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader sr = new StreamReader(fs))
            {
                return sr.ReadToEnd();
            }
        }

        public void Dispose()
        {
            Stop();
        }

        static void Run(string script, string args)
        {
            ProcessStartInfo psi = new ProcessStartInfo("/bin/bash", "\"" + Path.Combine(BoardDir, script) + "\" " + args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                string err = p.StandardError.ReadToEnd();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0)
                {
                    throw new InvalidOperationException(script + " failed: " + output + err);
                }
            }
        }

        static string FindBoardDir()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "stubs/board/start.sh")))
            {
                dir = dir.Parent;
            }
            if (dir == null)
            {
                throw new DirectoryNotFoundException("stubs/board/start.sh not found above " + AppDomain.CurrentDomain.BaseDirectory);
            }
            return Path.Combine(dir.FullName, "stubs/board");
        }
    }
}
