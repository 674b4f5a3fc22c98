/*
 * Runs the console build as a separate mono process and checks its exit code and standard output.
 * The cases cover split, sorted join, existing-file prompts, help, parameter errors, prompting for
 * a missing parameter and a missing source file. Run is the single entry point: it quotes the
 * arguments, feeds a fixed text to standard input, closes it and collects all output. Folders come
 * from NavText and object texts from ProcessTests, so written files are compared exactly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace NavObjectSplitter.Tests
{
    /// <summary>
    /// Runs the built NavObjectSplitterConsole.exe with mono, as a user does.
    /// </summary>
    public class ConsoleTests
    {
        /// <summary>
        /// Text that the usage block contains; the parameter-error tests expect it after each error
        /// message.
        /// </summary>
        private const string Usage = "Neverno vveli parametry.";

        private static Tuple<int, string> Run(string folder, string input, params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NavObjectSplitterConsole.exe");
            // Every argument, the exe path first, is wrapped in double quotes, e.g. mono
            // "…/NavObjectSplitterConsole.exe" "-source" "export.txt".
            var startInfo = new System.Diagnostics.ProcessStartInfo("mono", string.Join(" ", new[] { exe }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8,
                WorkingDirectory = folder,
            };
            // A UTF-8 locale for mono, matching the UTF-8 decoding of standard output so the
            // Cyrillic messages compare intact.
            startInfo.EnvironmentVariables["LANG"] = "C.UTF-8";
            using (var console = System.Diagnostics.Process.Start(startInfo))
            {
                console.StandardInput.Write(input);
                // Closing standard input marks its end, so any prompt past the given lines reads
                // end of input instead of waiting.
                console.StandardInput.Close();
                // Output is read to the end before WaitForExit, so a full pipe cannot leave the
                // child blocked while the test waits on it.
                string output = console.StandardOutput.ReadToEnd();
                console.WaitForExit();
                return Tuple.Create(console.ExitCode, output);
            }
        }

        [Fact]
        public void Split_into_a_new_folder()
        {
            using (var nav = new NavText())
            {
                nav.Write("export.txt", ProcessTests.Table18, ProcessTests.Codeunit80);

                // The folder out does not exist yet, so the console has to make it and report that
                // in its output.
                var run = Run(nav.Folder, "", "-source", "export.txt", "-destination", "out", "-operation", "split");

                Assert.Equal(0, run.Item1);
                Assert.Contains("Создание каталога: out", run.Item2);
                Assert.Contains("0%", run.Item2);
                Assert.Contains("Обработано объектов: 2,", run.Item2);
                Assert.Equal(new[] { "codeunit_0000000080.txt", "table_0000000018.txt" }, ProcessTests.FileNames(nav.In("out")));
                Assert.Equal(ProcessTests.Table18, File.ReadAllText(nav.In("out/table_0000000018.txt")));
            }
        }

        [Fact]
        public void Sorted_join_into_a_new_folder()
        {
            using (var nav = new NavText())
            {
                nav.Write("in/a.txt", ProcessTests.Table18, ProcessTests.Codeunit80);
                nav.Write("in/b.txt", ProcessTests.Page21);

                // Uses slash-prefixed options, an upper-case operation name and a flag without a
                // value. The parent folder new has to be made as well.
                var run = Run(nav.Folder, "", "/source", "in", "/destination", "new/all.txt", "/operation", "JOIN", "/sortjoined");

                Assert.Equal(0, run.Item1);
                Assert.Contains("Обработано объектов: 3,", run.Item2);
                Assert.Equal(ProcessTests.Codeunit80 + ProcessTests.Page21 + ProcessTests.Table18, File.ReadAllText(nav.In("new/all.txt")));
            }
        }

        [Fact]
        public void Existing_files_are_asked_about_until_the_input_ends()
        {
            using (var nav = new NavText())
            {
                nav.Write("export.txt", ProcessTests.Table18, ProcessTests.Codeunit80);
                nav.Write("out/table_0000000018.txt", "old");
                nav.Write("out/codeunit_0000000080.txt", "old");

                // Only one answer line is given. It decides the first existing file, table 18,
                // which is overwritten; once input has ended, the codeunit file keeps its old
                // text.
                var run = Run(nav.Folder, "T\n", "-source", "export.txt", "-destination", "out", "-operation", "split");

                Assert.Equal(0, run.Item1);
                Assert.Equal(ProcessTests.Table18, File.ReadAllText(nav.In("out/table_0000000018.txt")));
                Assert.Equal("old", File.ReadAllText(nav.In("out/codeunit_0000000080.txt")));
            }
        }

        [Fact]
        public void Help_lists_the_parameters()
        {
            var run = Run(Path.GetTempPath(), "", "/help");

            Assert.Equal(0, run.Item1);
            Assert.Contains("/sortjoined", run.Item2);
            Assert.Contains("/operation", run.Item2);
        }

        [Theory]
        [InlineData("Параметр \"bogus\" неизвестен", "-bogus", "x")]
        [InlineData("Параметр \"source\" уже был указан", "-source", "a", "-source", "b")]
        [InlineData("Значение параметра \"operation\" не разрешено к использованию: \"merge\"", "-operation", "merge")]
        public void Wrong_parameters_end_with_the_message_and_the_usage(string message, params string[] args)
        {
            // Each case ends with exit code 1 and prints both its own message and the usage text.
            var run = Run(Path.GetTempPath(), "", args);

            Assert.Equal(1, run.Item1);
            Assert.Contains(message, run.Item2);
            Assert.Contains(Usage, run.Item2);
        }

        [Fact]
        public void A_missing_parameter_is_asked_for()
        {
            using (var nav = new NavText())
            {
                nav.Write("export.txt", ProcessTests.Table18);

                // With no destination given, the console prompts for it and takes the line out as
                // the answer. An empty line instead ends with exit code 1 and the
                // missing-parameter message.
                var answered = Run(nav.Folder, "out\n", "-source", "export.txt", "-operation", "split");
                Assert.Equal(0, answered.Item1);
                Assert.Contains("/destination - ", answered.Item2);
                Assert.True(File.Exists(nav.In("out/table_0000000018.txt")));

                var unanswered = Run(nav.Folder, "\n", "-source", "export.txt", "-operation", "split");
                Assert.Equal(1, unanswered.Item1);
                Assert.Contains("Обязательный параметр /destination отсутствует", unanswered.Item2);
            }
        }

        [Fact]
        public void A_missing_source_file_ends_with_code_10()
        {
            using (var nav = new NavText())
            {
                var run = Run(nav.Folder, "", "-source", "missing.txt", "-destination", "out", "-operation", "split");

                // A source file that cannot be found gives exit code 10, not the 1 used for
                // parameter errors.
                Assert.Equal(10, run.Item1);
                Assert.Contains(string.Format(Resource.SourceFileNotFoundException, "missing.txt"), run.Item2);
            }
        }
    }
}
