/*
 * Checks PjControl.SendCommand over TCP against a small server inside the test. A background
 * thread accepts one client and answers three requests, one per read, with frames built by Reply:
 * a correct one, one with a broken XOR sum, and one with another payload. For each, the test
 * checks the return code and the reported length or LastError.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PelviNex;
using Xunit;

namespace PcCtlUtPro4.Tests
{
    public class PelviNexTests
    {
        // A reply frame as AnaResbuff reads it: echo of bytes 0-3, kind, length of STX..ETX in hex, STX, payload, ETX, XOR sum, CR.
        static byte[] Reply(byte[] req, byte kind, string payload, bool badSum)
        {
            string body = "\x02" + payload + "\x03";
            // Nine bytes besides the body: four echoed, kind, two length digits, sum and CR;
            // payload 00A gives a 5-byte body, written as 05, and a 14-byte frame with the sum at
            // 12 and CR at 13.
            byte[] f = new byte[body.Length + 9];
            f[0] = req[0]; f[1] = req[1]; f[2] = req[2]; f[3] = req[3]; f[4] = kind;
            Encoding.ASCII.GetBytes(body.Length.ToString("X2"), 0, 2, f, 5);
            Encoding.ASCII.GetBytes(body, 0, body.Length, f, 7);
            byte sum = 0;
            // The sum covers byte 1 through ETX and leaves out byte 0.
            for (int i = 1; i < body.Length + 7; i++) sum ^= f[i];
            // badSum inverts every bit, so the check must fail.
            f[body.Length + 7] = (byte)(badSum ? sum ^ 0xFF : sum);
            f[body.Length + 8] = 13;
            return f;
        }

        [Fact]
        public unsafe void SendCommandOverTcpChecksReplies()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            byte[] req = { 0x01, 0x30, 0x41, 0x30, 67, 0x30, 0x32, 0x02, 0x33, 0x03, 0x00, 0x0D };
            byte[][] replies = {
                Reply(req, 68, "00A", false),
                Reply(req, 68, "00A", true),
                Reply(req, 68, "01", false),
            };
            Thread server = new Thread(() => {
                using (TcpClient c = listener.AcceptTcpClient())
                {
                    NetworkStream ns = c.GetStream();
                    byte[] buf = new byte[64];
                    foreach (byte[] r in replies)
                    {
                        // One read per request, taking each request to arrive whole in one read.
                        ns.Read(buf, 0, buf.Length);
                        ns.Write(r, 0, r.Length);
                    }
                    // Keeps the socket open briefly after the last reply so the client reads it
                    // before the connection closes.
                    Thread.Sleep(500);
                }
            });
            server.Start();

            PjManager manager = new PjManager();
            PjControl control = null;
            Assert.Equal(PjManager.ERROR_CODE.EC_NONE, manager.Connect(0, DeviceType.LAN_DEV, "127.0.0.1", port.ToString(), true, ref control));
            byte[] rcv = new byte[4101];
            int len = 0;

            // The pointer to len is why the test is unsafe; on success len is the whole frame's
            // length, and byte 10 is the third payload character, after STX at 7.
            Assert.Equal(0, control.SendCommand(req, req.Length, rcv, &len, 3000));
            Assert.Equal(replies[0].Length, len);
            Assert.Equal((byte)'A', rcv[10]);

            // The broken sum returns RECEIVEDCMDERROR and leaves len at 0.
            Assert.Equal((int)PjException.ErrorCode.RECEIVEDCMDERROR, control.SendCommand(req, req.Length, rcv, &len, 3000));
            Assert.Equal(0, len);

            // The third reply yields PDRESULTNOTSUPPORTED, which is also kept as LastError.
            Assert.Equal((int)PjException.ErrorCode.PDRESULTNOTSUPPORTED, control.SendCommand(req, req.Length, rcv, &len, 3000));
            Assert.Equal(PjException.ErrorCode.PDRESULTNOTSUPPORTED, control.LastError.Code);

            control.Dispose();
            server.Join();
            listener.Stop();
        }
    }
}
