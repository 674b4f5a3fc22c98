/*
 * Exception for configuration loading. It derives directly from ApplicationException rather than
 * NavObjectSplitterException, so a handler for the latter does not catch it.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace NavObjectSplitter
{
    /// <summary>
    /// Exception raised when loading configuration
    /// </summary>
    [Serializable]
    public class NoConfigurationException : ApplicationException
    {
        public NoConfigurationException() { }
        public NoConfigurationException(string message) : base(message) { }
        public NoConfigurationException(string message, Exception inner) : base(message, inner) { }
        protected NoConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
