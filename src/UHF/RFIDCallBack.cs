using System;
using System.Runtime.InteropServices;
namespace UHF
{
    // RFID 回调函数委托   
    public delegate void RFIDCallBack(IntPtr p, Int32 nEvt);

    /// <summary>
    /// 标签结构体
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RFIDTag
    {
        /// <summary>
        /// Sequential layout means the field order and types define the marshalled layout.
        /// Reordering or retyping a field changes how the tag data is read.
        /// </summary>
        public byte PacketParam; //数据包参数错误标记
        public byte LEN; //整个包的长度EPC 号码长度
        /// <summary>
        /// A string field is marshalled as a pointer or copied text, not as an inline byte array.
        /// </summary>
        public string UID;//识别到的卡片的UID
        public byte RSSI;//返回信号强度
        public byte ANT;//读取到卡片的天线号
        public int Handles; //直接返回编号
    }
}
