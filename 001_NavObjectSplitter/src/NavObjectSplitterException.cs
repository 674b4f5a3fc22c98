/*
 * Common exception type for the splitter, derived from ApplicationException. It has the usual
 * message, inner-exception and serialization constructors, and ObjectReader throws it for text it
 * cannot parse.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace NavObjectSplitter
{
    /// <summary>
    /// Base class for exceptions from NAV Object Splitter.
    /// </summary>
    [Serializable]
    public class NavObjectSplitterException : ApplicationException
    {
        public NavObjectSplitterException() { }
        public NavObjectSplitterException(string message) : base(message) { }
        public NavObjectSplitterException(string message, Exception inner) : base(message, inner) { }
        protected NavObjectSplitterException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
