using System;
using System.Net.Sockets;

namespace Elsalix.NorteVik
{
#pragma warning disable 1591

    // Type of a resource record
    public enum Type
    {
        /// <summary>
        /// Values are DNS wire type codes. Members without a value count on from the previous one:
        /// NS = 2, MD = 3 … TXT = 16. UNKNOWN = -1 is not a wire code.
        /// </summary>
        A = 1, // Host address
        AAAA = 28, 
        NS = 2,
        [Obsolete("Use MX Instead")]
        MD,
        [Obsolete("Use MX Instead")]
        MF,
        CNAME,
        SOA,
        [Obsolete("Experimental")]
        MB,
        [Obsolete("Experimental")]
        MG,
        [Obsolete("Experimental")]
        MR,
        [Obsolete("Experimental")]
        NULL,
        WKS,
        PTR,
        HINFO,
        MINFO,
        MX,
        TXT,
        SRV = 33, 
        UNKNOWN = -1
    }

    // Type of a query
    public enum QType
    {
        A = 1, // Host address
        NS,
        [Obsolete("Use MX Instead")]
        MD,
        [Obsolete("Use MX Instead")]
        MF,
        CNAME,
        SOA,
        [Obsolete("Experimental")]
        MB,
        [Obsolete("Experimental")]
        MG,
        [Obsolete("Experimental")]
        MR,
        [Obsolete("Experimental")]
        NULL,
        WKS,
        PTR,
        HINFO,
        MINFO,
        MX,
        TXT,
        // only for queries
        AXFR = 252,
        /// <summary>
        /// Counts on from AXFR = 252: MAILB = 253, MAILA = 254, ALL = 255.
        /// </summary>
        MAILB,
        [Obsolete("Use MX Instead")]
        MAILA,
        ALL
    }

    // Acceptable responses
    public enum ResponseCode
    {
        /// <summary>
        /// Declaration order gives the wire codes 0 to 5.
        /// </summary>
        NoError,
        FormatRequestError,
        ServerError,
        NameNotExisting,
        NotImplemented,
        Denied
    }

    // OPCODE specifying the kind of the query
    public enum OpCode
    {
        Query,
        IQuery,
        Status
    }

    // Class of the query
    public enum Class
    {
        /// <summary>
        /// Using CS fails to compile, but CH = 3 and HS = 4 still count past it.
        /// </summary>
        IN = 1, // Internet
        [Obsolete("used only for examples in some obsolete RFCs", true)]
        CS, // CSNET
        CH, // CHAOS
        HS // Hesiod
    }

    // Class of the query
    public enum QClass
    {
        IN = 1, // Internet
        [Obsolete("used only for examples in some obsolete RFCs", true)]
        CS, // CSNET
        CH, // CHAOS
        HS, // Hesiod
        ALL = 255 // Query for all classes
    }

    // Query or Response
    public enum Qr
    {
        /// <summary>
        /// Query = 0 and Answer = 1, matching the header QR bit.
        /// </summary>
        Query,
        Answer
    }



    // IPv4 Address
    public struct IPAddr
    {
        public Byte b1;
        public Byte b2;
        public Byte b3;
        public Byte b4;
    }

    public enum OS
    {
        XP = 1,
        Vista = 2,
        Other = 3
    }

#pragma warning restore 1591

}
