// ProjectorStandIn: a stand-in for a networked projector, for tries and tests where no device can be had.
// Written from this project's own frame code (PJData CPdCommandData, PelviNex PjControl.AnaResbuff and
// PjDevice.Receive), not from a device manual, and it answers only what that code sends.
// Usage: mono ProjectorStandIn.exe <port>   TCP on 127.0.0.1; port 0 takes a free one. The first line
// printed names the port. Serves any number of connections until killed; one reply per request and
// nothing after it. The state lives as long as the process, so a set changes what a later get returns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ProjectorStandIn
{
	static class Program
	{
		// Parameters read with 'C' <code> and written with 'E' <code><value>: code -> { maximum, current }.
		static readonly Dictionary<string, int[]> s_Param = new Dictionary<string, int[]> {
			{ "00D6", new[] { 4, 0 } },			// power state, 1 = running (written by 'A' C203D6)
			{ "0001", new[] { 0xFF, 1 } },		// picture input
			{ "0002", new[] { 0xFF, 1 } },		// sound input
			{ "0003", new[] { 1, 0 } },			// sound mute
			{ "0004", new[] { 1, 0 } },			// OSD mute
			{ "0005", new[] { 12, 2 } },		// picture mode
			{ "0006", new[] { 2, 0 } },			// fan mode
			{ "0007", new[] { 4, 0 } },			// size
			{ "0008", new[] { 100, 50 } },		// brightness
			{ "0009", new[] { 100, 50 } },		// contrast
			{ "000A", new[] { 100, 50 } },		// sharpness
			{ "000B", new[] { 100, 50 } },		// black level
			{ "000C", new[] { 100, 50 } },		// hue
			{ "000D", new[] { 100, 50 } },		// colour
			{ "000E", new[] { 100, 50 } },		// colour temperature
			{ "000F", new[] { 63, 10 } },		// volume
			{ "0010", new[] { 5, 1 } },			// horizontal partitions
			{ "0011", new[] { 5, 1 } },			// vertical partitions
			{ "0012", new[] { 25, 1 } },		// position
			{ "0013", new[] { 1, 0 } },			// tile compensation
			{ "0014", new[] { 3, 1 } },			// enable; the tile-matrix commands write 2 (on) and 3 (off) here
			{ "0015", new[] { 2, 1 } },			// power lamp
			{ "0016", new[] { 1023, 0 } },		// group ID
			{ "0017", new[] { 0xFFFF, 1234 } },	// hours powered
			{ "0018", new[] { 0xFFFF, 567 } },	// hours running
			{ "0019", new[] { 0xFF, 1 } },		// display ID
			{ "001A", new[] { 3, 1 } },			// temperature sensor; a get returns that sensor's reading
		};
		static readonly int[] s_Temperature = { 0, 70, 76, 82 };	// half degrees Celsius per sensor
		const string NAME = "P461", SERIAL = "SB0012345";
		static readonly byte[] s_Mac = { 0x02, 0x00, 0x00, 0x12, 0x34, 0x56 };

		static int Main(string[] args)
		{
			int port;
			if (args.Length != 1 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: ProjectorStandIn.exe <port>");
				return 2;
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("ProjectorStandIn listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
			Console.Out.Flush();
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => Serve(client)) { IsBackground = true }.Start();
			}
		}

		static void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					NetworkStream ns = client.GetStream();
					byte[] req = new byte[4101];
					while (Fill(ns, req, 0, 7))
					{
						// [5-6] count STX..ETX, so the whole request is that + 9 bytes.
						int len;
						if (req[0] != 0x01 || !Hex(Encoding.ASCII.GetString(req, 5, 2), out len) || len < 2)
						{
							len = 0;
							while (ns.DataAvailable) ns.Read(req, 7, req.Length - 7);
						}
						else if (!Fill(ns, req, 7, len + 2))
							return;
						byte[] reply = Frame(req, Answer(req, len));
						ns.Write(reply, 0, reply.Length);
					}
				}
				catch (Exception) { }
			}
		}

		static bool Fill(NetworkStream ns, byte[] buf, int at, int count)
		{
			while (count > 0)
			{
				int n = ns.Read(buf, at, count);
				if (n <= 0) return false;
				at += n;
				count -= n;
			}
			return true;
		}

		// Reply payload. NAKs as the analysers read them: 'A' -> "BE" (-502); 'C'/'E' -> "01" unknown code (-503),
		// "02" malformed frame or refused value (-501).
		static string Answer(byte[] req, int len)
		{
			char kind = (char)req[4];
			string nak = (kind == 'A') ? "BE" : "02";
			byte sum = 0;
			for (int i = 1; i < len + 7; i++) sum ^= req[i];
			if (len < 2 || req[7] != 0x02 || req[len + 6] != 0x03 || req[len + 7] != sum || req[len + 8] != 0x0D)
				return nak;
			string body = Encoding.ASCII.GetString(req, 8, len - 2);
			int val;
			lock (s_Param)
			{
				if (kind == 'C' || kind == 'E')
				{
					int[] p;
					if (body.Length != (kind == 'C' ? 4 : 8) || !s_Param.TryGetValue(body.Substring(0, 4), out p))
						return "01";
					if (kind == 'E')
					{
						if (!Hex(body.Substring(4), out val) || val > p[0])
							return nak;
						p[1] = val;
					}
					int cur = (kind == 'C' && body == "001A") ? s_Temperature[p[1]] : p[1];
					return "00" + body.Substring(0, 4) + "00" + p[0].ToString("X4") + cur.ToString("X4");
				}
				if (kind != 'A')
					return nak;
				if (body == "0C")
					return "000C";
				if (body.Length == 10 && body.StartsWith("C203D6") && Hex(body.Substring(6), out val))
				{
					s_Param["00D6"][1] = val;
					return "00" + body;
				}
				switch (body)
				{
					case "C216": return "C316" + HexText(SERIAL);
					case "C217": return "C317" + HexText(NAME);
					case "A0": return "A1";										// no errors
					case "4D": return "4E00" + 3147.ToString("X4") + 6000.ToString("X4");	// 31.47 kHz, 60.00 Hz
					case "C21A": return "C31A" + BitConverter.ToString(s_Mac).Replace("-", "");
				}
				return nak;
			}
		}

		static bool Hex(string s, out int val)
		{
			return int.TryParse(s, NumberStyles.AllowHexSpecifier, null, out val);
		}

		static string HexText(string s)
		{
			return BitConverter.ToString(Encoding.ASCII.GetBytes(s)).Replace("-", "");
		}

		// Reply frame: request bytes 0-3, kind + 1, length of STX..ETX, STX, payload, ETX, XOR of 1..ETX, CR.
		static byte[] Frame(byte[] req, string payload)
		{
			int etx = payload.Length + 8;
			byte[] f = new byte[etx + 3];
			Array.Copy(req, f, 4);
			f[4] = (byte)(req[4] + 1);
			Encoding.ASCII.GetBytes((payload.Length + 2).ToString("X2"), 0, 2, f, 5);
			f[7] = 0x02;
			Encoding.ASCII.GetBytes(payload, 0, payload.Length, f, 8);
			f[etx] = 0x03;
			for (int i = 1; i <= etx; i++) f[etx + 1] ^= f[i];
			f[etx + 2] = 0x0D;
			return f;
		}
	}
}
