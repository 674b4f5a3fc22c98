using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace NavObjectSplitter
{
    /// <summary>
    /// Exception raised when using a file naming template using invalid placeholders
    /// </summary>
    [Serializable]
    public class NosFileNamingTemplateException : ApplicationException
    {
        /// <summary>
        /// Raised for file naming templates that use invalid placeholders.
        /// </summary>
        public NosFileNamingTemplateException() { }
        public NosFileNamingTemplateException(string message) : base(message) { }
        public NosFileNamingTemplateException(string message, Exception inner) : base(message, inner) { }
        protected NosFileNamingTemplateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
