/*
 * Defines byte codes for the supported protocol types and plain data records that carry device,
 * session, command, status, alarm and reply data between parts of the server. The records are
 * public-field structs and classes with no behaviour of their own. Some structs have an Init
 * method that gives their fields a starting state, and callers must run it before use. The header
 * structs use MarshalAs with fixed-size arrays, so they can be converted to and from raw bytes
 * with the default sequential layout. IPCHEADER_LIST embeds an sTimeType value inline.
 */
using System;
using System.Runtime.InteropServices;


namespace AlarmModel
{
     //协议类型
     public class Protocl
     {
         /// <summary>
         /// The codes run from 1 to 10 with no gaps. They are declared as byte, the same type as
         /// Protocol_data.protocalType, so they can be assigned to it without a cast.
         /// </summary>
         public const byte PROTOCOL_813X = 1;     //易视圆协议
         public const byte PROTOCOL_1188 = 2;     //海康NVR接入
         public const byte PROTOCOL_1189 = 3;     //海康NVR接入
         public const byte PROTOCOL_1288 = 4;     //海康NVR接入
         public const byte PROTOCOL_206BTI = 5;   // 206BT4G接入
         public const byte PROTOCOL_AV29 = 6;     // AV29接入
         public const byte PROTOCOL_A1799G = 7;   // A1799G接入
         public const byte PROTOCOL_DADZ = 8;     // 化工DADZ协议
         public const byte PROTOCOL_A1799Y = 9;   // A1799Y接入
         public const byte PROTOCOL_1289 = 10;    // 海康定位1289设备
     }

     public class Model
     {
     }

    // 报警设备项
     [Serializable]
     public struct AlarmDev_Item
     {
         //基础信息        
         public int AccessID;                    // 接入编码
         public int SocketId;                    // 通道连接ID

         public string DeviceID;                 // 设备唯一标识，默认为sim卡号
         public string DeviceNO;                 // 设备号，个性化设备标识
         public byte[] HeadData;                 // 原始头标识信息。

         // 最近一次事件信息
         public byte EventCode;                  // 事件代码
         public int EventOrder;                  // 事件顺序号
         public string EventTime;                // 事件时间

         public int EventZone;                   // 发生触发动作的防区ID, 2101协议定义
         public DateTime UpdateTime;             // 上报时间
         public int DeviceModel;                 // 设备型号标识。对下标识状态协议

         public string TimeType;                 // 设备时间的格式： 1安防时间，2GPS时间

         public ushort SysStatus;                // 系统布防状态
         public ushort AlarmStatus;              // 防区报警状态
         public byte pairStatus;                 // 报警对码状态（01H 对码/01H不对码）
         public String ArmTime;                  // 进入布防倒计时状态的时间

         /// <summary>
         /// Because AlarmDev_Item is a struct, Init must run on the stored variable itself. If it
         /// runs on a copy, such as the value returned by a List indexer, the copy is reset and the
         /// stored item is not.
         /// </summary>
         public void Init()
         {
             DeviceID = "";
             // Each item gets its own zero-filled 20-byte buffer, so items never share header
             // bytes. Fields that Init does not set keep their defaults: DeviceNO, EventTime,
             // TimeType and ArmTime stay null, and the numeric fields stay 0.
             HeadData = new byte[20];
             UpdateTime = DateTime.Now;
             SocketId = 0;
             SysStatus = 0x00;
             pairStatus = 0x00;
             // 0xFFFF sets all 16 bits. This keeps the starting alarm state apart from SysStatus
             // and pairStatus, which start at 0.
             AlarmStatus = 0xFFFF;
         }
     }

     // 视频设备项
     [Serializable]
     public struct VideoDev_Item
     {
         public string DeviceID;                 // 设备唯一标识，默认为sim卡号
         public string DeviceNO;                 // 设备号，个性化设备标识
         public DateTime UpdateTime;             //上报时间
         public Int64 i64SessionID;              //会话ID 视频交互状态下使用

         /// <summary>
         /// Only DeviceID and UpdateTime are set here. DeviceNO stays null and i64SessionID stays 0
         /// until a video session assigns one.
         /// </summary>
         public void Init()
         {
             DeviceID = "";
             UpdateTime = DateTime.Now;
         }
     }


     [Serializable]
     public struct Dev_AreaItem
     {
         // 设备区域项
         public int DeviceID;            // 设备唯一标识，默认为sim卡号
         public string DeviceNO;                 // 设备号，个性化设备标识

         /// <summary>
         /// In this record DeviceID is an int, unlike the string DeviceID in the alarm and video
         /// items. Init therefore resets it to 0 rather than to an empty string.
         /// </summary>
         public void Init()
         {
             DeviceID = 0;
             DeviceNO = "";
         }
     }
     // 协议信息
     public struct Protocol_data
     {
         //协议数据
         public byte protocalType;                                  // 协议类型
         public byte UpLine;                                        // 上下行
         public int AccessID;                                       // 接入ID
         public int devPort;                                        // 通道        
         public byte DeviceType;                                    // 设备类型，区分INT1078标清 HD1078高清  HC1078 超清

         public byte CommandType;                                   // 命令类型，处理时根据这个分支处理
         public int iSocketID;                                      // 连接ID
         public int iSocketNum;                                     // socket序号 新增需求 0907
         public string strSocketID;                                 // 5000连接ID
         public byte Head_flag_h;

         //平台相关信息
         public byte Protocol;                                      // 协议命令     
         public byte dataType;                                      // 终端命令类型      
         public string strDataType;                                 // 终端命令类型      

         //串口服务
         public string strCmd;                                      // 串口命令 T/R/P         

         // 设备ID
         public int DeviceID;
         public string DeviceNO;                                    //本地终端ID
         public byte[] HeadData;                                    // 原始头标识信息。


         /// <summary>
         /// Init only allocates the 20-byte HeadData buffer. All strings, including strSocketID,
         /// strDataType, strCmd and DeviceNO, stay null until they are assigned.
         /// </summary>
         public void Init()
         {
             HeadData = new byte[20];
         }
     }
     // 构造返回json内容
     public struct Comand_data
     {
         //协议数据
         public byte Head_flag_h;
         public byte Head_flag_L;
         public ushort Protocol;
         public short Content_len;
         public byte CheckCode;
         public byte End_Flag;
         public string DeviceNO;


         //原始报文
         public byte[] HeadData;                                    // 原始头标识信息。       
         /// <summary>
         /// As in Protocol_data, Init only allocates HeadData. DeviceNO stays null, and the header,
         /// length and check fields stay 0.
         /// </summary>
         public void Init()
         {
             HeadData = new byte[20];
         }
     }
     // 消息体内容
     public struct CommandContent
     {
         //命令消息内容
         public string DeviceID;                                    // 设备唯一标识，默认为sim卡号
         public string DeviceNO;                                    // 设备号，个性化设备标识
         public int UserID;                                         // 用户ID （cms）
         public int CommandID;
         public int Protocol;                                       // 协议命令            
         public byte Control;
         public int DeviceType;                                     // 设备类型                                                        
         public string ProcContent;                                 // 消息内容
         public DateTime UpdateTime;                                //上报时间
         public Int32 SocketID;                                     //物理通道ID
         public Int32 AccessID;
         public int SendCnt;
         public string producer;
         public byte appType;                                       //设备应用类型
         public byte netType;                                       //设备联网方式 0 有线 1 无线 gps
         //原始报文
         public byte[] HeadData;                                    // 原始头标识信息。

         /// <summary>
         /// appType and netType are set to 0 explicitly. For netType, 0 means wired according to
         /// its field comment. DeviceID, DeviceNO, ProcContent and producer stay null.
         /// </summary>
         public void Init()
         {
             appType = 0;
             netType = 0;
             HeadData = new byte[20];
         }
     }
     public struct Data_Buf
     {
         //数据缓冲区定义     
         public byte[] Buf;
         public int DataLen;
         /// <summary>
         /// Allocates a fixed 1024-byte buffer. DataLen is not touched here, so the caller must set
         /// it to the number of valid bytes. DataLen must never be more than 1024.
         /// </summary>
         public void Initialize()
         {
             Buf = new byte[1024];
             for( int i = 0; i < 1024; i++ ) Buf[i] = 0;
         }
     }

     //状态记录结构 
     public class Status
     {
         public int DeviceType;          //接入设备类型
         public int AccessID;
         public string deviceID;         //设备标识
         public string deviceNO;         //设备号
         public int GuradMode;           // 布防状态：
         public int StatusInfoType;      //状态信息类型 
         public string StatusInfo;       //状态内容
         public int CSQ;                 //信号质量
         public int GuardZone;           //布防区域
         public int BypassZone;          //旁路区域
         public int SysStatus;           //系统状态
         public string ReceTime;         // 接收时间
     }

     //报警信息记录结构
     public class EventInfo
     {
         public int AccessID;
         public string deviceID;         //设备标识
         public string deviceNO;         //设备号
         public byte EventCode;          //事件代码
         public string EventContent;     //事件内容
         public int EventType;           //事件类型
         public int EventOrder;          //事件顺序
         public string EventTime;        //事件发生时间
         public int EventOperator;       //事件操作对象(ID)
         public int EventZone;           //防区号(防区ID)
         public string ZoneList;         //防区类型列表
         public string receTime;         // 接收时间

         public int PushType;            //推送类型
         public string groupNO;          //自定义组号
     }
     // 布防撤防应答
     public class ReplyInfo
     {
         public string deviceID;         //设备标识
         public string deviceNO;         //设备号
         public string CmdName;          // 命令标识名称
         public int DeviceType;
         public int AccessID;
         /// <summary>
         /// Only 0 means success. Any other value is a failure.
         /// </summary>
         public int CmdStatus;           // 命令执行状态 0，成功；非0 失败
         public string CmdContent;       //应答内容
         public string CmdRemark;        //短信上行信息
     }

     // 定制报警内容项
     public struct Alarm_Info
     {
         public int DeviceType;
         public int AccessID;
         public string deviceID;                    //设备标识
         public string alarmClass;                  //报警类型
         public string alarmType;                   //报警子类型
         public string alarmContent;                //报警内容
         public string partitionNO;                 //分区号
         public string zoneNO;                      //防区号
         public string nameContent;                 //联系人
         public DateTime alarmTime;                 //报警日期
     }

     // 1078头
     public struct IPCHEADER_LIST
     {
         /* 头消息 */
         public uint dwCommand;             /* 该头标识下面跟随的消息类型,不同类型的消息的数据是不一样的,所以要先参考下面的表判断消息结构,MSG_HEAD 为标识消息头 */
         /// <summary>
         /// With default sequential layout the header has no padding. The fields sit at these
         /// offsets: dwCommand 0, bVersion 4, bSecretType 5, wResv 6, dwID 8, cCheckCode 12,
         /// sDevCurrTime 28, bDeviceVersion 36, i64SessionID 40, dwDataLen 48 and dwExHeaderLen 52.
         /// The total is 56 bytes.
         /// </summary>
         public byte bVersion;               /* 消息的版本*/
         public byte bSecretType;            /* 私有加密方式(0:无加密, 1-DES加密, 2-AES加密, 3-RSA加密) */
         public ushort wResv;                /* 预留 */
         public uint dwID;                  /* 消息序列ID(请注意这个序列ID的用处，消息应答时,需要应答方回填该ID) */
         /// <summary>
         /// Marshals as 16 inline bytes. When the struct is marshalled, the assigned array must
         /// hold exactly 16 elements; a null or wrongly sized array makes marshalling fail.
         /// </summary>
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] //MD5 校验
         public byte[] cCheckCode;          /* 校验码,可以是MD5值,也可以是其他值,根据校验方式不同而不同 */
         /// <summary>
         /// The 8-byte time struct is stored inline at offset 28, not as a reference.
         /// </summary>
         public sTimeType sDevCurrTime;      /* 发送端时间，天线PC与9000时间定为北京时间，4000时间会打上来自己的经度，之后会按经度推算时间ff000000 4字节时区 后面的字节的 */
         /// <summary>
         /// For example, 0x00020001 gives major version 2 in the high two bytes and 1 in the low
         /// two bytes.
         /// </summary>
         public uint bDeviceVersion;        /* 发送端版本 4字节 主版本在高两字节，备用在低两字节 */
         public Int64 i64SessionID;          /* 会话ID 视频交互状态下使用 */
         /// <summary>
         /// Counts only the data that follows the 56-byte header. A reader needs dwDataLen plus
         /// dwExHeaderLen to know how many bytes come after the header.
         /// </summary>
         public uint dwDataLen;             /* 数据字段长度(不包括头长度) */
         public uint dwExHeaderLen;         /* 扩展字段长度 */
     }
     // 拓邻协议
     [Serializable]
     public struct KLXHEADER_LIST
     {
         public ushort wMsgID;                                        //消息ID
         public ushort wAttribute;                                    //消息体属性
         /// <summary>
         /// Marshals as 6 inline bytes. This gives offsets wMsgID 0, wAttribute 2, bPhone 4,
         /// wSerialNo 10, wPackNum 12 and wPackNo 14, for a total of 16 bytes. The array must hold
         /// exactly 6 elements when marshalled.
         /// </summary>
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
         public byte[] bPhone;                                        //终端手机号
         public ushort wSerialNo;                                     //消息流水号
         /// <summary>
         /// wPackNum and wPackNo together let a receiver group the packets of one multi-packet
         /// message by position.
         /// </summary>
         public ushort wPackNum;                                      //总包数
         public ushort wPackNo;                                       //包序号
     }
     // 报警设备消息
     public struct sAlarmHeader
     {
         public uint dwAlarmType;              /* 报警类型(0:移动侦测报警,1:防区报警,2:遮挡报警)*/
         public byte bAlarmArea;                 /* 报警防区(防区设备报警时该值才有效) */
         public byte bAlarmChannel;
         public byte bDataType;               // 0x03  wifi
         /// <summary>
         /// Tells the reader how many capture images follow this header, so it can keep reading
         /// until that many are consumed.
         /// </summary>
         public byte bCapCount;              /* 报警后跟随多少张抓拍图片 */
         public ushort wSecretType;            // 0x00   00：不加密 01、多采 02 RSA算法加密
         public ushort wResv;
         public uint dwLanguage;             //00 00 00 00
         public ulong u64PhoneNO;
         /// <summary>
         /// Marshals as 64 inline bytes starting at offset 24, after u64PhoneNO at 16. This makes
         /// the header 88 bytes. The array must hold exactly 64 elements when marshalled.
         /// </summary>
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
         public byte[] cEmailAddr;
     }
     /// <summary>
     /// Eight bytes with no padding: the two-byte wYear comes first, followed by six single-byte
     /// fields from month down to milliseconds. bmS is a byte, so it can only hold values 0 to 255.
     /// </summary>
     public struct sTimeType
     {
         public ushort wYear;
         public byte bMon;
         public byte bDay;
         public byte bHour;
         public byte bMin;
         public byte bSec;
         public byte bmS;
     }
}
