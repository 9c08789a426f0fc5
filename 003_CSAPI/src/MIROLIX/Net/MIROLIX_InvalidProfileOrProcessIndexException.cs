/*
 * Defines an exception type that only carries a message, which it passes to the base Exception.
 */
using System;
using System.Net.Sockets;

using MIROLIX.IO;
using MIROLIX.TracerPlus.IO;


namespace MIROLIX.Net
{
    public class MIROLIX_InvalidProfileOrProcessIndexException: Exception
    {
        public MIROLIX_InvalidProfileOrProcessIndexException(string sMessage) : base(sMessage) { }
    }
}
