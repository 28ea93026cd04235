/*
 * Defines an exception for an invalid date or time value that can carry the offending text, and
 * keeps that text through serialization by writing it in GetObjectData and reading it back in the
 * private serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvero.Grouper
{
    [Serializable]
    public sealed class InvalidDateTimeException : Exception
    {
        public InvalidDateTimeException()
            : this("Ungültige Datum-/Zeitangabe")
        {
        }

        public InvalidDateTimeException(String message)
            : base(message)
        {
        }

        /// <summary>
        /// Only this constructor sets DateTimeString; every other public constructor leaves it
        /// null.
        /// </summary>
        public InvalidDateTimeException(String message, String dateTimeString)
            : base(message)
        {
            DateTimeString = dateTimeString;
        }

        public InvalidDateTimeException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        private InvalidDateTimeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reads the entry under the same name GetObjectData writes, so both must stay in step.
            DateTimeString = info.GetString(nameof(DateTimeString));
        }

        public String DateTimeString { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue(nameof(DateTimeString), DateTimeString);
        }
    }
}
