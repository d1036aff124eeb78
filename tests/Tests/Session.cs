using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A run of the stand-in host in a new empty folder: typed lines in, the command line's text out.</summary>
    public sealed class Session : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "session-" + Guid.NewGuid().ToString("N"));

        const string BundleName = "OblaLiaCocoonSuite2025.bundle";
        readonly string previousFolder = Directory.GetCurrentDirectory();

        /// <summary>The session's folder is the current one, where the parts' "C:\Program Files\..." paths resolve.</summary>
        public Session()
        {
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
        }

        /// <summary>Copies the repository's bundle folder to where the parts' hard-coded path reads it; returns the copy's path.</summary>
        public string Bundle()
        {
            var repository = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(repository.FullName, BundleName))) repository = repository.Parent;
            string source = Path.Combine(repository.FullName, BundleName), target = Path.Combine("C:/Program Files/Autodesk/ApplicationPlugins", BundleName);
            foreach (string file in Directory.GetFiles(source, "*.txt", SearchOption.AllDirectories))
                File(target + file.Substring(source.Length), text: System.IO.File.ReadAllText(file));
            return Path.Combine(Folder, target);
        }

        public string File(string relativePath, DateTime? written = null, string text = "")
        {
            string path = Path.Combine(Folder, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, text);
            if (written != null) System.IO.File.SetLastWriteTime(path, written.Value);
            return path;
        }

        /// <summary>Runs the host on the drawing (null: an unsaved drawing) with the given typed lines.</summary>
        public string Type(string drawing, params string[] lines)
        {
            var output = new StringWriter();
            Host.Program.Run(drawing, new StringReader(string.Join("\n", lines) + "\n"), output);
            return output.ToString();
        }

        /// <summary>The names of the detail drawings that the output says were opened, sorted.</summary>
        public static string[] Opened(string output) =>
            Regex.Matches(output, @"Opened .*Details[/\\](\w+\.dwg)").Cast<Match>().Select(m => m.Groups[1].Value).OrderBy(n => n).ToArray();

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previousFolder);
            Directory.Delete(Folder, true);
        }
    }
}
