/*
 * Settings move between an INI file in the data folder beside the executable and the static fields
 * of PmSys. GetParaIni fills PmSys from the file and returns -1 without changing anything when the
 * file is missing. SaveParaIni writes the same sections and keys back, so a save followed by a
 * load restores them. Other code reads PmSys directly, so a load must run before those fields hold
 * file values.
 */
using ValroZo.Helper;
using ValroZo.Models;
using System;
using System.IO;
using System.Windows.Forms;
using ValroZo.PrintEnum;
using ValroZo.Models.CheckInHelperModels;

namespace ValroZo.pmClass
{
    public class FunMain
    {
        private static string paramPath;

        /// <summary>
        /// The path is built once, so the file is always "data\ValroZo.ini" under the startup
        /// folder, whatever the current directory is.
        /// </summary>
        static FunMain()
        {
            paramPath = Application.StartupPath + Path.DirectorySeparatorChar + "data" + Path.DirectorySeparatorChar + "ValroZo.ini";
        }

        /// <summary>
        /// The method returns 1 after loading. A value that int.Parse, bool.Parse or byte.Parse
        /// rejects throws an exception, and fields assigned before that point stay changed.
        /// </summary>
        public static int GetParaIni()
        {
            if (!File.Exists(paramPath))
            {
                return -1;
            }
            else
            {
                IniFile ini = new IniFile(paramPath);
                // bool.Parse ignores case, so the upper-case TRUE or FALSE written by SaveParaIni
                // reads back correctly, while any other text throws FormatException.
                PmSys.Online = bool.Parse(ini.IniReadValue("GLOBAL", "ONLINE", "TRUE"));
                PmSys.AutoPrint = bool.Parse(ini.IniReadValue("GLOBAL", "AUTOPRINT", "FALSE"));
                PmSys.AutoWriteRfid = bool.Parse(ini.IniReadValue("GLOBAL", "AUTOWRITE", "FALSE"));
                PmSys.CheckMode = int.Parse(ini.IniReadValue("GLOBAL", "CHECKMODE", "0"));

                PmSys.Phone = ini.IniReadValue("GLOBAL", "USERNAME", "admin");
                PmSys.RfidPort = int.Parse(ini.IniReadValue("RFID", "PORT", "3"));
                PmSys.RfidBaud = ini.IniReadValue("RFID", "BAUD", "6");
                PmSys.RfidAddr = ini.IniReadValue("RFID", "ADDR", "FF");

                // The cast accepts any int, so "2" gives DRV while 7 becomes a DeviceType value
                // with no name.
                PmSys.PrintType = (DeviceType)int.Parse(ini.IniReadValue("PRINT", "PRINTTYPE", "2"));
                PmSys.PrintLpt = int.Parse(ini.IniReadValue("PRINT", "LPT", "1"));
                PmSys.PrintPort = int.Parse(ini.IniReadValue("PRINT", "PORT", "1"));
                PmSys.PrintName = ini.IniReadValue("PRINT", "PRINTNAME", "ZDesigner GT800-300dpi EPL");

                PmSys.UhfPort = int.Parse(ini.IniReadValue("UHFReader", "PORT", "4"));
                // byte.Parse accepts only 0 to 255, matching the byte field it fills.
                PmSys.UhfBaudRate = byte.Parse(ini.IniReadValue("UHFReader", "BAUDRATE", "0"));

                PmSys.ServerUrl = ini.IniReadValue("SERVER_HOST", "ServerUrl", "http://api.checkin-server.example/jcp/api/");
                return 1;
            }
        }

        /// <summary>
        /// This writes every key that GetParaIni reads. It does not write Pwd, Role, Role_TaskId,
        /// Role_Point, RfidConnected, Comportindex or the Current fields, which this pair never
        /// persists.
        /// </summary>
        public static void SaveParaIni()
        {
            IniFile ini = new IniFile(paramPath);
            // ToUpper turns True into TRUE, matching the casing of the fallback strings in
            // GetParaIni.
            ini.IniWriteValue("GLOBAL", "ONLINE", PmSys.Online.ToString().ToUpper());
            ini.IniWriteValue("GLOBAL", "AUTOPRINT", PmSys.AutoPrint.ToString().ToUpper());
            ini.IniWriteValue("GLOBAL", "AUTOWRITE", PmSys.AutoWriteRfid.ToString().ToUpper());
            ini.IniWriteValue("GLOBAL", "CHECKMODE", PmSys.CheckMode);

            ini.IniWriteValue("GLOBAL", "USERNAME", PmSys.Phone);
            ini.IniWriteValue("RFID", "PORT", PmSys.RfidPort);
            ini.IniWriteValue("RFID", "BAUD", PmSys.RfidBaud);
            ini.IniWriteValue("RFID", "ADDR", PmSys.RfidAddr);

            // For an int-backed enum, GetHashCode returns the underlying value, so DRV is stored
            // as 2 and the cast in GetParaIni turns it back into DRV.
            ini.IniWriteValue("PRINT", "PRINTTYPE", PmSys.PrintType.GetHashCode());
            ini.IniWriteValue("PRINT", "LPT", PmSys.PrintLpt);
            ini.IniWriteValue("PRINT", "PORT", PmSys.PrintPort);
            ini.IniWriteValue("PRINT", "PRINTNAME", PmSys.PrintName);

            ini.IniWriteValue("UHFReader", "PORT", PmSys.UhfPort);
            // The byte is widened to int so it is written as a plain decimal number that
            // byte.Parse reads back.
            ini.IniWriteValue("UHFReader", "BAUDRATE", (int)PmSys.UhfBaudRate);

            ini.IniWriteValue("SERVER_HOST", "ServerUrl", PmSys.ServerUrl);
        }
    }


    /// <summary>
    /// All members are static, so every caller shares one copy and an instance of the struct
    /// carries no data. Until GetParaIni succeeds, the fields keep their default values: PrintType
    /// is LPT (0), bools are false and strings are null.
    /// </summary>
    public struct PmSys
    {      
        public static string Phone { get; set; }
        public static string Pwd { get; set; }
        public static int Role { get; set; }
        public static int Role_TaskId { get; set; }
        public static string Role_Point { get; set; }
        public static string ServerUrl { get; set; }

        public static bool AutoPrint;
        public static bool AutoWriteRfid;
        public static int CheckMode;
        public static int RfidPort;
        public static string RfidBaud;
        public static string RfidAddr;
        public static bool RfidConnected;
        public static int Comportindex;
        public static DeviceType PrintType;
        public static int PrintLpt;
        public static int PrintPort;
        public static string PrintName;

        public static bool Online;
        public static int CurrentTaskId;
        public static Event CurrentEvent;
        public static CheckPoint CurrentCheckPoint;

        public static int UhfPort;
        public static byte UhfBaudRate;
    }
}
