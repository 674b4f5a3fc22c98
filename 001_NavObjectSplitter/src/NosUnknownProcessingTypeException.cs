/*
 * Exception for an invalid processing type. It derives directly from ApplicationException, so
 * catching NavObjectSplitterException does not catch it, and it offers the standard constructors.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace NavObjectSplitter
{
    /// <summary>
    /// Exception raised when not specifying a valid processing type
    /// </summary>
    [Serializable]
    public class NosUnknownProcessingTypeException : ApplicationException
    {
        public NosUnknownProcessingTypeException() { }
        public NosUnknownProcessingTypeException(string message) : base(message) { }
        public NosUnknownProcessingTypeException(string message, Exception inner) : base(message, inner) { }
        protected NosUnknownProcessingTypeException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
