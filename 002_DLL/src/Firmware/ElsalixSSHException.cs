/*
 * Defines the exception type for SSH failures in the firmware code, with the standard exception
 * constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Elsalix.Firmware
{
    public class ElsalixSSHException : ApplicationException
    {
        public ElsalixSSHException() : base()
        {
        }

        public ElsalixSSHException(string message) : base(message)
        {
        }

        public ElsalixSSHException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Lets a serialized instance be rebuilt by the runtime serialization infrastructure.
        /// </summary>
        protected ElsalixSSHException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
