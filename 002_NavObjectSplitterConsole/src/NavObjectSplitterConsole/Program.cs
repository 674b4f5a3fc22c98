using System;
using System.IO;

namespace NavObjectSplitterConsole
{
    using NavObjectSplitter;

    class Program
    {
        private const string sourceName = "source";
        private const string destinationName = "destination";
        private const string operationName = "operation";
        private const string namingName = "naming";
        private const string overwriteName = "overwrite";
        private const string splitName = "Split";
        private const string joinName = "Join";
        private const string sortJoinedName = "sortjoined";

        /// <summary>
        /// Only writes a line break so the shell prompt starts on a fresh line after spinner
        /// output. e.Cancel is left false, so Ctrl-C still ends the process.
        /// </summary>
        private static ConsoleCancelEventHandler myCancelHandler = delegate (object sender, ConsoleCancelEventArgs e)
        {
            Console.WriteLine();
        }; 

        /// <summary>
        /// NavObjectSplitter - Console Application 
        /// </summary>
        /// <param name="args">
        /// <para>Command line arguments</para>
        /// <para>Example for splitting: NavObjectSplitter.exe -source "c:\temp\export.txt" -destination "c:\temp" -overwrite -operation "split" -naming "{type}_{id:0000000000}.txt"</para>
        /// <para>Example for joining: NavObjectSplitter.exe -source "c:\temp" -destination "c:\temp\export.txt" -overwrite -operation "join"</para>
        /// </param>
        /// <returns> 0 - Normal end </returns>
        /// <returns> 1 - Wrong parameter </returns>
        /// <returns>10 - Exeption</returns>
        static int Main(string[] args)
        {
            // 2018-07-13 Ctrl-C Handling
            Console.CancelKeyPress += myCancelHandler;
            // 2018-07-13

            Process process = new Process();
            // Parse and RequestMissingParameters below can end the process themselves: exit code 0
            // for /help, 1 for parameter errors.
            Console.WriteLine(Resource.About);
            CLParserConsole commandLine = new CLParserConsole();

            // Allowed parametres
            CLParserString parSource = new CLParserString(sourceName, true, Resource.NosParameterSource);
            CLParserString parDestination = new CLParserString(destinationName, true, Resource.NosParameterDestination);
            // Option values are matched case-insensitively, so "split", "SPLIT" and "Split" are
            // all accepted.
            CLParserOption parOperation = new CLParserOption(operationName, true, Resource.NosParameterOperation, new string[] { splitName, joinName });
            CLParserSwitch parOverwrite = new CLParserSwitch(overwriteName, false, Resource.NosParameterOverwrite);
            CLParserString parNaming = new CLParserString(namingName, false, Resource.NosParameterNamingTemplate);
            CLParserSwitch parSortJoined = new CLParserSwitch(sortJoinedName, false, Resource.NosParameterSortJoined);

            // String parameters has its default values
            parNaming.Value = "{type}_{id:0000000000}.txt";

            commandLine.AddParameter(parSource);
            commandLine.AddParameter(parDestination);
            commandLine.AddParameter(parOperation);
            commandLine.AddParameter(parOverwrite);
            commandLine.AddParameter(parNaming);
            commandLine.AddParameter(parSortJoined);

            // allowMissing is true so mandatory checks wait until RequestMissingParameters has had
            // a chance to prompt for them.
            commandLine.Parse(args, true);

            // Asked and entered missing parameters
            commandLine.RequestMissingParameters();

            // Start processing 
            try
            {
                DateTime start = DateTime.Now;

                // Only split and join can pass option validation, so any value that is not split
                // runs Join.
                if (String.Compare(parOperation.Value, splitName, true) == 0)
                {
                    Split(process, commandLine);
                }
                else
                {
                    Join(process, commandLine);
                }

                DateTime finish = DateTime.Now;
                TimeSpan duration = finish - start;


                // Generate processing status and/or statistics
                Console.WriteLine();
                // The rate is files per second, from the elapsed milliseconds. Example: 500 files
                // in 250 ms gives 500 * 1000 / 250 = 2000. A run shorter than the clock's step
                // counts as 1 ms.
                Console.WriteLine(  Resource.ProcessingStatistic,
                                        process.NumberOfFiles,
                                        Math.Round(duration.TotalMilliseconds, 0),
                                        Math.Round(process.NumberOfFiles * 1000 / Math.Max(duration.TotalMilliseconds, 1) , 0));

                return 0; // Normal end
            }
            catch (System.Exception e)
            {
                Console.WriteLine();
                Console.WriteLine(e.Message);
                return 10; // Exeption
            }
        }

        /// <summary>
        /// Prepare process data for Split and start process
        /// </summary>
        /// <param name="commandLine">Command line parameters</param>
        private static void Split(Process process, CLParserConsole commandLine)
        {
            // Delegate methods
            process.DelegateProgress = myProgress;
            process.DelegateDestinationExists = myExists;
            process.DelegateDestinationDirectoryNotExist = myDestDirectoryNotExist;


            process.Source = commandLine[sourceName].Value;
            process.Destination = commandLine[destinationName].Value;
            process.FileNamingTemplate = commandLine[namingName].Value;
            // A switch is true only when it appeared on the command line. Without -overwrite,
            // every existing file goes through myExists.
            process.OverwriteType = ((CLParserSwitch)commandLine[overwriteName]).Value ? OverwriteType.Always : OverwriteType.Unspecified;

            // Start process
            process.Split();
        }

        /// <summary>
        /// Prepare process data for Join and start process
        /// </summary>
        /// <param name="commandLine">Command line parameters</param>
        private static void Join(Process process, CLParserConsole commandLine)
        {
            // Delegate methods
            process.DelegateProgress = myProgress;
            process.DelegateDestinationExists = myExists;
            process.DelegateDestinationDirectoryNotExist = myDestDirectoryNotExist;

            process.Source = commandLine[sourceName].Value;
            process.Destination = commandLine[destinationName].Value;
            // The naming template is passed for Join as well, with the same default as for Split.
            process.FileNamingTemplate = commandLine[namingName].Value;
            process.OverwriteType = ((CLParserSwitch)commandLine[overwriteName]).Value ? OverwriteType.Always : OverwriteType.Unspecified;
            process.SortJoinedObjects = ((CLParserSwitch)commandLine[sortJoinedName]).Value;

            // Start process
            process.Join();
        }

        /// <summary>
        /// Progress on Console
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="e">Event arguments</param>
        private static void myProgress(object sender, ProgressEventArgs e)
        {
            // DelegateData holds one spinner across progress calls, so its last-percent state
            // survives. It is null on the first call, when the spinner is created and stored back.
            ConsoleSpinner spin = (ConsoleSpinner)e.DelegateData;
            if (spin == null)
            {
                spin = new ConsoleSpinner();
                e.DelegateData = spin;
            }
            // The Preparing or Working heading is only printed at file number 0 and only when
            // joined objects are sorted.
            if (e.CurrentFileNumber==0 && e.SortJoinedObjects)
            {
                if (e.ProgressState == ProgressState.Working)
                {
                    Console.WriteLine(String.Format("\r\n{0}: ", Resource.Working));
                }
                else
                {
                    Console.WriteLine(String.Format("\r\n{0}: ", Resource.Preparing));
                }
            }
            // Without sorting, only the Working state advances the spinner. With sorting, the
            // preparation phase also shows progress.
            if (e.ProgressState == ProgressState.Working  || e.SortJoinedObjects)
            {
                spin.Turn(e.CurrentPercent);
            }
        }

        /// <summary>
        /// Asks if can be overridden
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="e">Event arguments</param>
        private static void myExists(object sender, DestinationExistsEventArgs e)
        {
            string inputLine = "";

            // Unspecified serves as the "no answer yet" marker for the loop below.
            e.Overwrite = OverwriteType.Unspecified;

            // Create question
            string s = String.Format(Resource.DestinationExists + " ", Path.GetFileName(e.DestinationFile));

            // Save cursor position; two line breaks make room for the question, scrolling the
            // buffer when the cursor is on one of its last lines
            int saveCursorLeft = Console.CursorLeft;
            Console.Write("\n\n");
            int saveCursorTop = Console.CursorTop - 2;

            // Clear the Line
            Console.SetCursorPosition(0, saveCursorTop + 1);
            Console.Write("".PadLeft(Console.WindowWidth));
            Console.SetCursorPosition(0, saveCursorTop + 2);
            Console.Write("".PadLeft(Console.WindowWidth));

            // Write question
            Console.SetCursorPosition(0, saveCursorTop + 1);
            Console.Write(s);


            // The loop repeats until one of the four answer keys is entered. Any other input asks
            // again without a new prompt. Once the input has ended, no answer can come, and the
            // file and the rest are kept as with Never.
            while (e.Overwrite == OverwriteType.Unspecified)
            {
                inputLine = Console.ReadLine();
                if(inputLine != null)
                {
                    inputLine = inputLine.ToLowerInvariant();
                    if (inputLine.Equals(Resource.KeyYes, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Overwrite = OverwriteType.Yes;
                    }
                    else if (inputLine.Equals(Resource.KeyNo, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Overwrite = OverwriteType.No;
                    }
                    else if (inputLine.Equals(Resource.KeyAlways, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Overwrite = OverwriteType.Always;
                    }
                    else if (inputLine.Equals(Resource.KeyNever, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Overwrite = OverwriteType.Never;
                    }
                }
                else
                {
                    e.Overwrite = OverwriteType.Never;
                }
            }

            // Clear message and restors cursor position
            Console.SetCursorPosition(0, saveCursorTop + 1);
            Console.Write("".PadLeft(Console.WindowWidth));
            Console.SetCursorPosition(0, saveCursorTop + 2);
            Console.Write("".PadLeft(Console.WindowWidth));
            // Restores the saved cursor position so the spinner continues where it was
            // interrupted.
            Console.SetCursorPosition(saveCursorLeft, saveCursorTop);
        }

        /// <summary>
        /// Create directory if required
        /// </summary>
        /// <param name="sender">Source</param>
        /// <param name="e">Event arguments</param>
        private static void myDestDirectoryNotExist(object sender, DestinationDirectoryNotExistEventArgs e)
        {
            // Creation is requested only when the directory is absent at this moment. Otherwise
            // CreateDirectory is left unchanged.
            if (!Directory.Exists(e.DirectoryName))
            {
                e.CreateDirectory = true;
                Console.WriteLine(Resource.CreatingDirectory, e.DirectoryName);
            }
        }
    }
}
