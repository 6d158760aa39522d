/*
 * Static helpers that check, decode and build byte frames exchanged with a device, with no shared
 * state between calls. CheckData sorts a received frame by its leading bytes and, for 253/250
 * frames, verifies a 16-bit sum; the AnalyseData and AnalyseQueryData methods then read fixed
 * offsets and length-prefixed strings into ref parameters and write a reply header into the
 * caller's SendData. The ReturnGoodsInfo and ReturnLotInfo2 methods go the other way: they
 * serialise a record into a caller-owned buffer from a start index and return the next free index,
 * so calls can be chained to pack several records. Callers must size every buffer, since no method
 * checks bounds before writing.
 */
using System;
using System.Text;
using Boundary.EAI;
using Control.STK;
namespace Control.DORREVIK
{
	/// <summary>
	/// All members are static and use nothing from the base class, so they can be called without an
	/// instance.
	/// </summary>
	public class ClsRealTimeControl:ClsCOMMonitorControl
	{
		/// <summary>
		/// Returns a code chosen by the frame's header. 245 means too short or an unrecognised
		/// header, and 254 means a failed checksum. Other values are derived from the frame: 128
		/// XOR data[2] for 1/x/3 or 1/x/147 frames, data[2] itself for a valid 253/252 echo, and 64
		/// XOR data[4] for a checked 253/250 frame.
		/// </summary>
		public static int CheckData(byte[] data, int nBytesCount)
		{
			int num;
			// Indexing stops at data[2] in this branch, so a 3-byte minimum is enough to reach the
			// first checks.
			if (nBytesCount < 3)
			{
				num = 245;
			}
			else
			{
				if (data[0] == 1 && (data[2] == 3 || data[2] == 147))
				{
					byte b;
					// 128 XOR 3 gives 131 and 128 XOR 147 gives 19, so the two accepted values of
					// data[2] map to distinct codes.
					num = (int)(b = 128);
					num ^= (int)data[2];
				}
				else if (data[0] == 253)
				{
					int num2 = (int)data[1];
					if (num2 != 250)
					{
						if (num2 == 252)
						{
							// Accepts only the six command bytes checked there, which include the
							// 255 and 0 written by GetOpenCode and GetCloseCode; the code returned
							// is that command byte itself.
							if (ClsRealTimeControl.MemoryCompare433MRespond(data, nBytesCount))
							{
								num = (int)data[2];
							}
							else
							{
								num = 245;
							}
						}
						else
						{
							num = 245;
						}
					}
					else
					{
						int num3;
						// A 253/250 frame needs at least 8 bytes before data[4] is read, and only
						// command values 1–4 and 17–20 are accepted.
						if (nBytesCount < 8 || (1 != data[4] && 2 != data[4] && 3 != data[4] && 4 != data[4] && 17 != data[4] && 18 != data[4] && 19 != data[4] && 20 != data[4] && 2 != data[4]))
						{
							num = 245;
						}
						else
						{
							// The checksum covers bytes 2 up to data[3]-1. It is stored big-endian
							// at data[3] and data[3]+1; an index whose checksum bytes lie past
							// nBytesCount fails the check. Example: if those bytes sum to 700,
							// the stored pair must be 2,188.
							int num4 = 2;
							byte b2 = data[num4 + 1];
							// The stored sum sits at data[b2] and data[b2+1], so both indices must
							// be below nBytesCount. When data[3] is less than 2 the loop adds
							// nothing and the stored bytes must both be zero.
							if ((int)b2 + 1 >= nBytesCount)
							{
								return 254;
							}
							byte b3 = data[(int)b2];
							byte b4 = data[b2 + 1];
							long num5 = 0L;
							for (int i = num4; i < (int)b2; i++)
							{
								num5 += (long)((int)data[i]);
							}
							byte b5 = (byte)(num5 % 65536L / 256L);
							byte b6 = (byte)(num5 % 65536L % 256L);
							if (b3 != b5 || b4 != b6)
							{
								num3 = 254;
							}
							else
							{
								byte b;
								num3 = (int)(b = 64);
								// After a good sum, the code is 64 XOR the command byte: 1 gives
								// 65, 4 gives 68, 17 gives 81 and 20 gives 84.
								num3 ^= (int)data[4];
							}
							num = num3;
						}
					}
				}
				else
				{
					num = 245;
				}
			}
			return num;
		}
		/// <summary>
		/// Requires at least 3 bytes, 253 and 252 in the first two, and a third byte of 255 or 0 to
		/// 4.
		/// </summary>
		public static bool MemoryCompare433MRespond(byte[] b2, int length)
		{
			return length >= 3 && (b2[0] == 253 && b2[1] == 252 && (b2[2] == 255 || b2[2] == 0 || b2[2] == 1 || b2[2] == 2 || b2[2] == 3 || b2[2] == 4));
		}
		/// <summary>
		/// Writes only the first three bytes, so SendData must hold at least 3. This frame is the
		/// kind MemoryCompare433MRespond accepts.
		/// </summary>
		public static void GetOpenCode(byte[] SendData)
		{
			SendData[0] = 253;
			SendData[1] = 252;
			SendData[2] = 255;
		}
		/// <summary>
		/// Same 253/252 header as GetOpenCode, with 0 as the third byte instead of 255.
		/// </summary>
		public static void GetCloseCode(byte[] SendData)
		{
			SendData[0] = 253;
			SendData[1] = 252;
			SendData[2] = 0;
		}
		/// <summary>
		/// Returns false when the header length byte doesn't match the field lengths, or when any
		/// read runs past the array, since the exception is logged and swallowed. On a false return
		/// the ref outputs other than nSerial are left unchanged. nBytesCount is not consulted, so
		/// all bounds rely on the catch.
		/// </summary>
		public static bool AnalyseData(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref double qty, ref double price, ref int nType, ref int nChannel, ref uint nSerial, ref string cOPTime)
		{
			bool result;
			try
			{
				int num;
				// The USB form is shifted one byte. The channel is read at data[3] instead of
				// data[2], the length byte at data[1] instead of data[3], and the field block
				// starts at index 4 instead of 5.
				if (isUSBUPLoad)
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
				int num2 = (int)data[2 + num];
				if (isUSBUPLoad)
				{
					num = -2;
				}
				else
				{
					num = 0;
				}
				byte b = data[3 + num];
				int num3 = 0;
				int num4 = 0;
				int num5 = 0;
				if (isUSBUPLoad)
				{
					num = -1;
				}
				else
				{
					num = 0;
				}
				nSerial = 0u;
				int num7 = 5 + num;
				byte b2 = data[num7];
				byte b3 = b2;
				// Only the low nibble of the first field byte is the record type; the upper bits
				// are dropped.
				b3 = (byte)(b3 & 15);
				num7++;
				byte b4 = data[num7];
				// The three length bytes are masked so the barcode length is at most 63 and the
				// selfID and lot lengths at most 31. The strings follow later in the order
				// barcode, selfID, lot.
				b4 = (byte)(b4 & 63);
				num3 = (int)b4;
				num7++;
				b4 = data[num7];
				b4 = (byte)(b4 & 31);
				num5 = (int)b4;
				num7++;
				b4 = data[num7];
				b4 = (byte)(b4 & 31);
				num4 = (int)b4;
				num7++;
				// The 253/250/channel/1 reply is filled before the length check, so the caller
				// gets it even when the method returns false.
				SendData[0] = 253;
				SendData[1] = 250;
				SendData[2] = (byte)num2;
				SendData[3] = 1;
				// The length byte must equal a fixed overhead plus the three string lengths. For
				// example, a 13-byte barcode, no selfID and a 5-byte lot need 43 in the normal
				// form or 40 in the USB form.
				if (((int)b != 25 + num3 + num4 + num5 && !isUSBUPLoad) || ((int)b != 22 + num3 + num4 + num5 && isUSBUPLoad))
				{
					result = false;
				}
				else
				{
					// The serial is two bytes, high byte first.
					nSerial = (uint)(data[num7] * 256 + (int)data[num7 + 1]);
					num7 += 2;
					// Each time byte is printed as two hex digits, so byte 0x12 gives "12". The
					// fields therefore carry decimal digits in their nibbles, and "20" is prefixed
					// to the year byte.
					string text = "20" + data[num7].ToString("X2") + "-" + data[num7 + 1].ToString("X2") + "-" + data[num7 + 2].ToString("X2") + " " + data[num7 + 3].ToString("X2") + ":" + data[num7 + 4].ToString("X2") + ":" + data[num7 + 5].ToString("X2");
					num7 += 6;
					// Four bytes are read high byte first and divided by 100, so 00 00 04 D2 gives
					// 1234 and then 12.34. This first value becomes price and the next one qty.
					double num8 = (double)(data[num7] * 256 * 256 * 256 + data[num7 + 1] * 256 * 256 + data[num7 + 2] * 256 + data[num7 + 3]);
					num8 /= 100.0;
					num7 += 4;
					double num9 = (double)(data[num7] * 256 * 256 * 256 + data[num7 + 1] * 256 * 256 + data[num7 + 2] * 256 + data[num7 + 3]);
					num9 /= 100.0;
					num7 += 4;
					Encoding uTF = Encoding.UTF8;
					if (num3 > 0)
					{
						// String fields are decoded as UTF-8 and trimmed. A zero length yields an
						// empty string without moving the read position.
						barcode = uTF.GetString(data, num7, num3);
						barcode = barcode.Trim();
						num7 += num3;
					}
					else
					{
						barcode = string.Empty;
					}
					if (num5 > 0)
					{
						selfID = uTF.GetString(data, num7, num5);
						selfID = selfID.Trim();
						num7 += num5;
					}
					else
					{
						selfID = string.Empty;
					}
					if (num4 > 0)
					{
						lotno = uTF.GetString(data, num7, num4);
						lotno = lotno.Trim();
						num7 += num4;
					}
					else
					{
						lotno = string.Empty;
					}
					nType = (int)b3;
					qty = num9;
					price = num8;
					nChannel = num2;
					cOPTime = text;
					result = true;
				}
			}
			catch (Exception e)
			{
				ClsFormInfo.LogError(e);
				result = false;
			}
			return result;
		}
		/// <summary>
		/// A wider record than AnalyseData, using the same USB offset shifts. It has no length-byte
		/// check, so it returns true whenever every read stays inside the array; an index error is
		/// logged and gives false.
		/// </summary>
		public static bool AnalyseData2(byte[] data, int nBytesCount, bool isUSBUPLoad, byte[] SendData, ref string barcode, ref string lotno, ref string productDate, ref string expireDate, ref string selfID, ref string BillNo, ref double qty, ref double price, ref int nType, ref int nChannel, ref uint nSerial, ref string cOPTime, ref string cmachine, ref int nStartFlag, ref int nEndFlag)
		{
			bool result;
			try
			{
				int num;
				if (isUSBUPLoad)
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
				int num2 = (int)data[2 + num];
				if (isUSBUPLoad)
				{
					num = -2;
				}
				else
				{
					num = 0;
				}
				byte b = data[3 + num];
				int num3 = 0;
				int num4 = 0;
				int num5 = 0;
				int num6 = 0;
				int num7 = 0;
				if (isUSBUPLoad)
				{
					num = -1;
				}
				else
				{
					num = 0;
				}
				nSerial = 0u;
				int num9 = 5 + num;
				byte b2 = data[num9];
				byte b3 = b2;
				b3 = (byte)(b3 & 15);
				num9++;
				// The barcode length uses the whole byte (up to 255), while the selfID, lot and
				// bill lengths are masked to 63 and the machine length is unmasked.
				b2 = data[num9];
				num3 = (int)b2;
				num9++;
				b2 = data[num9];
				b2 = (byte)(b2 & 63);
				num5 = (int)b2;
				num9++;
				b2 = data[num9];
				b2 = (byte)(b2 & 63);
				num4 = (int)b2;
				num9++;
				b2 = data[num9];
				b2 = (byte)(b2 & 63);
				num6 = (int)b2;
				num9++;
				b2 = data[num9];
				num7 = (int)b2;
				num9++;
				b2 = data[num9];
				// The flag byte is split into nibbles without shifting, so byte 0x35 gives
				// nStartFlag 48 (0x30) and nEndFlag 5.
				b2 = (byte)(b2 & 240);
				nStartFlag = (int)b2;
				b2 = data[num9];
				b2 = (byte)(b2 & 15);
				nEndFlag = (int)b2;
				num9++;
				SendData[0] = 253;
				SendData[1] = 250;
				SendData[2] = (byte)num2;
				SendData[3] = 1;
				nSerial = (uint)(data[num9] * 256 + (int)data[num9 + 1]);
				num9 += 2;
				string text = "20" + data[num9].ToString("X2") + "-" + data[num9 + 1].ToString("X2") + "-" + data[num9 + 2].ToString("X2") + " " + data[num9 + 3].ToString("X2") + ":" + data[num9 + 4].ToString("X2") + ":" + data[num9 + 5].ToString("X2");
				num9 += 6;
				double num10 = (double)(data[num9] * 256 * 256 * 256 + data[num9 + 1] * 256 * 256 + data[num9 + 2] * 256 + data[num9 + 3]);
				num10 /= 100.0;
				num9 += 4;
				double num11 = (double)(data[num9] * 256 * 256 * 256 + data[num9 + 1] * 256 * 256 + data[num9 + 2] * 256 + data[num9 + 3]);
				num11 /= 100.0;
				num9 += 4;
				// Strings here use the system default code page rather than UTF-8, so the same
				// bytes can decode differently from AnalyseData.
				Encoding @default = Encoding.Default;
				if (num3 > 0)
				{
					barcode = @default.GetString(data, num9, num3);
					barcode = barcode.Trim();
					num9 += num3;
				}
				else
				{
					barcode = string.Empty;
				}
				if (num5 > 0)
				{
					selfID = @default.GetString(data, num9, num5);
					selfID = selfID.Trim();
					num9 += num5;
				}
				else
				{
					selfID = string.Empty;
				}
				productDate = string.Empty;
				expireDate = string.Empty;
				if (num4 > 0)
				{
					lotno = @default.GetString(data, num9, num4);
					lotno = lotno.Trim();
					// The lot field is tab-separated into lot, product date and expire date.
					string[] array = lotno.Split(new char[]
					{
						'\t'
					});
					lotno = string.Empty;
					// Trim has already stripped a leading tab, so the raw first byte is tested
					// instead. With a leading tab, "\tA\tB" splits to ["A","B"], which become
					// productDate and expireDate with an empty lot. Without it, "L\tA\tB" gives
					// lot L, productDate A and expireDate B.
					if (data[num9] == 9)
					{
						if (array.Length > 0)
						{
							productDate = array[0];
						}
						if (array.Length > 1)
						{
							expireDate = array[1];
						}
					}
					else
					{
						if (array.Length > 0)
						{
							lotno = array[0];
						}
						if (array.Length > 1)
						{
							productDate = array[1];
						}
						if (array.Length > 2)
						{
							expireDate = array[2];
						}
					}
					// The position advances by the raw field length whatever the split produced,
					// so the next fields stay aligned.
					num9 += num4;
				}
				else
				{
					lotno = string.Empty;
				}
				if (num6 > 0)
				{
					BillNo = @default.GetString(data, num9, num6);
					BillNo = BillNo.Trim();
					num9 += num6;
				}
				else
				{
					BillNo = string.Empty;
				}
				if (num7 > 0)
				{
					cmachine = @default.GetString(data, num9, num7);
					cmachine = cmachine.Trim();
					num9 += num7;
				}
				else
				{
					cmachine = string.Empty;
				}
				nType = (int)b3;
				qty = num11;
				price = num10;
				nChannel = num2;
				cOPTime = text;
				result = true;
			}
			catch (Exception e)
			{
				ClsFormInfo.LogError(e);
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Packs a goods record at start and returns the index just past it. Two length slots are
		/// reserved first and backfilled with byte counts once the strings are encoded. Amounts are
		/// scaled by 100 and rounded by Convert.ToInt32, so 2.5 becomes 250.
		/// </summary>
		public static int ReturnGoodsInfo(byte[] data, int start, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice)
		{
			int num = start;
			int num2 = 0;
			num2 = strgoodname.Length + strspec.Length;
			// This slot first holds the combined character count only as a marker. It stays 0 when
			// name and spec are both empty, and otherwise it is rewritten at the end of the
			// name/spec block.
			data[num] = (byte)num2;
			int num3 = num;
			num++;
			data[num] = (byte)strunit.Length;
			int num4 = num;
			num++;
			int value = Convert.ToInt32(inprice * 100.0);
			byte[] bytes = BitConverter.GetBytes(value);
			// Writing bytes[3] first puts the value most-significant byte first on a little-endian
			// host, matching the order the AnalyseData methods read.
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(outprice * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(stockqty * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			if (num2 > 0)
			{
				bytes = Encoding.Default.GetBytes(strgoodname);
				// The name is capped at 30 encoded bytes. A multi-byte character can be cut at the
				// boundary.
				if (bytes.Length > 30)
				{
					for (int i = 0; i < 30; i++)
					{
						data[num + i] = bytes[i];
					}
					num2 = 30;
					num += 30;
				}
				else
				{
					for (int j = 0; j < bytes.Length; j++)
					{
						data[num + j] = bytes[j];
					}
					num2 = bytes.Length;
					num += bytes.Length;
				}
				// Name and spec are joined by a space and a byte 7 and followed by a 0 terminator.
				// The slot counts the name, both separators, the spec and the terminator: a 4-byte
				// name with a 3-byte spec gives 10.
				data[num] = 32;
				num++;
				num2++;
				data[num] = 7;
				num++;
				num2++;
				bytes = Encoding.Default.GetBytes(strspec);
				for (int k = 0; k < bytes.Length; k++)
				{
					data[num + k] = bytes[k];
				}
				num2 += bytes.Length;
				num += bytes.Length;
				data[num3] = (byte)(num2 + 1);
				data[num] = 0;
				num++;
			}
			// The unit slot becomes its byte count plus 1 for the terminator; an empty unit leaves
			// the slot at 0 and writes nothing.
			if (strunit.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strunit);
				data[num4] = (byte)(bytes.Length + 1);
				for (int l = 0; l < bytes.Length; l++)
				{
					data[num + l] = bytes[l];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			return num;
		}
		/// <summary>
		/// Header of five bytes (code, barcode, name, spec+unit lengths, then lot count), followed
		/// by three amounts. The strings come after, in that same order, each ending in a 0 byte.
		/// Each length slot is backfilled as encoded bytes plus 1.
		/// </summary>
		public static int ReturnGoodsInfo2(byte[] data, int start, string strbm, string strbarcode, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice, int lotcount)
		{
			int num = start;
			int num2 = 0;
			data[num] = (byte)strbm.Length;
			int num3 = num;
			num++;
			data[num] = (byte)strbarcode.Length;
			int num4 = num;
			num++;
			data[num] = (byte)strgoodname.Length;
			int num5 = num;
			num++;
			num2 = strspec.Length + strunit.Length;
			data[num] = (byte)num2;
			int num6 = num;
			num++;
			data[num] = (byte)lotcount;
			num++;
			int value = Convert.ToInt32(inprice * 100.0);
			byte[] bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(outprice * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(stockqty * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			if (strbm.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strbm);
				data[num3] = (byte)(bytes.Length + 1);
				for (int i = 0; i < bytes.Length; i++)
				{
					data[num + i] = bytes[i];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			if (strbarcode.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strbarcode);
				data[num4] = (byte)(bytes.Length + 1);
				for (int j = 0; j < bytes.Length; j++)
				{
					data[num + j] = bytes[j];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			if (strgoodname.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strgoodname);
				if (bytes.Length > 30)
				{
					for (int k = 0; k < 30; k++)
					{
						data[num + k] = bytes[k];
					}
					// 31 is the 30-byte cap plus the terminator.
					data[num5] = 31;
					num += 30;
				}
				else
				{
					for (int l = 0; l < bytes.Length; l++)
					{
						data[num + l] = bytes[l];
					}
					data[num5] = (byte)(bytes.Length + 1);
					num += bytes.Length;
				}
				data[num] = 0;
				num++;
			}
			// Spec and unit share one slot and are joined by a tab. A 3-byte spec and 2-byte unit
			// give 3 + 1 + 2 + 1 = 7 after the final write to that slot.
			if (num2 > 0)
			{
				bytes = Encoding.Default.GetBytes(strspec);
				for (int m = 0; m < bytes.Length; m++)
				{
					data[num + m] = bytes[m];
				}
				num2 = bytes.Length;
				num += bytes.Length;
				data[num] = 9;
				num++;
				num2++;
				bytes = Encoding.Default.GetBytes(strunit);
				data[num6] = (byte)(bytes.Length + 1);
				for (int n = 0; n < bytes.Length; n++)
				{
					data[num + n] = bytes[n];
				}
				num2 += bytes.Length;
				num += bytes.Length;
				data[num6] = (byte)(num2 + 1);
				data[num] = 0;
				num++;
			}
			return num;
		}
		/// <summary>
		/// Like ReturnGoodsInfo2, with a second outgoing amount placed before stock quantity, and
		/// the barcode written before the code string. The lotmanage value is added into the code's
		/// length slot.
		/// </summary>
		public static int ReturnGoodsInfo3(byte[] data, int start, string strbm, string strbarcode, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice, double outprice2, int lotcount, int lotmanage)
		{
			int num = start;
			int num2 = 0;
			// The slot holds lotmanage plus the length, truncated to a byte. With lotmanage 1 and
			// a 5-byte code, the later rewrite gives 1 + 5 + 1 = 7, and an empty code leaves 1.
			data[num] = (byte)(lotmanage + strbm.Length);
			int num3 = num;
			num++;
			data[num] = (byte)strbarcode.Length;
			int num4 = num;
			num++;
			data[num] = (byte)strgoodname.Length;
			int num5 = num;
			num++;
			num2 = strspec.Length + strunit.Length;
			data[num] = (byte)num2;
			int num6 = num;
			num++;
			data[num] = (byte)lotcount;
			num++;
			int value = Convert.ToInt32(inprice * 100.0);
			byte[] bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(outprice * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(outprice2 * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(stockqty * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			if (strbarcode.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strbarcode);
				data[num4] = (byte)(bytes.Length + 1);
				for (int i = 0; i < bytes.Length; i++)
				{
					data[num + i] = bytes[i];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			if (strbm.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strbm);
				data[num3] = (byte)(lotmanage + bytes.Length + 1);
				for (int j = 0; j < bytes.Length; j++)
				{
					data[num + j] = bytes[j];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			if (strgoodname.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strgoodname);
				if (bytes.Length > 30)
				{
					for (int k = 0; k < 30; k++)
					{
						data[num + k] = bytes[k];
					}
					data[num5] = 31;
					num += 30;
				}
				else
				{
					for (int l = 0; l < bytes.Length; l++)
					{
						data[num + l] = bytes[l];
					}
					data[num5] = (byte)(bytes.Length + 1);
					num += bytes.Length;
				}
				data[num] = 0;
				num++;
			}
			if (num2 > 0)
			{
				bytes = Encoding.Default.GetBytes(strspec);
				for (int m = 0; m < bytes.Length; m++)
				{
					data[num + m] = bytes[m];
				}
				num2 = bytes.Length;
				num += bytes.Length;
				data[num] = 9;
				num++;
				num2++;
				bytes = Encoding.Default.GetBytes(strunit);
				data[num6] = (byte)(bytes.Length + 1);
				for (int n = 0; n < bytes.Length; n++)
				{
					data[num + n] = bytes[n];
				}
				num2 += bytes.Length;
				num += bytes.Length;
				data[num6] = (byte)(num2 + 1);
				data[num] = 0;
				num++;
			}
			return num;
		}
		/// <summary>
		/// Seven length slots, one for each string, are reserved up front. Each string is then
		/// written with a 0 terminator, in the order barcode, code, name, spec, unit, area, remark,
		/// and its slot is backfilled with bytes plus 1. Empty strings keep their slot at 0 and add
		/// no bytes.
		/// </summary>
		public static int ReturnGoodsInfo4(byte[] data, int start, string strbm, string strbarcode, string strgoodname, string strspec, string strunit, double stockqty, double inprice, double outprice, double outprice2, string strprodarea, string strRemark, int lotcount, int lotmanage)
		{
			int num = start;
			data[num] = (byte)(lotmanage + strbm.Length);
			int num2 = num;
			num++;
			data[num] = (byte)strbarcode.Length;
			int num3 = num;
			num++;
			data[num] = (byte)strgoodname.Length;
			int num4 = num;
			num++;
			data[num] = (byte)strspec.Length;
			int num5 = num;
			num++;
			data[num] = (byte)strunit.Length;
			int num6 = num;
			num++;
			data[num] = (byte)strprodarea.Length;
			int num7 = num;
			num++;
			data[num] = (byte)strRemark.Length;
			int num8 = num;
			num++;
			// The index moves one extra byte past the last slot, so the byte before the first
			// amount is left as the buffer already held it.
			num++;
			int value = Convert.ToInt32(inprice * 100.0);
			byte[] bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(outprice * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(outprice2 * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			value = Convert.ToInt32(stockqty * 100.0);
			bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			if (strbarcode.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strbarcode);
				data[num3] = (byte)(bytes.Length + 1);
				for (int i = 0; i < bytes.Length; i++)
				{
					data[num + i] = bytes[i];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			if (strbm.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strbm);
				data[num2] = (byte)(lotmanage + bytes.Length + 1);
				for (int j = 0; j < bytes.Length; j++)
				{
					data[num + j] = bytes[j];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			if (strgoodname.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strgoodname);
				if (bytes.Length > 30)
				{
					for (int k = 0; k < 30; k++)
					{
						data[num + k] = bytes[k];
					}
					data[num4] = 31;
					num += 30;
				}
				else
				{
					for (int l = 0; l < bytes.Length; l++)
					{
						data[num + l] = bytes[l];
					}
					data[num4] = (byte)(bytes.Length + 1);
					num += bytes.Length;
				}
				data[num] = 0;
				num++;
			}
			if (strspec.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strspec);
				data[num5] = (byte)(bytes.Length + 1);
				for (int m = 0; m < bytes.Length; m++)
				{
					data[num + m] = bytes[m];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			if (strunit.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strunit);
				data[num6] = (byte)(bytes.Length + 1);
				for (int n = 0; n < bytes.Length; n++)
				{
					data[num + n] = bytes[n];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			if (strprodarea.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strprodarea);
				data[num7] = (byte)(bytes.Length + 1);
				for (int num9 = 0; num9 < bytes.Length; num9++)
				{
					data[num + num9] = bytes[num9];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			if (strRemark.Length > 0)
			{
				bytes = Encoding.Default.GetBytes(strRemark);
				data[num8] = (byte)(bytes.Length + 1);
				for (int num10 = 0; num10 < bytes.Length; num10++)
				{
					data[num + num10] = bytes[num10];
				}
				num += bytes.Length;
				data[num] = 0;
				num++;
			}
			return num;
		}
		/// <summary>
		/// Writes a lot record as a length slot and a 4-byte stock quantity, then lot, tab, product
		/// date, tab, expire date. This is the tab layout AnalyseData2 splits when reading a lot
		/// field. No terminator is written, and the slot counts both tabs: a 3-byte lot with empty
		/// dates gives 5.
		/// </summary>
		public static int ReturnLotInfo2(byte[] data, int start, string strLot, string strProductDate, string strExpireDate, double stockqty)
		{
			int num = start;
			Encoding @default = Encoding.Default;
			data[num] = (byte)strLot.Length;
			int num2 = num;
			num++;
			int value = Convert.ToInt32(stockqty * 100.0);
			byte[] bytes = BitConverter.GetBytes(value);
			data[num] = bytes[3];
			data[num + 1] = bytes[2];
			data[num + 2] = bytes[1];
			data[num + 3] = bytes[0];
			num += 4;
			bytes = @default.GetBytes(strLot);
			for (int i = 0; i < bytes.Length; i++)
			{
				data[num + i] = bytes[i];
			}
			int num3 = bytes.Length;
			num += bytes.Length;
			data[num] = 9;
			num++;
			num3++;
			bytes = @default.GetBytes(strProductDate);
			if (bytes.Length > 0)
			{
				for (int j = 0; j < bytes.Length; j++)
				{
					data[num + j] = bytes[j];
				}
				num3 += bytes.Length;
				num += bytes.Length;
			}
			data[num] = 9;
			num++;
			num3++;
			bytes = @default.GetBytes(strExpireDate);
			if (bytes.Length > 0)
			{
				for (int k = 0; k < bytes.Length; k++)
				{
					data[num + k] = bytes[k];
				}
				num3 += bytes.Length;
				num += bytes.Length;
			}
			// The total is truncated to a byte, so records over 255 bytes wrap in the slot while
			// the returned index still counts every byte.
			data[num2] = (byte)num3;
			return num;
		}
		/// <summary>
		/// Decodes a query frame whose kind is in data[5]. It returns 4 on success, -2 for an
		/// unsupported kind before nType or nDataType are set, and -1 if a read runs past the
		/// array. The barcode, lotno and selfID outputs are cleared first; starttime and endtime
		/// change only for kinds 3 and 4.
		/// </summary>
		public static int AnalyseQueryData(byte[] data, int nBytesCount, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref int nType, ref int nDataType, ref int nChannel, ref uint nSerial, ref string starttime, ref string endtime)
		{
			int result;
			try
			{
				int num = 0;
				nChannel = (int)data[2 + num];
				int num2 = (int)data[3 + num];
				nSerial = 0u;
				int num3 = 6 + num;
				int num4 = 6 + num;
				barcode = string.Empty;
				lotno = string.Empty;
				selfID = string.Empty;
				byte b = data[5 + num];
				// The reply copies the first three received bytes and takes data[4] as its fourth,
				// echoing the request header.
				for (int i = 0; i < 3; i++)
				{
					SendData[i] = data[i + num];
				}
				SendData[3] = data[4 + num];
				num4 = num3;
				// The serial here is a single byte at data[6], unlike the two-byte serial in
				// AnalyseData.
				nSerial = (uint)data[num4];
				num4++;
				byte b2 = 0;
				int num5 = 0;
				int num6 = 0;
				int num7 = 0;
				Encoding uTF = Encoding.UTF8;
				byte b3 = b;
				if (b3 != 2)
				{
					switch (b3)
					{
					// Kind 16 reads lengths in the order barcode, selfID, lot, and the strings
					// follow in that same order.
					case 16:
						b2 = (byte)(data[num4] + 0);
						num4++;
						num5 = (int)data[num4];
						num4++;
						num7 = (int)data[num4];
						num4++;
						num6 = (int)data[num4];
						num4++;
						if (num5 > 0)
						{
							barcode = uTF.GetString(data, num4, num5);
							barcode = barcode.Trim();
							num4 += num5;
						}
						if (num7 > 0)
						{
							selfID = uTF.GetString(data, num4, num7);
							selfID = selfID.Trim();
							num4 += num7;
						}
						if (num6 > 0)
						{
							lotno = uTF.GetString(data, num4, num6);
							lotno = lotno.Trim();
							num4 += num6;
						}
						break;
					case 3:
						// Kinds 3 and 4 carry a start and end time in the same hex-digit form as
						// AnalyseData, before the data-type byte.
						starttime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
						num4 += 6;
						endtime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
						num4 += 6;
						b2 = (byte)(data[num4] + 0);
						num4++;
						num5 = (int)data[num4];
						num4++;
						// This barcode is taken as is, without Trim, unlike the other string
						// fields.
						barcode = uTF.GetString(data, num4, num5);
						num4 += num5;
						break;
					case 4:
						starttime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
						num4 += 6;
						endtime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
						num4 += 6;
						b2 = (byte)(data[num4] + 0);
						num4++;
						num5 = (int)data[num4];
						num4++;
						num7 = (int)data[num4];
						num4++;
						num6 = (int)data[num4];
						num4++;
						if (num5 > 0)
						{
							barcode = uTF.GetString(data, num4, num5);
							barcode = barcode.Trim();
							num4 += num5;
						}
						if (num7 > 0)
						{
							selfID = uTF.GetString(data, num4, num7);
							selfID = selfID.Trim();
							num4 += num7;
						}
						if (num6 > 0)
						{
							lotno = uTF.GetString(data, num4, num6);
							lotno = lotno.Trim();
							num4 += num6;
						}
						break;
					case 1:
					// Kinds 1 and 24 carry nothing more, so nDataType stays 0.
					case 24:
						break;
					default:
						return -2;
					}
				}
				else
				{
					b2 = (byte)(data[num4] + 0);
					num4++;
					num5 = (int)data[num4];
					num4++;
					barcode = uTF.GetString(data, num4, num5);
					num4 += num5;
				}
				nType = (int)b;
				nDataType = (int)b2;
				result = 4;
			}
			catch (Exception e)
			{
				ClsFormInfo.LogError(e);
				result = -1;
			}
			return result;
		}
		/// <summary>
		/// Same layout as AnalyseQueryData, adding kinds 17 and 18, which carry barcode and selfID
		/// but no lot. NUL characters are stripped from all three strings before returning.
		/// </summary>
		public static int AnalyseQueryData2(byte[] data, int nBytesCount, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref int nType, ref int nDataType, ref int nChannel, ref uint nSerial, ref string starttime, ref string endtime)
		{
			int result;
			try
			{
				int num = 0;
				nChannel = (int)data[2 + num];
				int num2 = (int)data[3 + num];
				nSerial = 0u;
				int num3 = 6 + num;
				int num4 = 6 + num;
				barcode = string.Empty;
				lotno = string.Empty;
				selfID = string.Empty;
				byte b = data[5 + num];
				for (int i = 0; i < 3; i++)
				{
					SendData[i] = data[i + num];
				}
				SendData[3] = data[4 + num];
				num4 = num3;
				nSerial = (uint)data[num4];
				num4++;
				byte b2 = 0;
				int num5 = 0;
				int num6 = 0;
				int num7 = 0;
				Encoding uTF = Encoding.UTF8;
				byte b3 = b;
				switch (b3)
				{
				case 3:
					starttime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
					num4 += 6;
					endtime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
					num4 += 6;
					b2 = (byte)(data[num4] + 0);
					num4++;
					num5 = (int)data[num4];
					num4++;
					barcode = uTF.GetString(data, num4, num5);
					num4 += num5;
					break;
				case 4:
					starttime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
					num4 += 6;
					endtime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
					num4 += 6;
					b2 = (byte)(data[num4] + 0);
					num4++;
					num5 = (int)data[num4];
					num4++;
					num7 = (int)data[num4];
					num4++;
					num6 = (int)data[num4];
					num4++;
					if (num5 > 0)
					{
						barcode = uTF.GetString(data, num4, num5);
						barcode = barcode.Trim();
						num4 += num5;
					}
					if (num7 > 0)
					{
						selfID = uTF.GetString(data, num4, num7);
						selfID = selfID.Trim();
						num4 += num7;
					}
					if (num6 > 0)
					{
						lotno = uTF.GetString(data, num4, num6);
						lotno = lotno.Trim();
						num4 += num6;
					}
					break;
				default:
					switch (b3)
					{
					case 16:
						b2 = (byte)(data[num4] + 0);
						num4++;
						num5 = (int)data[num4];
						num4++;
						num7 = (int)data[num4];
						num4++;
						num6 = (int)data[num4];
						num4++;
						if (num5 > 0)
						{
							barcode = uTF.GetString(data, num4, num5);
							barcode = barcode.Trim();
							num4 += num5;
						}
						if (num7 > 0)
						{
							selfID = uTF.GetString(data, num4, num7);
							selfID = selfID.Trim();
							num4 += num7;
						}
						if (num6 > 0)
						{
							lotno = uTF.GetString(data, num4, num6);
							lotno = lotno.Trim();
							num4 += num6;
						}
						break;
					case 17:
					case 18:
						b2 = (byte)(data[num4] + 0);
						num4++;
						num5 = (int)data[num4];
						num4++;
						num7 = (int)data[num4];
						num4++;
						if (num5 > 0)
						{
							barcode = uTF.GetString(data, num4, num5);
							barcode = barcode.Trim();
							num4 += num5;
						}
						if (num7 > 0)
						{
							selfID = uTF.GetString(data, num4, num7);
							selfID = selfID.Trim();
							num4 += num7;
						}
						break;
					case 2:
						b2 = (byte)(data[num4] + 0);
						num4++;
						num5 = (int)data[num4];
						num4++;
						barcode = uTF.GetString(data, num4, num5);
						num4 += num5;
						break;
					case 1:
					case 24:
						break;
					default:
						return -2;
					}
					break;
				}
				nType = (int)b;
				nDataType = (int)b2;
				// This removes NUL padding wherever it appears inside the decoded text, which Trim
				// alone would not do.
				barcode = barcode.Replace("\0", "");
				selfID = selfID.Replace("\0", "");
				lotno = lotno.Replace("\0", "");
				result = 4;
			}
			catch (Exception e)
			{
				ClsFormInfo.LogError(e);
				result = -1;
			}
			return result;
		}
		/// <summary>
		/// Extends AnalyseQueryData2 with a blur flag in the kind byte and with bill-carrying kinds
		/// 19, 20 and 41. Kind 24 here reads a data-type byte. The bill output is not cleared, so
		/// it keeps the caller's value unless a kind with a non-empty bill is decoded.
		/// </summary>
		public static int AnalyseQueryData3(byte[] data, int nBytesCount, byte[] SendData, ref string barcode, ref string lotno, ref string selfID, ref int nType, ref int nDataType, ref int nChannel, ref uint nSerial, ref string starttime, ref string endtime, ref string bill, ref int isBlurQery)
		{
			int result;
			try
			{
				int num = 0;
				nChannel = (int)data[2 + num];
				int num2 = (int)data[3 + num];
				nSerial = 0u;
				int num3 = 6 + num;
				int num4 = 6 + num;
				barcode = string.Empty;
				lotno = string.Empty;
				selfID = string.Empty;
				byte b = data[5 + num];
				isBlurQery = 0;
				// A kind byte above 128 sets isBlurQery and drops its top bit, so 144 becomes kind
				// 16. Exactly 128 is not flagged and falls to the -2 return.
				if (b > 128)
				{
					isBlurQery = 1;
					b ^= 128;
				}
				for (int i = 0; i < 3; i++)
				{
					SendData[i] = data[i + num];
				}
				SendData[3] = data[4 + num];
				num4 = num3;
				nSerial = (uint)data[num4];
				num4++;
				byte b2 = 0;
				int num5 = 0;
				int num6 = 0;
				int num7 = 0;
				int num8 = 0;
				Encoding uTF = Encoding.UTF8;
				switch (b)
				{
				case 16:
					b2 = (byte)(data[num4] + 0);
					num4++;
					num5 = (int)data[num4];
					num4++;
					num7 = (int)data[num4];
					num4++;
					num6 = (int)data[num4];
					num4++;
					if (num5 > 0)
					{
						barcode = uTF.GetString(data, num4, num5);
						barcode = barcode.Trim();
						num4 += num5;
					}
					if (num7 > 0)
					{
						selfID = uTF.GetString(data, num4, num7);
						selfID = selfID.Trim();
						num4 += num7;
					}
					if (num6 > 0)
					{
						lotno = uTF.GetString(data, num4, num6);
						lotno = lotno.Trim();
						num4 += num6;
					}
					break;
				case 17:
				case 18:
					b2 = (byte)(data[num4] + 0);
					num4++;
					num5 = (int)data[num4];
					num4++;
					num7 = (int)data[num4];
					num4++;
					if (num5 > 0)
					{
						barcode = uTF.GetString(data, num4, num5);
						barcode = barcode.Trim();
						num4 += num5;
					}
					if (num7 > 0)
					{
						selfID = uTF.GetString(data, num4, num7);
						selfID = selfID.Trim();
						num4 += num7;
					}
					break;
				// Kinds 19 and 20 read lengths in the order bill, barcode, selfID, and the strings
				// follow in that same order.
				case 19:
				case 20:
					b2 = (byte)(data[num4] + 0);
					num4++;
					num8 = 0;
					num8 = (int)data[num4];
					num4++;
					num5 = (int)data[num4];
					num4++;
					num7 = (int)data[num4];
					num4++;
					if (num8 > 0)
					{
						bill = uTF.GetString(data, num4, num8);
						bill = bill.Trim();
						num4 += num8;
					}
					if (num5 > 0)
					{
						barcode = uTF.GetString(data, num4, num5);
						barcode = barcode.Trim();
						num4 += num5;
					}
					if (num7 > 0)
					{
						selfID = uTF.GetString(data, num4, num7);
						selfID = selfID.Trim();
						num4 += num7;
					}
					break;
				case 24:
					b2 = (byte)(data[num4] + 0);
					num4++;
					break;
				case 41:
					b2 = (byte)(data[num4] + 0);
					num4++;
					num8 = 0;
					num8 = (int)data[num4];
					num4++;
					if (num8 > 0)
					{
						bill = uTF.GetString(data, num4, num8);
						bill = bill.Trim();
						num4 += num8;
					}
					break;
				default:
					switch (b)
					{
					case 2:
						b2 = (byte)(data[num4] + 0);
						num4++;
						num5 = (int)data[num4];
						num4++;
						barcode = uTF.GetString(data, num4, num5);
						num4 += num5;
						break;
					case 3:
						starttime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
						num4 += 6;
						endtime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
						num4 += 6;
						b2 = (byte)(data[num4] + 0);
						num4++;
						num5 = (int)data[num4];
						num4++;
						barcode = uTF.GetString(data, num4, num5);
						num4 += num5;
						break;
					case 4:
						starttime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
						num4 += 6;
						endtime = "20" + data[num4].ToString("X2") + "-" + data[num4 + 1].ToString("X2") + "-" + data[num4 + 2].ToString("X2") + " " + data[num4 + 3].ToString("X2") + ":" + data[num4 + 4].ToString("X2") + ":" + data[num4 + 5].ToString("X2");
						num4 += 6;
						b2 = (byte)(data[num4] + 0);
						num4++;
						num5 = (int)data[num4];
						num4++;
						num7 = (int)data[num4];
						num4++;
						num6 = (int)data[num4];
						num4++;
						if (num5 > 0)
						{
							barcode = uTF.GetString(data, num4, num5);
							barcode = barcode.Trim();
							num4 += num5;
						}
						if (num7 > 0)
						{
							selfID = uTF.GetString(data, num4, num7);
							selfID = selfID.Trim();
							num4 += num7;
						}
						if (num6 > 0)
						{
							lotno = uTF.GetString(data, num4, num6);
							lotno = lotno.Trim();
							num4 += num6;
						}
						break;
					case 1:
						break;
					default:
						return -2;
					}
					break;
				}
				nType = (int)b;
				nDataType = (int)b2;
				barcode = barcode.Replace("\0", "");
				selfID = selfID.Replace("\0", "");
				lotno = lotno.Replace("\0", "");
				result = 4;
			}
			catch (Exception e)
			{
				ClsFormInfo.LogError(e);
				result = -1;
			}
			return result;
		}
		/// <summary>
		/// Decodes a shorter frame with no kind switch. It takes PackageFlag from data[5], a
		/// one-byte serial from data[6], and barcode and selfID lengths from data[7] and data[8],
		/// followed by the two strings. It returns 4, or -1 after logging when a read fails;
		/// data[4] goes into the reply only.
		/// </summary>
		public static int AnalyseQueryData4_lose(byte[] data, int nBytesCount, byte[] SendData, ref string barcode, ref string selfID, ref byte PackageFlag, ref int nChannel, ref uint nSerial)
		{
			int result;
			try
			{
				int num = 0;
				nChannel = (int)data[2 + num];
				int num2 = (int)data[3 + num];
				nSerial = 0u;
				int num3 = 5 + num;
				int num4 = 5 + num;
				barcode = string.Empty;
				selfID = string.Empty;
				byte b = data[4 + num];
				for (int i = 0; i < 3; i++)
				{
					SendData[i] = data[i + num];
				}
				SendData[3] = data[4 + num];
				num4 = num3;
				PackageFlag = data[num4];
				num4++;
				nSerial = (uint)data[num4];
				num4++;
				int num5 = 0;
				int num6 = 0;
				num5 = (int)data[num4];
				num4++;
				num6 = (int)data[num4];
				num4++;
				Encoding uTF = Encoding.UTF8;
				if (num5 > 0)
				{
					barcode = uTF.GetString(data, num4, num5);
					barcode = barcode.Trim();
					num4 += num5;
				}
				if (num6 > 0)
				{
					selfID = uTF.GetString(data, num4, num6);
					selfID = selfID.Trim();
					num4 += num6;
				}
				result = 4;
			}
			catch (Exception e)
			{
				ClsFormInfo.LogError(e);
				result = -1;
			}
			return result;
		}
	}
}
