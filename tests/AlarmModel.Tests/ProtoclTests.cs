/*
 * Tests for the jobs of AlarmModel: the protocol codes, the Init methods that give the records
 * their starting state, and the header structs turned to and from raw bytes with Marshal.
 */
using System;
using System.Buffers.Binary;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace AlarmModel.Tests
{
     public class ProtoclTests
     {
         // 协议类型 1 到 10，不缺不重，可直接赋给 protocalType
         [Fact]
         public void ProtocolCodesRunFromOneToTen()
         {
             // IsLiteral keeps only const fields, so static readonly fields of Protocl are not
             // counted as codes.
             var codes = typeof(Protocl).GetFields(BindingFlags.Public | BindingFlags.Static)
                 .Where(f => f.IsLiteral).Select(f => f.GetValue(null)).ToList();

             Assert.All(codes, c => Assert.IsType<byte>(c));
             // The sorted values must equal exactly 1 through 10, so a gap, a duplicate or an
             // eleventh code fails the test.
             Assert.Equal(Enumerable.Range(1, 10), codes.Select(c => (int)(byte)c).OrderBy(c => c));

             Protocol_data data = new Protocol_data();
             data.protocalType = Protocl.PROTOCOL_1289;
             Assert.Equal(10, data.protocalType);
         }

         // 已有内容的报警设备项，Init 后回到初始状态
         [Fact]
         public void AlarmDevItemInitResetsAnItemInUse()
         {
             // Every field starts away from its reset value, so each assert below can only pass if
             // Init changed it.
             AlarmDev_Item item = new AlarmDev_Item
             {
                 DeviceID = "13800138000", SocketId = 7, SysStatus = 3, pairStatus = 1,
                 AlarmStatus = 0, UpdateTime = DateTime.MinValue, HeadData = new byte[] { 1, 2, 3 }
             };
             DateTime before = DateTime.Now;

             item.Init();

             Assert.Equal("", item.DeviceID);
             Assert.Equal(0, item.SocketId);
             Assert.Equal(0, item.SysStatus);
             Assert.Equal(0, item.pairStatus);
             // AlarmStatus resets to 0xFFFF, not to 0.
             Assert.Equal(0xFFFF, item.AlarmStatus);
             // Init stamps the current time, so the value must fall between the time taken before
             // the call and the time after it.
             Assert.InRange(item.UpdateTime, before, DateTime.Now);
             // The 3-byte array is replaced by 20 zero bytes, not padded or kept.
             Assert.Equal(new byte[20], item.HeadData);
         }

         // 每个设备项有自己的头数据缓冲区
         [Fact]
         public void AlarmDevItemsDoNotShareHeadData()
         {
             AlarmDev_Item first = new AlarmDev_Item();
             AlarmDev_Item second = new AlarmDev_Item();
             first.Init();
             second.Init();

             first.HeadData[0] = 0x7E;

             // If Init handed both items the same buffer, the 0x7E written through the first would
             // show up in the second.
             Assert.Equal(new byte[20], second.HeadData);
         }

         // 其余记录的 Init 与数据缓冲区的 Initialize
         [Fact]
         public void OtherRecordsGetTheirStartingState()
         {
             DateTime before = DateTime.Now;
             VideoDev_Item video = new VideoDev_Item { DeviceID = "x" };
             video.Init();
             Assert.Equal("", video.DeviceID);
             Assert.InRange(video.UpdateTime, before, DateTime.Now);

             Dev_AreaItem area = new Dev_AreaItem { DeviceID = 5, DeviceNO = "x" };
             area.Init();
             Assert.Equal(0, area.DeviceID);
             Assert.Equal("", area.DeviceNO);

             Protocol_data protocol = new Protocol_data();
             protocol.Init();
             Comand_data command = new Comand_data();
             command.Init();
             CommandContent content = new CommandContent { appType = 2, netType = 1 };
             content.Init();
             Assert.Equal(new byte[20], protocol.HeadData);
             Assert.Equal(new byte[20], command.HeadData);
             Assert.Equal(new byte[20], content.HeadData);
             Assert.Equal(0, content.appType);
             Assert.Equal(0, content.netType);

             Data_Buf buf = new Data_Buf { DataLen = 12 };
             buf.Initialize();
             Assert.Equal(new byte[1024], buf.Buf);
             // Initialize zeroes the 1024-byte buffer but leaves DataLen at 12.
             Assert.Equal(12, buf.DataLen);
         }

         // 1078头转为 56 字节，字段位于注释所给偏移，再读回不变
         [Fact]
         public void IpcHeaderRoundTripsThroughItsRawBytes()
         {
             // Every field holds a distinct value, so a field landing at the wrong offset shows up
             // in the byte checks below.
             IPCHEADER_LIST header = new IPCHEADER_LIST
             {
                 dwCommand = 0x11223344, bVersion = 2, bSecretType = 1, wResv = 0x0506, dwID = 0x0708090A,
                 cCheckCode = Enumerable.Range(0xA0, 16).Select(b => (byte)b).ToArray(),
                 sDevCurrTime = new sTimeType { wYear = 2026, bMon = 12, bDay = 18, bHour = 3, bMin = 4, bSec = 5, bmS = 6 },
                 bDeviceVersion = 0x00020001, i64SessionID = 0x0102030405060708,
                 dwDataLen = 1000, dwExHeaderLen = 24
             };

             byte[] raw = ToBytes(header);

             // Offsets are dwCommand 0, bVersion 4, bSecretType 5, wResv 6, dwID 8, cCheckCode
             // 12–27, time 28–35, bDeviceVersion 36, i64SessionID 40, dwDataLen 48 and
             // dwExHeaderLen 52, with no padding: 52 + 4 = 56.
             Assert.Equal(56, raw.Length);
             Assert.Equal(0x11223344u, BinaryPrimitives.ReadUInt32LittleEndian(raw.AsSpan(0)));
             Assert.Equal(header.cCheckCode, raw.Skip(12).Take(16));
             Assert.Equal(2026, BinaryPrimitives.ReadUInt16LittleEndian(raw.AsSpan(28)));
             // After the two-byte year at 28, month, day, hour, minute, second and millisecond
             // take one byte each at 30–35.
             Assert.Equal(new byte[] { 12, 18, 3, 4, 5, 6 }, raw.Skip(30).Take(6));
             Assert.Equal(0x00020001u, BinaryPrimitives.ReadUInt32LittleEndian(raw.AsSpan(36)));
             Assert.Equal(0x0102030405060708, BinaryPrimitives.ReadInt64LittleEndian(raw.AsSpan(40)));
             Assert.Equal(1000u, BinaryPrimitives.ReadUInt32LittleEndian(raw.AsSpan(48)));
             Assert.Equal(24u, BinaryPrimitives.ReadUInt32LittleEndian(raw.AsSpan(52)));

             IPCHEADER_LIST back = FromBytes<IPCHEADER_LIST>(raw);
             // The read-back array is a new instance, and default struct equality compares array
             // fields by reference. So the check code is compared by contents here, then its
             // reference is copied over so the whole-struct comparison checks only the other
             // fields.
             Assert.Equal(header.cCheckCode, back.cCheckCode);
             back.cCheckCode = header.cCheckCode;
             Assert.Equal(header, back);
         }

         // 拓邻头 16 字节、报警头 88 字节、时间 8 字节
         [Fact]
         public void KlxAndAlarmHeadersHaveTheirSizesAndOffsets()
         {
             byte[] phone = { 0x01, 0x38, 0x00, 0x13, 0x80, 0x00 };
             byte[] klx = ToBytes(new KLXHEADER_LIST { wMsgID = 0x0200, bPhone = phone, wPackNo = 1 });
             Assert.Equal(16, klx.Length);
             // bPhone occupies bytes 4–9 of the 16-byte header.
             Assert.Equal(phone, klx.Skip(4).Take(6));

             byte[] email = Enumerable.Range(1, 64).Select(b => (byte)b).ToArray();
             byte[] alarm = ToBytes(new sAlarmHeader { u64PhoneNO = 13800138000, cEmailAddr = email });
             Assert.Equal(88, alarm.Length);
             // The 64-byte email field runs from offset 24 to the end: 24 + 64 = 88.
             Assert.Equal(email, alarm.Skip(24));

             // A two-byte year plus six one-byte fields gives 8 bytes.
             Assert.Equal(8, Marshal.SizeOf<sTimeType>());
         }

         // 校验码不足 16 字节时无法转换
         [Fact]
         public void IpcHeaderWithShortCheckCodeIsRefused()
         {
             // StructureToPtr refuses an array shorter than the field's fixed marshalled length;
             // the other fields are left at their defaults.
             IPCHEADER_LIST header = new IPCHEADER_LIST { cCheckCode = new byte[15] };

             Assert.Throws<ArgumentException>(() => ToBytes(header));
         }

         /// <summary>
         /// Marshals a struct into a fresh unmanaged block of Marshal.SizeOf&lt;T&gt;() bytes and
         /// copies that block out to a managed array.
         /// </summary>
         private static byte[] ToBytes<T>(T value) where T : struct
         {
             byte[] raw = new byte[Marshal.SizeOf<T>()];
             IntPtr ptr = Marshal.AllocHGlobal(raw.Length);
             try
             {
                 // false is passed because the block is newly allocated and holds nothing to
                 // release.
                 Marshal.StructureToPtr(value, ptr, false);
                 Marshal.Copy(ptr, raw, 0, raw.Length);
             }
             finally
             {
                 Marshal.FreeHGlobal(ptr);
             }
             return raw;
         }

         private static T FromBytes<T>(byte[] raw) where T : struct
         {
             // raw should hold at least Marshal.SizeOf<T>() bytes, since PtrToStructure reads that
             // many from the block.
             IntPtr ptr = Marshal.AllocHGlobal(raw.Length);
             try
             {
                 Marshal.Copy(raw, 0, ptr, raw.Length);
                 // The value is fully copied into managed memory before finally frees the block,
                 // so returning from inside try is sound.
                 return Marshal.PtrToStructure<T>(ptr);
             }
             finally
             {
                 Marshal.FreeHGlobal(ptr);
             }
         }
     }
}
