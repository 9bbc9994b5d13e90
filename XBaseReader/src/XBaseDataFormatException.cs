using System;

namespace XBaseReader
{
    /// <summary>
    /// Exception thrown when a value that is inconsistent with or not expected
    /// by the data type is found in the data.
    /// </summary>
    public class XBaseDataFormatException : Exception
    {
        /// <summary>
        /// Placeholder {0} takes the field name and {1} the value, so the value is printed first
        /// even though the constructors pass the field name first. For example, field "AGE" with
        /// value "12x" gives "Invalid or unexpected value 12x in field AGE". Both field/value
        /// constructors share this text, so changing it changes both messages. Any call with two
        /// string arguments picks the field/value constructor, not the message one.
        /// </summary>
        private const string kFieldValueFormat =
            "Invalid or unexpected value {1} in field {0}";

        /// <summary>
        /// Initializes a new instance of the <see cref="XBaseDataFormatException"/> class.
        /// </summary>
        public XBaseDataFormatException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XBaseDataFormatException"/> class.
        /// </summary>
        /// <param name="message">A message describing the exception.</param>
        public XBaseDataFormatException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XBaseDataFormatException"/> class.
        /// </summary>
        /// <param name="message">A message describing the exception.</param>
        /// <param name="innerException">The inner exception.</param>
        public XBaseDataFormatException(string message, Exception innerException) :
            base(message, innerException) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XBaseDataFormatException"/> class.
        /// </summary>
        /// <param name="fieldName">Name of the field containing the invalid or
        /// unexpected value.</param>
        /// <param name="fieldValue">The invalid or unexpected value that was found.</param>
        public XBaseDataFormatException(string fieldName, string fieldValue) :
            base(String.Format(kFieldValueFormat, fieldName, fieldValue)) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="XBaseDataFormatException"/> class.
        /// </summary>
        /// <param name="fieldName">Name of the field containing the invalid or
        /// unexpected value.</param>
        /// <param name="fieldValue">The invalid or unexpected value that was found.</param>
        /// <param name="innerException">The inner exception.</param>
        public XBaseDataFormatException(string fieldName, string fieldValue,
            Exception innerException) :
            base(String.Format(kFieldValueFormat, fieldName, fieldValue),
            innerException)
        { }
    }
}
