/*
 * Carries progress data to listeners. Process reuses one instance for a whole run, updating
 * counts, percent and the current object each time, and stops its loops once a listener sets
 * StopProcessing.
 */
using System;

namespace NavObjectSplitter
{
	public class ProgressEventArgs
	{
		public short CurrentPercent { get; set; }
		public long NumberOfFiles { get; set; }
		public long CurrentFileNumber { get; set; }
		public OperationType ProcessingType { get; set; }
		public bool SortJoinedObjects { get; set; }
		public ProgressState ProgressState { get; set; }
		public String CurrentObjectTypeString { get; set; }
		public int CurrentObjectId { get; set; }
		public String CurrentObjectName { get; set; }
		public String CurrentObjectCaption { get; set; }
		public String StatusText { get; set; }
		public bool StopProcessing { get; set; }
		public Object DelegateData { get; set; }
	}
}
