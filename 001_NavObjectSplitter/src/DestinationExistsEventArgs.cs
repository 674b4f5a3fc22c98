/*
 * Names an existing output file; the listener's Overwrite answer decides whether it is replaced.
 */
namespace NavObjectSplitter
{
	public class DestinationExistsEventArgs
	{
		public string DestinationFile { get; set; }
		public OperationType ProcessingType { get; set; }
		public OverwriteType Overwrite { get; set; }
	}
}
