using System;

namespace XBaseReader
{
    /// <summary>
    /// Exception thrown when an error is found in the content of a DBF file
    /// that is inconsistent with the file format.
    /// </summary>
    public class XBaseFileFormatException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="XBaseFileFormatException"/> class.
        /// </summary>
        public XBaseFileFormatException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XBaseFileFormatException"/> class.
        /// </summary>
        /// <param name="message">A message describing the exception.</param>
        public XBaseFileFormatException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XBaseFileFormatException"/> class.
        /// </summary>
        /// <param name="message">A message describing the exception.</param>
        /// <param name="innerException">The inner exception.</param>
        public XBaseFileFormatException(string message, Exception innerException)
            : base(message, innerException) { }
    }
}
