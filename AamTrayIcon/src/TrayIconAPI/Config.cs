/*
 * Holds the tray program's settings as static fields that the host assigns before RunTrayIcon;
 * Program reads ApplicationName, Icon, IconPicture, AboutLink and ServiceNames.
 */
using System.Drawing;

namespace TrayIconAPI
{
    /// <summary>托盘图标程序的配置，由主程序在启动前设置。</summary>
    public static class Config
    {
        public static string ApplicationName;
        public static string ApplicationType;
        public static string ProgramDir;
        public static string IAMDir;
        /// <summary>
        /// Must be non-null before the menu is built; its order is the start order and its reverse
        /// is the stop order.
        /// </summary>
        public static string[] ServiceNames;
        public static string LangFileName;
        public static string TrayIconExeName;
        public static string GuardExeName;
        public static string MainExeName;
        public static string DbExeName;
        public static string JavaExeName;
        public static string JavaDir;
        public static string JavaPropFile;
        public static string JavaKeyTool;
        public static string DbBinDir;
        public static string DbConfFile;
        public static string MainIniFile;
        public static string GuardIniFile;
        public static string UpdateKey;
        public static string AboutLink;
        public static Bitmap IconPicture;
        public static Icon Icon;
    }
}
