using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Starts a built program as the README does: mono on its exe, in a new temporary working
    /// folder, with standard input, output and error redirected.
    /// </summary>
    class Run : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", ".."));
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        readonly StringBuilder output = new StringBuilder();
        readonly Process process;

        public Run(string program, Action<string> prepare = null)
            : this("mono", Quote(Path.Combine(Root, program, "bin", "Debug", "net48", program.Substring(program.IndexOf('_') + 1) + ".exe")), prepare)
        {
        }

        public Run(string command, string arguments, Action<string> prepare)
        {
            Directory.CreateDirectory(Folder);
            prepare?.Invoke(Folder);
            var info = new ProcessStartInfo(command, arguments)
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8
            };
            info.EnvironmentVariables["LANG"] = "C.UTF-8";
            process = new Process { StartInfo = info };
            DataReceivedEventHandler append = (sender, e) =>
            {
                if (e.Data != null)
                    lock (output) output.Append(e.Data).Append('\n');
            };
            process.OutputDataReceived += append;
            process.ErrorDataReceived += append;
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public static string Quote(string path)
        {
            return "\"" + path + "\"";
        }

        /// <summary>
        /// Standard output and error as printed so far, lines ended by '\n'; the two are read
        /// apart, so lines of one can come before earlier lines of the other.
        /// </summary>
        public string Output
        {
            get { lock (output) return output.ToString(); }
        }

        /// <summary>
        /// Waits until the output so far matches the regular expression.
        /// </summary>
        public bool WaitFor(string pattern, int seconds = 20)
        {
            for (var sw = Stopwatch.StartNew(); sw.Elapsed.TotalSeconds < seconds; Thread.Sleep(50))
            {
                if (Regex.IsMatch(Output, pattern))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when the program is still running half a second from now.
        /// </summary>
        public bool Waiting()
        {
            return !process.WaitForExit(500);
        }

        public void Send(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// Closes standard input, waits for the end and returns the exit code.
        /// </summary>
        public int Finish(int seconds = 30)
        {
            process.StandardInput.Close();
            if (!process.WaitForExit(seconds * 1000))
                throw new TimeoutException("still running: " + Output);
            process.WaitForExit();
            return process.ExitCode;
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.Dispose();
            Directory.Delete(Folder, true);
        }
    }
}
