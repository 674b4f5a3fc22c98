using System;
using System.IO;
using Xunit;

// The tests share the configuration file and the current folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NavObjectSplitter.Tests
{
    /// <summary>
    /// Writes small NAV text exports into a folder of its own, removed on Dispose.
    /// </summary>
    public sealed class NavText : IDisposable
    {
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "nos-" + Guid.NewGuid().ToString("N"));

        public NavText()
        {
            Directory.CreateDirectory(Folder);
        }

        public static string Object(string type, int id, string name, string version = "NAVW19.00")
        {
            return string.Join("\r\n",
                "OBJECT " + type + " " + id + " " + name,
                "{",
                "  OBJECT-PROPERTIES",
                "  {",
                "    Date=09/15/15;",
                "    Time=13:45:30;",
                "    Modified=Yes;",
                "    Version List=" + version + ";",
                "  }",
                "  PROPERTIES",
                "  {",
                "  }",
                "}") + "\r\n";
        }

        public string Write(string relativePath, params string[] objects)
        {
            string path = In(relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, string.Concat(objects));
            return path;
        }

        public string In(string relativePath)
        {
            return Path.Combine(Folder, relativePath);
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Keeps the shipped NavObjectSplitter.dll.config as it was before a test that saves it.
    /// </summary>
    public sealed class ConfigFileBackup : IDisposable
    {
        private readonly string path = new Uri(typeof(Process).Assembly.CodeBase).LocalPath + ".config";
        private readonly string text;

        public ConfigFileBackup()
        {
            text = File.ReadAllText(path);
        }

        public void Dispose()
        {
            File.WriteAllText(path, text);
        }
    }
}
