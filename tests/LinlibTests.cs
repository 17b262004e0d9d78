/*
 * Checks the wrapper's status codes for channel lifetime, configuration, bus state, master-only
 * and slave-only calls, and error-bit masking. xUnit builds a fresh instance for each test, so the
 * constructor initializes the library before every test and Dispose unloads it afterward. Channels
 * a test leaves open are dropped by that unload rather than closed.
 */
using System;
using System.Threading;
using static linlibCLSNET.Linlib;
using Xunit;

namespace linlibTests
{
    public class LinlibTests : IDisposable
    {
        public LinlibTests()
        {
            linInitializeLibrary();
        }

        public void Dispose()
        {
            linUnloadLibrary();
        }

        [Fact]
        public void StartAndStop()
        {
            // Unloads first to show that opening then fails with linERR_NOTINITIALIZED, then
            // re-initializes. The last unload leaves a stale handle that linBusOn must reject as
            // invalid, and Dispose then unloads once more.
            linUnloadLibrary();
            Assert.Equal((int)LinStatus.linERR_NOTINITIALIZED, linOpenChannel(0, LIN_MASTER));
            linInitializeLibrary();
            int handle = linOpenChannel(0, LIN_MASTER);
            Assert.True(handle >= 0);
            linUnloadLibrary();
            Assert.Equal(LinStatus.linERR_INVHANDLE, linBusOn(handle));
        }

        [Fact]
        public void OpenAndClose()
        {
            int master = linOpenChannel(0, LIN_MASTER);
            int slave = linOpenChannel(1, LIN_SLAVE);
            // Channel 0 is already held by the master handle, so opening it again is refused with
            // linERR_NO_ACCESS.
            Assert.Equal((int)LinStatus.linERR_NO_ACCESS, linOpenChannel(0, LIN_SLAVE));
            Assert.Equal(LinStatus.linOK, linClose(master));
            Assert.Equal(LinStatus.linOK, linClose(slave));
            Assert.Equal(LinStatus.linERR_INVHANDLE, linClose(slave));
        }

        [Fact]
        public void SetBitrateAndMode()
        {
            int handle = linOpenChannel(0, LIN_MASTER);
            Assert.Equal(LinStatus.linOK, linSetupLIN(handle, (uint)LIN_VARIABLE_DLC, 19200));
            Assert.Equal(LinStatus.linOK, linSetBitrate(handle, 10417));
            Assert.Equal(LinStatus.linERR_PARAM, linSetBitrate(handle, 100));
        }

        [Fact]
        public void BusOnOffAndTimer()
        {
            int handle = linOpenChannel(0, LIN_MASTER);
            Assert.Equal(LinStatus.linOK, linBusOn(handle));
            // While on the bus, bit rate changes are refused with linERR_RUNNING; after linBusOff
            // the same call succeeds.
            Assert.Equal(LinStatus.linERR_RUNNING, linSetBitrate(handle, 19200));
            ulong start = linReadTimer(handle);
            // The 20 ms sleep gives the timer time to advance between the two reads.
            Thread.Sleep(20);
            Assert.True(linReadTimer(handle) > start);
            Assert.Equal(LinStatus.linOK, linBusOff(handle));
            Assert.Equal(LinStatus.linOK, linSetBitrate(handle, 19200));
        }

        [Fact]
        public void MasterRequestWakeupSync()
        {
            int master = linOpenChannel(0, LIN_MASTER);
            int slave = linOpenChannel(1, LIN_SLAVE);
            linBusOn(master);
            Assert.Equal(LinStatus.linOK, linRequestMessage(master, 16));
            Assert.Equal(LinStatus.linOK, linWriteWakeup(master, 1, 0));
            Assert.Equal(LinStatus.linOK, linWriteSync(master, 100));
            Assert.Equal(LinStatus.linERR_MASTERONLY, linRequestMessage(slave, 16));
        }

        [Fact]
        public void SlaveDisturbedResponseAndClear()
        {
            int master = linOpenChannel(0, LIN_MASTER);
            int slave = linOpenChannel(1, LIN_SLAVE);
            Assert.Equal(LinStatus.linOK, linSetupIllegalMessage(slave, 16, (uint)LIN_MSG_DISTURB_CSUM, 0));
            Assert.Equal(LinStatus.linOK, linClearMessage(slave, 16));
            Assert.Equal(LinStatus.linERR_SLAVEONLY, linClearMessage(master, 16));
        }

        [Fact]
        public void LinErrorKeepsErrorBits()
        {
            int errors = LIN_NODATA | LIN_CSUM_ERROR | LIN_SYNCH_ERROR | LIN_BIT_ERROR;
            // LINERROR strips LIN_TX and LIN_RX and keeps only the error bits, so with no error
            // bits set the result is 0.
            Assert.Equal(errors, LINERROR(LIN_TX | LIN_RX | errors));
            Assert.Equal(0, LINERROR(LIN_TX | LIN_RX));
        }
    }
}
