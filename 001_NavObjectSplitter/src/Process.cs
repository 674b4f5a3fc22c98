using System;
using System.Configuration;
using System.Globalization;
using System.IO;

namespace NavObjectSplitter
{
	/// <summary>
	/// This class contains the API reach the goal of spliting and joining
	/// </summary>
	public class Process
	{
		#region Delegates
		public delegate void ProgressDelegate(object sender, ProgressEventArgs e);
		public delegate void DestinationExistsDelegate(object sender, DestinationExistsEventArgs e);
		public delegate void DestinationDirectoryNotExistDelegate(object sender, DestinationDirectoryNotExistEventArgs e);
		#endregion

		#region Properties
		/// <summary>
		/// Get or set the progress delegate
		/// </summary>
		public ProgressDelegate DelegateProgress { get; set; }
		/// <summary>
		/// Get or set the destination exists delegate
		/// </summary>
		public DestinationExistsDelegate DelegateDestinationExists { get; set; }
		/// <summary>
		/// Get or set the destination directory not exists delegate
		/// </summary>
		public DestinationDirectoryNotExistDelegate DelegateDestinationDirectoryNotExist { get; set; }

		/// <summary>
		/// Get the Configuration object
		/// </summary>
		public Configuration Configuration { get; private set; }
		/// <summary>
		/// Get or set the source
		/// </summary>
		public String Source { get; set; }
		/// <summary>
		/// Get or set the destination
		/// </summary>
		public String Destination { get; set; }
		/// <summary>
		/// Get or set the file naming template
		/// </summary>
		public String FileNamingTemplate { get; set; }
		/// <summary>
		/// Get or set the OperationType, default type is unknown
		/// </summary>
		public OperationType OperationType { get; set; }
		/// <summary>
		/// Get or set the OverwriteType, default type is unspecified
		/// </summary>
		public OverwriteType OverwriteType { get; set; }
		/// <summary>
		/// Get or set the SortJoinedObjects
		/// </summary>
		public bool SortJoinedObjects { get; set; }
		
		/// <summary>
		/// Get the number of files
		/// </summary>
		public long NumberOfFiles { get; set; }
		
		private Exception lastError;
		/// <summary>
		/// Get the last error and resese it to null
		/// </summary>
		public Exception LastError
		{
			get
			{
				// Reading this property clears it, so a second read returns null.
				Exception ex = lastError;
				lastError = null;
				return ex;
			}
		}

		#endregion Properties
		#region private methods
		/// <summary>
		/// getProgressEventArgs
		/// </summary>
		/// <param name="statusText"></param>
		/// <returns></returns>
		private ProgressEventArgs GetProgressEventArgs(String statusText)
		{
			ProgressEventArgs e = new ProgressEventArgs();
			e.CurrentPercent = 0;
			e.CurrentFileNumber = 0;
			e.NumberOfFiles = 0;
			e.ProcessingType = this.OperationType;
			e.SortJoinedObjects = this.SortJoinedObjects;
			e.ProgressState = ProgressState.Preparing;
			e.CurrentObjectTypeString = ObjectTypes.UnknownObjectType;
			e.CurrentObjectId = 0;
			e.CurrentObjectName = String.Empty;
			e.CurrentObjectCaption = String.Empty;
			e.StatusText = statusText;
			e.DelegateData = null;

			return e;
		}
		#endregion

		/// <summary>
		/// TestParameters
		/// </summary>
		/// <param name="throwException"></param>
		/// <returns></returns>
		public bool TestParameters(bool throwException)
		{
			// Checks run in sequence and each failure overwrites ex, so only the last failing
			// check is reported.
			Exception ex = null;

			//test the processing type
			if (this.OperationType == OperationType.Unknown)
			{
				ex = new NosUnknownProcessingTypeException();
			}

			switch(this.OperationType)
			{
				case OperationType.Split:
					//test parameters for the split process
					if (!File.Exists(Source))
					{
						ex = new FileNotFoundException(String.Format(Resource.SourceFileNotFoundException, Source));
					}
					// A missing destination is accepted when a directory delegate exists, because
					// the caller may already have been asked to create it.
					if (!Directory.Exists(Destination) && this.DelegateDestinationDirectoryNotExist == null)
					{
						ex = new DirectoryNotFoundException(String.Format(Resource.DestinationDirectoryNotFoundException, Destination));
					}
					if (String.IsNullOrEmpty(FileNamingTemplate))
					{
						ex = new NosFileNamingTemplateException(String.Format(Resource.FileNamingTemplateException, FileNamingTemplate));
					}
					break;
				case OperationType.Join:
					//test parameters for the join process
					if (!Directory.Exists(Source))
					{
						ex = new DirectoryNotFoundException(String.Format(Resource.SourceDirectoryNotFoundException, Source));
					}
					// For a join, the destination is a file, so its parent folder is the one that
					// must exist. An empty destination names no file and is reported the same way.
					if (String.IsNullOrEmpty(Destination) || (!Directory.Exists(Path.GetDirectoryName(Destination)) && this.DelegateDestinationDirectoryNotExist == null))
					{
						ex = new DirectoryNotFoundException(String.Format(Resource.DestinationDirectoryNotFoundException, Destination));
					}
					break;
			}

			if (ex != null)
			{
				//store the exception
				lastError = ex;

				//Throw exception if the throwException parameter is true
				if (!throwException)
				{
					return false;
				}
				else
				{
					throw ex;
				}
			}

			return true;
		}

		#region constructors
		/// <summary>
		/// the constructor for the process
		/// </summary>
		public Process()
		{
			//load the configuration
			this.Configuration = new Configuration();
			// Without a loaded configuration no object header can be recognised, so construction
			// fails instead of returning a half-ready Process.
			if (!Configuration.Load())
			{
				throw new NoConfigurationException(Resource.NoConfigurationException);
			}
		}

		/// <summary>
		/// the constructor for the process
		/// </summary>
		public Process(ProgressDelegate progressDelegate, DestinationExistsDelegate destinationExistsDelegate, DestinationDirectoryNotExistDelegate destinationFolderNotExistDelegate) : this()
		{
			//store the parameters
			this.DelegateProgress = progressDelegate;
			this.DelegateDestinationExists = destinationExistsDelegate;
			this.DelegateDestinationDirectoryNotExist = destinationFolderNotExistDelegate;
		}
		#endregion

		/// <summary>
		/// split
		/// </summary>
		/// <param name="sourceFile"></param>
		/// <param name="destinationFolder"></param>
		/// <returns></returns>
		public bool Split(String sourceFile, String destinationFolder)
		{
			//set the parameters
			this.Source = sourceFile;
			this.Destination = destinationFolder;

			//start the split process
			return this.Split();
		}

		/// <summary>
		/// split
		/// </summary>
		/// <returns></returns>
		public bool Split()
		{
			//store the parameters
			this.OperationType = OperationType.Split;

			//Recursive create destination path; a refused folder ends the run
			if (!RecursiveCreateDirectory(Destination))
			{
				return false;
			}

			//test the parameters
			TestParameters(true);

			//create the navObjectReader
			ObjectReader navObjectReader = new ObjectReader(this.Configuration);

			//Open the NAV object file
			navObjectReader.Open(Source);
			NavObject navObject;

			//Notice progress event
			ProgressEventArgs progressEventArgs = GetProgressEventArgs(String.Empty);
			if (DelegateProgress != null)
			{
				progressEventArgs.ProgressState = ProgressState.Preparing;
				DelegateProgress(this, progressEventArgs);

				//Change the state to Working
				progressEventArgs.ProgressState = ProgressState.Working;
				DelegateProgress(this, progressEventArgs);
			}

			//Read the content of the source NAV Object file
			while ((navObject = navObjectReader.ReadNextObject()) != null && !progressEventArgs.StopProcessing)
			{
				//compose the name
				String destinationFilename = GetTargetFilename(FileNamingTemplate, navObject);
				String destination = Path.Combine(Destination, destinationFilename);

				//Raise the destination exists event
				bool destinationFileExist = File.Exists(destination);
				// Always and Never are sticky answers that cover the whole run. Any other answer
				// is reset and asked again for each existing file.
				if ((this.OverwriteType != OverwriteType.Always) && (this.OverwriteType != OverwriteType.Never))
				{
					//Always is not set, raise the event
					this.OverwriteType = OverwriteType.Unspecified;
					if (destinationFileExist)
					{
						DestinationExistsEventArgs e = new DestinationExistsEventArgs();
						e.ProcessingType = this.OperationType;
						e.DestinationFile = destination;

						// Asked only when the file exists and no sticky answer is set. Without a
						// DelegateDestinationExists the answer stays Unspecified and the file is kept.
						DelegateDestinationExists?.Invoke(this, e);
						this.OverwriteType = e.Overwrite;
					}
				}
				if (!destinationFileExist || 
					this.OverwriteType == OverwriteType.Always || 
					this.OverwriteType == OverwriteType.Yes)
				{
					//write the NAV Object file
					using (ObjectWriter navObjectWriter = new ObjectWriter(this.Configuration))
					{
						navObjectWriter.OpenWrite(destination, true);
						navObjectWriter.WriteObject(navObject);
						navObjectWriter.Close();
					}
				}

				//Notice the progress event
				if (DelegateProgress != null)
				{
					// The percent comes from the reader's byte position, not from an object count,
					// because the number of objects is not known in advance.
					double percent = ((double)navObjectReader.CurrentPosition / (double)navObjectReader.TotalBytes) * 100;
					progressEventArgs.CurrentFileNumber++;
					progressEventArgs.CurrentPercent = (short)percent;
					progressEventArgs.CurrentObjectTypeString = navObject.ObjectType;
					progressEventArgs.CurrentObjectId = navObject.ObjectId;
					progressEventArgs.CurrentObjectName = navObject.ObjectName;
					progressEventArgs.CurrentObjectCaption = "";
					progressEventArgs.StatusText = "";
					DelegateProgress(this, progressEventArgs);
				}
			}

			//Let the listener know, that we are finished
			if (DelegateProgress != null)
			{
				progressEventArgs.ProgressState = ProgressState.Finished;
				// The total is known only at the end, so it is filled in from the running count.
				progressEventArgs.NumberOfFiles = progressEventArgs.CurrentFileNumber;
				DelegateProgress(this, progressEventArgs);
			}

			//Close the reader
			navObjectReader.Close();

			this.NumberOfFiles = progressEventArgs.NumberOfFiles;
			return true;
		}

		/// <summary>
		/// Join
		/// </summary>
		/// <param name="sourceFolder"></param>
		/// <param name="destinationFile"></param>
		/// <returns></returns>
		public bool Join(String sourceFolder, String destinationFile)
		{
			//Store the parameters
			this.Source = sourceFolder;
			this.Destination = destinationFile;

			//start the join process
			return this.Join();
		}

		/// <summary>
		/// Join
		/// </summary>
		/// <returns></returns>
		public bool Join()
		{
			//store the parameters
			this.OperationType = OperationType.Join;

			//Recursive create destination path; a refused folder ends the run
			if (!RecursiveCreateDirectory(Path.GetDirectoryName(Destination)))
			{
				return false;
			}

			//test the parameters
			TestParameters(true);

			//Get a list of files from the source directory
			DirectoryInfo sourceDir = new DirectoryInfo(Source);
			FileInfo[] files = sourceDir.GetFiles();

			//Create a sorted NavObjects list
			NavObjectList sortedObjectList = new NavObjectList();

			//Notice progress event
			ProgressEventArgs progressEventArgs = GetProgressEventArgs(String.Empty);
			if (DelegateProgress != null)
			{
				progressEventArgs.ProgressState = ProgressState.Preparing;
				progressEventArgs.NumberOfFiles = files.Length;
				DelegateProgress(this, progressEventArgs);
			}

			//foreach file in the source directory, do the
			//following:
			//1. read the NavObject, and store the NavObject to the sortedNavObjectDictionary
			foreach(FileInfo file in files)
			{
				//reset the curnavObject object; an empty file leaves it empty for the progress
				NavObject curnavObject = new NavObject();

				//read the content of the NAV Object file
				if (this.SortJoinedObjects)
				{
					//Create the object reader, keeping each object's text for the write phase
					ObjectReader objectReader = new ObjectReader(this.Configuration, false);
					objectReader.Open(file.FullName);

					//read next object
					NavObject nextNavObject = null;
					while ((nextNavObject = objectReader.ReadNextObject()) != null && !progressEventArgs.StopProcessing)
					{
						sortedObjectList.Add(nextNavObject);
						curnavObject = nextNavObject;
					}

					//close the object reader
					objectReader.Close();
				}
				else
				{
					// Without sorting, an empty NavObject stands for the whole file, so all its
					// objects share one slot in the list.
					curnavObject.Filename = file.FullName;
					sortedObjectList.Add(curnavObject);
				}

				if (DelegateProgress != null)
				{
					// The pre-increment makes the first file report 1 of N. The count is the
					// number of directory entries, not of objects.
					double percent = ((double)++progressEventArgs.CurrentFileNumber / (double)progressEventArgs.NumberOfFiles) * 100;
					progressEventArgs.CurrentPercent = (short)percent;
					progressEventArgs.CurrentObjectTypeString = curnavObject.ObjectType;
					progressEventArgs.CurrentObjectId = curnavObject.ObjectId;
					progressEventArgs.CurrentObjectName = curnavObject.ObjectName;
					progressEventArgs.CurrentObjectCaption = "";
					progressEventArgs.StatusText = "";
					DelegateProgress(this, progressEventArgs);
				}

				//stop processing
				if (progressEventArgs.StopProcessing)
				{
					break;
				}
			}

			//2.
			if (!progressEventArgs.StopProcessing)
			{
				//sort the list
				sortedObjectList.Sort();

				if (DelegateProgress != null)
				{
					// The counter restarts at zero so the write phase reports its own 0 to 100
					// percent over the listed entries: files, or objects when sorted.
					progressEventArgs.CurrentFileNumber = 0;
					progressEventArgs.NumberOfFiles = sortedObjectList.Count;
					progressEventArgs.CurrentPercent = 0;
					progressEventArgs.ProgressState = ProgressState.Working;
					DelegateProgress(this, progressEventArgs);
				}

				//Raise the destination exists event
				bool destinationFileExist = File.Exists(Destination);
				if ((this.OverwriteType != OverwriteType.Always) && (this.OverwriteType != OverwriteType.Never))
				{
					//Always is not set, raise the event
					this.OverwriteType = OverwriteType.Unspecified;
					if (destinationFileExist)
					{
						DestinationExistsEventArgs e = new DestinationExistsEventArgs();
						e.ProcessingType = this.OperationType;
						e.DestinationFile = Destination;

						DelegateDestinationExists?.Invoke(this, e);
						this.OverwriteType = e.Overwrite;
					}
				}
				if (!destinationFileExist ||
					this.OverwriteType == OverwriteType.Always ||
					this.OverwriteType == OverwriteType.Yes)
				{
					//write the NAV Object file
					using (ObjectWriter navObjectWriter = new ObjectWriter(this.Configuration))
					{
						navObjectWriter.OpenWrite(Destination, true);

						//foreach NavObject in the sortedNavObjectList, do the following:
						foreach (NavObject sortedNavObject in sortedObjectList)
						{
							// With sorting, each entry is one object that already holds its text.
							if (this.SortJoinedObjects)
							{
								navObjectWriter.WriteObject(sortedNavObject);
							}
							else
							{
								//Open the Reader for the current NAV Object; the entry stands for the whole file
								ObjectReader navObjectReader = new ObjectReader(this.Configuration, false);
								navObjectReader.Open(sortedNavObject.Filename);

								//read next object
								NavObject navObject = null;
								while ((navObject = navObjectReader.ReadNextObject()) != null)
								{
									//write the NAV Object file
									navObjectWriter.WriteObject(navObject);
								}

								//close the object reader
								navObjectReader.Close();
							}

							if (DelegateProgress != null)
							{
								double percent = ((double)++progressEventArgs.CurrentFileNumber / (double)progressEventArgs.NumberOfFiles) * 100;
								progressEventArgs.CurrentPercent = (short)percent;
								progressEventArgs.CurrentObjectTypeString = sortedNavObject.ObjectType;
								progressEventArgs.CurrentObjectId = sortedNavObject.ObjectId;
								progressEventArgs.CurrentObjectName = sortedNavObject.ObjectName;
								progressEventArgs.CurrentObjectCaption = "";
								progressEventArgs.StatusText = "";
								DelegateProgress(this, progressEventArgs);
							}

							//stop processing
							if (progressEventArgs.StopProcessing)
							{
								break;
							}

						}

						//Close the Writer
						navObjectWriter.Close();
					}

					if (DelegateProgress != null)
					{
						progressEventArgs.ProgressState = ProgressState.Finished;
						DelegateProgress(this, progressEventArgs);
					}
				}
			}
			// When the listener stops during reading, nothing is written and the method still
			// returns true.
			this.NumberOfFiles = progressEventArgs.NumberOfFiles;
			return true;
		}

		/// <summary>
		/// GetTargetFilename
		/// </summary>
		/// <param name="namingTemplate"></param>
		/// <param name="navObject"></param>
		/// <returns></returns>
		public static String GetTargetFilename(String namingTemplate, NavObject navObject)
		{
			String left;
			String right;
			String type;

			// Expands the first {...} placeholder on each pass until none is left, so text a
			// replacement inserts is scanned again if it holds braces.
			while((type = GetTemplateString(namingTemplate, out left, out right)) != null)
			{
				// Appending "::" guarantees three parts after the split, so "id" becomes "id", "",
				// "" and indexing types[2] cannot go out of range.
				type += "::";
				String[] types = type.Split(new char[] {':'});
				// A placeholder reads kind[,maxLen]:format:culture, e.g. "{id:0000000}" with
				// ObjectId 18 gives "0000018". A format or culture part left out arrives as an
				// empty string, not null.
				type = GetReplacer(types[0], types[1], types[2], navObject.ObjectType, navObject.ObjectId, navObject.ObjectName, navObject.ObjectTimestamp, navObject.ObjectVersion);
				namingTemplate = left + type + right;
			}

			return namingTemplate;
		}

		/// <summary>
		/// Walks the path one segment at a time and asks the directory delegate before creating
		/// each missing level. It stops at the first refusal, creates nothing further and returns
		/// false, so the run ends there.
		/// </summary>
		private bool RecursiveCreateDirectory(String directory)
		{
			// Starts at the root, so an absolute path stays absolute once split; "" has no root.
			string curDir = directory.Length > 0 ? Path.GetPathRoot(directory) : String.Empty;
			//Recursive create dest directory; the root itself ("/", "C:\", "\\server\share") is not split
			string[] dirElements = directory.Substring(curDir.Length).Split(Path.DirectorySeparatorChar);

			DestinationDirectoryNotExistEventArgs e = new DestinationDirectoryNotExistEventArgs();

			foreach (String element in dirElements)
			{
				// A doubled or trailing separator and a bare file name's "" add nothing.
				if (element.Length == 0)
				{
					continue;
				}
				curDir = Path.Combine(curDir, element);

				//check if the curDir exists and create if it's not existing
				if ((!Directory.Exists(curDir))&&(this.DelegateDestinationDirectoryNotExist != null))
				{
					e.DirectoryName = curDir;
					this.DelegateDestinationDirectoryNotExist(this, e);

					if (!e.CreateDirectory)
					{
						return false;
					}
					Directory.CreateDirectory(curDir);
				}
			}
			return true;
		}

		/// <summary>
		/// Returns one placeholder value with path-invalid characters replaced by '_' and cut to
		/// maxLen. A maxLen of 0 or an unparsable one means no limit.
		/// </summary>
		private static String GetReplacer(String type, String format, String cultureName, String objectType, long objectId, String objectName, DateTime objectTimestamp, String objectVersion)
		{
			string result;

			//GetCulture
			CultureInfo cultureInfo = CultureInfo.CurrentCulture;
			// cultureName is never null when called from GetTargetFilename, so the current culture
			// applies only to direct callers that pass null.
			if (cultureName != null)
			{
				cultureInfo = CultureInfo.GetCultureInfo(cultureName);
			}

			//Check for a maximum length
			String[] temp = type.Split(new char[] {','});
			int maxLen = 0;
			if (temp.Length > 1)
			{
				type = temp[0];
				// "name,20" gives type "name" and maxLen 20. A non-numeric length leaves maxLen at
				// 0, which means no limit.
				int.TryParse(temp[1], out maxLen);
			}

			switch (type.ToLowerInvariant())
			{
				case "id":
					result = objectId.ToString(format, cultureInfo);
					break;
				case "type":
					result = objectType;
					// The casing of the placeholder picks the casing of the output. Mixed forms
					// such as "tYpe" keep the object type unchanged.
					switch (type)
					{
						case "type":
							result = objectType.ToLowerInvariant();
							break;
						case "TYPE":
							result = objectType.ToUpperInvariant();
							break;
						case "Type":
							result = objectType;
							break;
					}
					break;
				case "name":
					result = objectName;
					switch (type)
					{
						case "name":
							result = objectName.ToLowerInvariant();
							break;
						case "NAME":
							result = objectName.ToUpperInvariant();
							break;
						case "Name":
							result = objectName;
							break;
					}
					break;
				case "date":
					// A format left out, null from direct callers or "" from a template, gives the
					// short date.
					if (String.IsNullOrEmpty(format))
					{
						format = "d";
					}
					result = objectTimestamp.Date.ToString(format, cultureInfo);
					break;
				case "time":
					if (String.IsNullOrEmpty(format))
					{
						format = "t";
					}
					// Only the time of day is kept, put onto DateTime.MinValue, so a date part in
					// the format can never show the object's date.
					TimeSpan timeSpan = objectTimestamp - objectTimestamp.Date;
					DateTime dateTime = DateTime.MinValue + timeSpan;
					result = dateTime.ToString(format, cultureInfo);
					break;
				case "version":
					result = objectVersion;
					break;

				default:
					result = String.Empty;
					break;
			}

			//Filter Invalid FileName or FolderName Characters
			String chars = @"\/""<>?*|:";
			char[] invalidChars = chars.ToCharArray();
			int idx;
			// Each invalid character becomes '_', e.g. "A/B:C" becomes "A_B_C". Spaces and other
			// characters are kept.
			while ((idx = result.IndexOfAny(invalidChars)) != -1)
			{
				result = result.Substring(0, idx) + "_" + result.Substring(idx + 1);
			}

			//Truncate
			if ((maxLen == 0)||(maxLen > result.Length))
			{
				maxLen = result.Length;
			}
			result = result.Substring(0, maxLen);

			return result;
		}

		/// <summary>
		/// Returns the text between the first '{' and the next '}' and gives back the text before
		/// and after it. Returns null when no such pair exists.
		/// </summary>
		private static String GetTemplateString(String namingTemplate, out String left, out String right)
		{
			left = String.Empty;
			right = String.Empty;
			int firstBrace = namingTemplate.IndexOf('{');
			// With no '{', firstBrace is -1 and the search starts at 0, so the check below still
			// yields null.
			int secondBrace = namingTemplate.IndexOf('}', firstBrace + 1);

			if (firstBrace == -1 || secondBrace == -1)
			{
				return null;
			}

			if (firstBrace == 0)
			{
				left = String.Empty;
			}
			else
			{
				left = namingTemplate.Substring(0, firstBrace);
			}

			right = namingTemplate.Substring(secondBrace + 1);

			return namingTemplate.Substring(firstBrace + 1, secondBrace - firstBrace - 1);
		}
	}
}
