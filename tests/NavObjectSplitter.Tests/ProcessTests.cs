/*
 * Drives Process and Configuration directly on temporary NavText folders. The tests cover
 * splitting an export into one file per object, joining a folder with and without sorting, and the
 * file-naming placeholders. They also cover the answers for existing destination files and missing
 * folders, TestParameters errors, saving and reloading the configuration, and text with no object
 * header. Callbacks go to the Process constructor in the order progress, existing-file,
 * missing-folder, and each test records what they receive. The four object texts are shared with
 * the console and window tests, which compare output against them exactly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace NavObjectSplitter.Tests
{
    public class ProcessTests
    {
        /// <summary>
        /// Each is a whole object text ending in CRLF, so a concatenation of them reads as a
        /// multi-object export.
        /// </summary>
        internal static readonly string Table18 = NavText.Object("Table", 18, "Customer");
        internal static readonly string Codeunit80 = NavText.Object("Codeunit", 80, "Sales-Post");
        internal static readonly string Page21 = NavText.Object("Page", 21, "Customer Card");
        internal static readonly string Table3 = NavText.Object("Table", 3, "Payment Terms");

        internal static string[] FileNames(string folder)
        {
            // Names are sorted ordinally so the assertions do not depend on the order in which the
            // file system lists them.
            return Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void Split_writes_one_file_per_object_named_by_the_template()
        {
            using (var nav = new NavText())
            {
                // A line ahead of the first header belongs to the first object.
                string source = nav.Write("export.txt", "\r\n", Table18, Codeunit80, Page21);
                // The destination folder exists beforehand, so no folder handler is involved.
                Directory.CreateDirectory(nav.In("out"));
                var process = new Process { FileNamingTemplate = "{type}_{id:0000000000}.txt" };

                Assert.True(process.Split(source, nav.In("out")));

                // With this template, type Codeunit and id 80 give codeunit_0000000080.txt.
                Assert.Equal(new[] { "codeunit_0000000080.txt", "page_0000000021.txt", "table_0000000018.txt" }, FileNames(nav.In("out")));
                Assert.Equal("\r\n" + Table18, File.ReadAllText(nav.In("out/table_0000000018.txt")));
                Assert.Equal(Codeunit80, File.ReadAllText(nav.In("out/codeunit_0000000080.txt")));
                Assert.Equal(Page21, File.ReadAllText(nav.In("out/page_0000000021.txt")));
            }
        }

        [Fact]
        public void Join_without_sorting_writes_each_file_whole()
        {
            using (var nav = new NavText())
            {
                nav.Write("in/a.txt", Table18, Codeunit80);
                nav.Write("in/b.txt", Page21);

                Assert.True(new Process().Join(nav.In("in"), nav.In("all.txt")));

                string joined = File.ReadAllText(nav.In("all.txt"));
                // Files are joined whole but in no fixed order, so either a then b or b then a is
                // accepted.
                Assert.Contains(joined, new[] { Table18 + Codeunit80 + Page21, Page21 + Table18 + Codeunit80 });
            }
        }

        [Fact]
        public void Sorted_join_writes_every_object_once_by_type_then_id()
        {
            using (var nav = new NavText())
            {
                nav.Write("in/a.txt", Table18, Codeunit80, Page21, Table3);
                nav.Write("in/b.txt", Page21);
                // An empty file adds no object to the join.
                nav.Write("in/empty.txt");
                var percents = new List<short>();
                var process = new Process((sender, e) => percents.Add(e.CurrentPercent), null, null) { SortJoinedObjects = true };

                process.Join(nav.In("in"), nav.In("all.txt"));

                // Objects are sorted by type name, then by numeric id, so Table 3 precedes Table
                // 18. The copy of Page 21 in each file is written both times.
                Assert.Equal(Codeunit80 + Page21 + Page21 + Table3 + Table18, File.ReadAllText(nav.In("all.txt")));
                // Five objects in all: four from a.txt and one from b.txt.
                Assert.Equal(5, process.NumberOfFiles);
                Assert.All(percents, percent => Assert.InRange(percent, (short)0, (short)100));
            }
        }

        [Fact]
        public void Naming_template_placeholders()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The invariant culture keeps date and time formatting fixed for this test; the
            // finally block restores the previous culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                var navObject = new NavObject(NavText.Object("Codeunit", 80, "Sales-Post: A/B", "NAVW19.00,NAVNA9.00"), new Process().Configuration);

                // The placeholder's case sets the output's case: lower, upper, or as written in
                // the header.
                Assert.Equal("codeunit CODEUNIT Codeunit", Process.GetTargetFilename("{type} {TYPE} {Type}", navObject));
                Assert.Equal("0000080.txt", Process.GetTargetFilename("{id:0000000}.txt", navObject));
                // A width after the comma cuts the lowered name, so Sales-Post: A/B becomes
                // sales-.
                Assert.Equal("sales-", Process.GetTargetFilename("{name,6}", navObject));
                // Characters not allowed in a file name, here ':' and '/', become '_'.
                Assert.Equal("Sales-Post_ A_B", Process.GetTargetFilename("{Name}", navObject));
                // The header's Date and Time properties are parsed and reformatted with the given
                // patterns, yyyyMMdd and HHmmss.
                Assert.Equal("20150915-134530", Process.GetTargetFilename("{date:yyyyMMdd}-{time:HHmmss}", navObject));
                // The whole Version List value is kept, commas included.
                Assert.Equal("NAVW19.00,NAVNA9.00", Process.GetTargetFilename("{version}", navObject));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// Yes and No apply to one file only, so both existing files are asked about. Always and
        /// Never answer once for the whole run.
        /// </summary>
        [Theory]
        [InlineData(OverwriteType.Yes, 2, true)]
        [InlineData(OverwriteType.No, 2, false)]
        [InlineData(OverwriteType.Always, 1, true)]
        [InlineData(OverwriteType.Never, 1, false)]
        public void Existing_destination_files_follow_the_answer(OverwriteType answer, int questions, bool overwritten)
        {
            using (var nav = new NavText())
            {
                string source = nav.Write("export.txt", Table18, Codeunit80);
                nav.Write("out/table_0000000018.txt", "old");
                nav.Write("out/codeunit_0000000080.txt", "old");
                int asked = 0;
                // The handler counts the questions and gives the same answer every time.
                var process = new Process(null, (sender, e) => { asked++; e.Overwrite = answer; }, null) { FileNamingTemplate = "{type}_{id:0000000000}.txt" };

                process.Split(source, nav.In("out"));

                Assert.Equal(questions, asked);
                Assert.Equal(overwritten ? Table18 : "old", File.ReadAllText(nav.In("out/table_0000000018.txt")));
                Assert.Equal(overwritten ? Codeunit80 : "old", File.ReadAllText(nav.In("out/codeunit_0000000080.txt")));
            }
        }

        [Fact]
        public void Without_a_destination_listener_existing_files_are_kept()
        {
            using (var nav = new NavText())
            {
                string source = nav.Write("export.txt", Table18);
                nav.Write("out/18.txt", "old");
                var process = new Process { FileNamingTemplate = "{id}.txt" };

                // With no existing-file handler nothing is overwritten, yet both calls report
                // success. The join target export.txt already exists and keeps the source text.
                Assert.True(process.Split(source, nav.In("out")));
                Assert.True(process.Join(nav.In("out"), nav.In("export.txt")));

                Assert.Equal("old", File.ReadAllText(nav.In("out/18.txt")));
                Assert.Equal(Table18, File.ReadAllText(source));
            }
        }

        [Fact]
        public void Missing_destination_folders_are_made_when_the_delegate_says_so()
        {
            using (var nav = new NavText())
            {
                string source = nav.Write("export.txt", Table18);
                var asked = new List<string>();
                var process = new Process(null, null, (sender, e) => { asked.Add(e.DirectoryName); e.CreateDirectory = true; }) { FileNamingTemplate = "{id}.txt" };

                process.Split(source, nav.In("new/deeper"));

                // The handler is asked for each missing level, parent first, and the folders it
                // allows are then made.
                Assert.Equal(new[] { nav.In("new"), nav.In("new/deeper") }, asked);
                Assert.Equal(Table18, File.ReadAllText(nav.In("new/deeper/18.txt")));

                // A join to a bare file name has no folder to make and writes into the current one.
                string current = Environment.CurrentDirectory;
                // The current folder is switched for the bare file name and restored in the
                // finally block.
                Environment.CurrentDirectory = nav.Folder;
                try
                {
                    process.Join(nav.In("new/deeper"), "all.txt");
                }
                finally
                {
                    Environment.CurrentDirectory = current;
                }
                Assert.Equal(Table18, File.ReadAllText(nav.In("all.txt")));
                // Still two, because the join made no folder request.
                Assert.Equal(2, asked.Count);
            }
        }

        [Fact]
        public void A_refused_destination_folder_ends_split_and_join_with_nothing_written()
        {
            using (var nav = new NavText())
            {
                string source = nav.Write("export.txt", Table18);
                nav.Write("in/a.txt", Codeunit80);
                var process = new Process(null, null, (sender, e) => e.CreateDirectory = false) { FileNamingTemplate = "{id}.txt" };

                // Both runs return false once the handler refuses.
                Assert.False(process.Split(source, nav.In("new/deeper")));
                Assert.False(process.Join(nav.In("in"), nav.In("new/all.txt")));

                // Nothing was created: the test folder holds only what the test wrote itself.
                Assert.Equal(new[] { "export.txt", "in" }, Directory.GetFileSystemEntries(nav.Folder).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal));
                Assert.Equal(new[] { "a.txt" }, FileNames(nav.In("in")));
            }
        }

        [Fact]
        public void TestParameters_reports_the_failing_parameter_through_LastError()
        {
            using (var nav = new NavText())
            {
                var process = new Process();
                // With false, the error is reported through LastError instead of thrown. A new
                // Process has no operation type yet.
                Assert.False(process.TestParameters(false));
                Assert.IsType<NosUnknownProcessingTypeException>(process.LastError);
                Assert.Null(process.LastError);

                process.OperationType = OperationType.Split;
                process.Source = nav.In("missing.txt");
                process.Destination = nav.Folder;
                process.FileNamingTemplate = "{id}.txt";
                Assert.False(process.TestParameters(false));
                Assert.Equal(string.Format(Resource.SourceFileNotFoundException, process.Source), process.LastError.Message);

                process.Source = nav.Write("export.txt", Table18);
                process.FileNamingTemplate = "";
                // With true, the same checks throw instead, here for an empty naming template.
                Assert.Throws<NosFileNamingTemplateException>(() => process.TestParameters(true));

                process.OperationType = OperationType.Join;
                process.Source = nav.In("missing");
                process.Destination = nav.In("nowhere/all.txt");
                // Both source and destination are missing here, and the reported error names the
                // destination.
                Assert.False(process.TestParameters(false));
                Assert.Equal(string.Format(Resource.DestinationDirectoryNotFoundException, process.Destination), process.LastError.Message);

                // The window leaves an empty destination empty and has a directory delegate set.
                process.Source = nav.Folder;
                process.Destination = "";
                process.DelegateDestinationDirectoryNotExist = (sender, e) => e.CreateDirectory = true;
                // An empty destination still fails with a folder handler set, giving the message
                // formatted with an empty path.
                Assert.False(process.TestParameters(false));
                Assert.Equal(string.Format(Resource.DestinationDirectoryNotFoundException, ""), process.LastError.Message);
            }
        }

        [Fact]
        public void Configuration_save_keeps_templates_sorting_and_object_types()
        {
            // The backup restores the shipped config file after Save overwrites it.
            using (new ConfigFileBackup())
            {
                var config = new Configuration();
                Assert.True(config.Load());
                config.NamingTemplates.Add(new NamingTemplate("{id}-{name}.txt", true));
                config.SortJoined = true;
                config.ObjectTypes.Remove("Dataport");
                // Adds one template marked active, turns sorting on and removes the Dataport type,
                // so the reload can show that each change survived.
                Assert.True(config.Save());

                var loaded = new Configuration();
                Assert.True(loaded.Load());
                // The templates keep their order, and only the added one is active after
                // reloading.
                Assert.Equal(config.NamingTemplates.Select(t => t.Value), loaded.NamingTemplates.Select(t => t.Value));
                Assert.Equal("{id}-{name}.txt", loaded.NamingTemplates.FindActive().Value);
                Assert.Single(loaded.NamingTemplates, t => t.Active);
                Assert.True(loaded.SortJoined);
                Assert.Equal(config.ObjectTypes.ToString(), loaded.ObjectTypes.ToString());
                Assert.DoesNotContain("Dataport", loaded.ObjectTypes.Keys);
            }
        }

        [Fact]
        public void Text_without_an_object_header_gives_the_TextParsingError()
        {
            using (var nav = new NavText())
            {
                // Only the text before the first placeholder is compared, since the rest holds
                // values formatted into the message.
                string prefix = Resource.TextParsingError.Split('{')[0];
                var process = new Process { FileNamingTemplate = "{id}.txt" };

                // A 150-line file and a one-line file both lack any OBJECT header, and each Split
                // throws the parsing error.
                string longFile = nav.Write("long.txt", string.Concat(Enumerable.Repeat("just text\r\n", 150)));
                Assert.StartsWith(prefix, Assert.Throws<NavObjectSplitterException>(() => process.Split(longFile, nav.Folder)).Message);

                string shortFile = nav.Write("short.txt", "just text\r\n");
                Assert.StartsWith(prefix, Assert.Throws<NavObjectSplitterException>(() => process.Split(shortFile, nav.Folder)).Message);
            }
        }
    }
}
