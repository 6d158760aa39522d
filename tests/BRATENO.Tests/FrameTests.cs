/*
 * Checks the program's frame parser on one fixed base-station scan frame. ScanFrame builds the
 * bytes; the first test expects CheckData's result for them and the fields and 4-byte reply that
 * AnalyseData2 fills in. The second test changes one bit of the last byte and expects CheckData to
 * give a different result.
 */
using Control.DORREVIK;
using Xunit;

namespace BRATENO.Tests
{
    /// <summary>
    /// The wireless base station's frames, as the program's own parser reads them.
    /// </summary>
    public class FrameTests
    {
        // channel 1, stocktake, barcode 6901234567892, qty 2.00, serial 1, 2024-05-17 09:30:00
        internal static byte[] ScanFrame()
        {
            // A new array is built on each call, so the wrong-sum test can alter its copy without
            // affecting any other test.
            return new byte[] { 0xFD, 0xFA, 0x01, 0x29, 0x01, 0x02, 0x0D, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x01,
                0x24, 0x05, 0x17, 0x09, 0x30, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xC8,
                0x36, 0x39, 0x30, 0x31, 0x32, 0x33, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x32, 0x04, 0x2A };
        }

        [Fact]
        public void ScanFrameIsCheckedAndReadWithItsFields()
        {
            byte[] data = ScanFrame();
            // 0x41 is the result CheckData gives for these unaltered bytes; the same frame with
            // one bit changed is expected to give 254 below.
            Assert.Equal(0x41, ClsRealTimeControl.CheckData(data, data.Length));

            byte[] ack = new byte[4];
            string barcode = "", lot = "", prod = "", exp = "", selfID = "", bill = "", optime = "", machine = "";
            double qty = 0, price = 0;
            int type = 0, channel = 0, start = 0, end = 0;
            uint serial = 0;
            // AnalyseData2 reports through ref arguments and writes its reply into ack, so ack
            // must be a 4-byte array before the call.
            Assert.True(ClsRealTimeControl.AnalyseData2(data, data.Length, false, ack, ref barcode, ref lot, ref prod, ref exp,
                ref selfID, ref bill, ref qty, ref price, ref type, ref channel, ref serial, ref optime, ref machine, ref start, ref end));
            Assert.Equal("6901234567892", barcode);
            Assert.Equal(2.0, qty);
            Assert.Equal(2, type);
            Assert.Equal(1, channel);
            Assert.Equal(1u, serial);
            // The reply starts with the same two bytes as the frame; its last two bytes differ
            // from the frame's.
            Assert.Equal(new byte[] { 0xFD, 0xFA, 0x01, 0x01 }, ack);
        }

        [Fact]
        public void FrameWithWrongSumIsRefused()
        {
            byte[] data = ScanFrame();
            // XOR with 1 flips only the lowest bit of the last byte, so that single byte is the
            // only difference from the frame that passes.
            data[data.Length - 1] ^= 1;
            Assert.Equal(254, ClsRealTimeControl.CheckData(data, data.Length));
        }
    }
}
