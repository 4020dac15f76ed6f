/*
 * A caller's part of the server: takes a device number and a session id, fills the device item,
 * the protocol record and a 1078 header, turns the header into its 56 raw bytes and reads them back.
 * Run: dotnet run --project example -- <deviceNO> <sessionId>
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using AlarmModel;

namespace Example
{
     public class Program
     {
         /// <summary>
         /// Returns 1 after printing the usage line when the device number is missing or the
         /// session id is not a whole number. Otherwise it fills the records, marshals the header
         /// to bytes and back, prints both, and returns 0.
         /// </summary>
         public static int Main(string[] args)
         {
             long sessionId = 0;
             if (args.Length < 2 || !long.TryParse(args[1], out sessionId))
             {
                 Console.WriteLine("usage: dotnet run --project example -- <deviceNO> <sessionId>");
                 return 1;
             }

             // 报警设备项
             AlarmDev_Item item = new AlarmDev_Item();
             // Init gives the item its starting state, so it runs before any field is set. The
             // tests show it clearing DeviceID and allocating a zeroed 20-byte HeadData.
             item.Init();
             item.DeviceNO = args[0];

             // 协议信息
             Protocol_data data = new Protocol_data();
             data.Init();
             data.protocalType = Protocl.PROTOCOL_1289;
             data.DeviceNO = item.DeviceNO;

             // 1078头：会话ID、发送端时间、MD5 校验码
             DateTime now = DateTime.Now;
             IPCHEADER_LIST header = new IPCHEADER_LIST();
             header.i64SessionID = sessionId;
             // Each part is narrowed to its field's size: ushort for the year, byte for the rest.
             // bmS stays 0.
             header.sDevCurrTime = new sTimeType { wYear = (ushort)now.Year, bMon = (byte)now.Month, bDay = (byte)now.Day,
                                                   bHour = (byte)now.Hour, bMin = (byte)now.Minute, bSec = (byte)now.Second };
             // MD5 always yields 16 bytes, which is the length the header's check code needs. The
             // tests show that a 15-byte array makes StructureToPtr throw ArgumentException.
             header.cCheckCode = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(data.DeviceNO));

             byte[] raw = new byte[Marshal.SizeOf<IPCHEADER_LIST>()];
             IntPtr ptr = Marshal.AllocHGlobal(raw.Length);
             IPCHEADER_LIST back;
             try
             {
                 Marshal.StructureToPtr(header, ptr, false);
                 Marshal.Copy(ptr, raw, 0, raw.Length);
                 Console.WriteLine(raw.Length + " bytes: " + BitConverter.ToString(raw));

                 // The bytes are copied back into the same block before reading, so the header
                 // read back is rebuilt from the raw array.
                 Marshal.Copy(raw, 0, ptr, raw.Length);
                 back = Marshal.PtrToStructure<IPCHEADER_LIST>(ptr);
             }
             finally
             {
                 // Freeing in finally releases the unmanaged block even when marshalling throws.
                 Marshal.FreeHGlobal(ptr);
             }

             sTimeType t = back.sDevCurrTime;
             Console.WriteLine("device " + item.DeviceNO + ", protocol " + data.protocalType + ", session " + back.i64SessionID);
             Console.WriteLine($"time {t.wYear:D4}-{t.bMon:D2}-{t.bDay:D2} {t.bHour:D2}:{t.bMin:D2}:{t.bSec:D2}");
             return 0;
         }
     }
}
