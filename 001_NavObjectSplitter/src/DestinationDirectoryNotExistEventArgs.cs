/*
 * Names a missing folder; the listener sets CreateDirectory to allow creating it.
 */
namespace NavObjectSplitter
{
	public class DestinationDirectoryNotExistEventArgs
	{
		public string DirectoryName { get; set; }
		public bool CreateDirectory { get; set; }
	}
}
