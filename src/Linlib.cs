/*
 * Wraps a LIN bus library as static methods on Linlib. Each method passes its arguments unchanged
 * to the Module1 function of the same name, and where a status comes back it casts the int to
 * LinStatus. The class keeps no state of its own, so the caller passes the int from linOpenChannel
 * as the handle in later calls. Flag constants and LINERROR test bits in message flags, and
 * LinMessageInfo holds per-frame timing fields.
 */
using System;
using System.Runtime.InteropServices;

namespace linlibCLSNET
{
    public class Linlib : IDisposable
    {
        /// <summary>
        /// Plain field holder. Both arrays are allocated per instance with fixed lengths, 4 for
        /// synchEdgeTime and 8 for byteTime, so code filling them must stay within those bounds.
        /// </summary>
        public class LinMessageInfo
        {
            public ulong timestamp;
            public ulong synchBreakLength;
            public ulong frameLength;
            public ulong bitrate;
            public byte checkSum;
            public byte idPar;
            public ulong[] synchEdgeTime = new ulong[4];
            public ulong[] byteTime = new ulong[8];
        }

        /// <summary>
        /// Success is zero and every error is negative, so a status can be tested with &lt; 0.
        /// Casting an int not listed here gives an unnamed LinStatus value rather than throwing.
        /// </summary>
        public enum LinStatus
        {
            linOK = 0,
            linERR_NOMSG = -1,
            linERR_NOTRUNNING = -3,
            linERR_RUNNING = -4,
            linERR_MASTERONLY = -5,
            linERR_SLAVEONLY = -6,
            linERR_PARAM = -7,
            linERR_NOTFOUND = -8,
            linERR_NOMEM = -9,
            linERR_NOCHANNELS = -10,
            linERR_TIMEOUT = -11,
            linERR_NOTINITIALIZED = -12,
            linERR_NOHANDLES = -13,
            linERR_INVHANDLE = -14,
            linERR_CANERROR = -15,
            linERR_ERRRESP = -16,
            linERR_WRONGRESP = -17,
            linERR_DRIVER = -18,
            linERR_DRIVERFAILED = -19,
            linERR_NOCARD = -20,
            linERR_LICENSE = -21,
            linERR_INTERNAL = -22,
            linERR_NO_ACCESS = -23,
            linERR_VERSION = -24
        }

        /// <summary>
        /// These are mutable static fields, not constants, so any code can change them for the
        /// whole process. Within each group the values are distinct powers of two and combine with
        /// |; for example LIN_RX | LIN_CSUM_ERROR is 18.
        /// </summary>
        public static int linINVALID_HANDLE = -1;
        public static int LIN_TX = 1;
        public static int LIN_RX = 2;
        public static int LIN_WAKEUP_FRAME = 4;
        public static int LIN_NODATA = 8;
        public static int LIN_CSUM_ERROR = 16;
        public static int LIN_PARITY_ERROR = 32;
        public static int LIN_SYNCH_ERROR = 64;
        public static int LIN_BIT_ERROR = 128;
        public static int LIN_MASTER = 1;
        public static int LIN_SLAVE = 2;
        public static int LIN_MSG_DISTURB_CSUM = 1;
        public static int LIN_MSG_DISTURB_PARITY = 2;
        public static int LIN_MSG_USE_STANDARD_PARITY = 4;
        public static int LIN_MSG_USE_ENHANCED_PARITY = 8;
        public static int LIN_ENHANCED_CHECKSUM = 1;
        public static int LIN_VARIABLE_DLC = 2;

        /// <summary>
        /// 216 is 128 + 64 + 16 + 8, so the mask keeps only LIN_BIT_ERROR, LIN_SYNCH_ERROR,
        /// LIN_CSUM_ERROR and LIN_NODATA. For flags 18 (LIN_RX | LIN_CSUM_ERROR) it returns 16, and
        /// any nonzero result means one of those bits was set.
        /// </summary>
        public static int LINERROR(int X)
        {
            return X & 216;
        }

        public static void linInitializeLibrary()
        {
            Module1.linInitializeLibrary();
        }

        /// <summary>
        /// Returns Module1's int untouched instead of a LinStatus; the other methods take that int
        /// as their handle argument.
        /// </summary>
        public static int linOpenChannel(int channel, int flags)
        {
            return Module1.linOpenChannel(channel, flags);
        }

        public static Linlib.LinStatus linClose(int handle)
        {
            return (Linlib.LinStatus)Module1.linClose(handle);
        }

        public static Linlib.LinStatus linSetBitrate(int handle, uint bps)
        {
            return (Linlib.LinStatus)Module1.linSetBitrate(handle, bps);
        }

        public static Linlib.LinStatus linBusOn(int handle)
        {
            return (Linlib.LinStatus)Module1.linBusOn(handle);
        }

        public static Linlib.LinStatus linBusOff(int handle)
        {
            return (Linlib.LinStatus)Module1.linBusOff(handle);
        }

        /// <summary>
        /// Returns the raw 64-bit value with no status cast.
        /// </summary>
        public static ulong linReadTimer(int handle)
        {
            return Module1.linReadTimer(handle);
        }

        public static Linlib.LinStatus linRequestMessage(int handle, uint id)
        {
            return (Linlib.LinStatus)Module1.linRequestMessage(handle, id);
        }

        public static Linlib.LinStatus linSetupIllegalMessage(int handle, uint id, uint cFlags, uint delay)
        {
            return (Linlib.LinStatus)Module1.linSetupIllegalMessage(handle, id, cFlags, delay);
        }

        public static Linlib.LinStatus linSetupLIN(int handle, uint lFlags, uint bps)
        {
            return (Linlib.LinStatus)Module1.linSetupLIN(handle, lFlags, bps);
        }

        public static Linlib.LinStatus linWriteWakeup(int handle, uint count, uint interval)
        {
            return (Linlib.LinStatus)Module1.linWriteWakeup(handle, count, interval);
        }

        public static Linlib.LinStatus linClearMessage(int handle, uint id)
        {
            return (Linlib.LinStatus)Module1.linClearMessage(handle, id);
        }

        public static Linlib.LinStatus linWriteSync(int handle, uint timeout)
        {
            return (Linlib.LinStatus)Module1.linWriteSync(handle, timeout);
        }

        public static void linUnloadLibrary()
        {
            Module1.linUnloadLibrary();
        }

        private void co()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Runs Dispose(true), then SuppressFinalize tells the runtime not to call a finalizer for
        /// this object. A subclass does its cleanup by overriding Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
