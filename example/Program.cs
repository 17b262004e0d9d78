/*
 * Runs both ends of a LIN link through one session and prints each step's status. Channel 0 opens
 * as master and channel 1 as slave. Both are configured and put on the bus, and master frames and
 * a slave response for identifier 16 are tried. Each handle is then taken off the bus and closed,
 * with library initialization first and unload last around every other call.
 */
using System;
using linlibCLSNET;

namespace linlibExample
{
    internal class Program
    {
        private static void Main()
        {
            Linlib.linInitializeLibrary();
            int master = Linlib.linOpenChannel(0, Linlib.LIN_MASTER);
            int slave = Linlib.linOpenChannel(1, Linlib.LIN_SLAVE);
            Console.WriteLine("handles: " + master + ", " + slave);
            Show("setup LIN", Linlib.linSetupLIN(master, (uint)Linlib.LIN_ENHANCED_CHECKSUM, 19200));
            Show("bit rate", Linlib.linSetBitrate(slave, 19200));
            // Runs before linBusOn, so the printed status shows how a request behaves on a channel
            // that is not yet on the bus.
            Show("request before bus on", Linlib.linRequestMessage(master, 16));
            Show("bus on", Linlib.linBusOn(master));
            Show("bus on", Linlib.linBusOn(slave));
            Show("disturbed response", Linlib.linSetupIllegalMessage(slave, 16, (uint)Linlib.LIN_MSG_DISTURB_CSUM, 0));
            Show("clear message", Linlib.linClearMessage(slave, 16));
            Show("request", Linlib.linRequestMessage(master, 16));
            Show("wakeup", Linlib.linWriteWakeup(master, 1, 0));
            Show("sync", Linlib.linWriteSync(master, 100));
            Console.WriteLine("timer: " + Linlib.linReadTimer(master));
            Console.WriteLine("LINERROR: " + Linlib.LINERROR(Linlib.LIN_RX | Linlib.LIN_CSUM_ERROR));
            foreach (int handle in new[] { master, slave })
            {
                Show("bus off", Linlib.linBusOff(handle));
                Show("close", Linlib.linClose(handle));
            }
            Linlib.linUnloadLibrary();
        }

        private static void Show(string step, Linlib.LinStatus status)
        {
            Console.WriteLine(step + ": " + status);
        }
    }
}
