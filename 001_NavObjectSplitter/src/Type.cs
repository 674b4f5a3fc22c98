/*
 * Enums for progress stage, operation kind and overwrite choice; each has its default member at
 * zero.
 */
namespace NavObjectSplitter
{
    public enum ProgressState
    {
        Preparing,
        Working,
        Finished
    }

    public enum OperationType
    {
        Unknown,
        Split,
        Join
    }

    public enum OverwriteType
    {
        Unspecified,
        Yes,
        No,
        Never,
        Always
    }
}
