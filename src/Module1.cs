/*
 * Declares the native linlib entry points through P/Invoke, and the runtime resolves the library
 * name to the platform's file on first call. Handles are plain ints and status results come back
 * as raw ints. The uint and ulong parameters cross as unsigned 32- and 64-bit values.
 */
using System.Runtime.InteropServices;

namespace linlibCLSNET
{
    internal static class Module1
    {
        [DllImport("linlib")]
        public static extern void linInitializeLibrary();

        [DllImport("linlib")]
        public static extern int linOpenChannel(int channel, int flags);

        [DllImport("linlib")]
        public static extern int linClose(int handle);

        [DllImport("linlib")]
        public static extern int linSetBitrate(int handle, uint bps);

        [DllImport("linlib")]
        public static extern int linBusOn(int handle);

        [DllImport("linlib")]
        public static extern int linBusOff(int handle);

        /// <summary>
        /// Returns the channel's timer as a 64-bit value; the tests expect it to increase while the
        /// channel is on the bus.
        /// </summary>
        [DllImport("linlib")]
        public static extern ulong linReadTimer(int handle);

        [DllImport("linlib")]
        public static extern int linRequestMessage(int handle, uint id);

        [DllImport("linlib")]
        public static extern int linSetupIllegalMessage(int handle, uint id, uint cFlags, uint delay);

        [DllImport("linlib")]
        public static extern int linSetupLIN(int handle, uint lFlags, uint bps);

        [DllImport("linlib")]
        public static extern int linWriteWakeup(int handle, uint count, uint interval);

        [DllImport("linlib")]
        public static extern int linClearMessage(int handle, uint id);

        [DllImport("linlib")]
        public static extern int linWriteSync(int handle, ulong timeout);

        [DllImport("linlib")]
        public static extern void linUnloadLibrary();
    }
}
