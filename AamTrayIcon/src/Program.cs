/*
 * Main fills the static TrayIconAPI.Config object with the product's display name, type tag,
 * folder paths, Windows service names, executable and settings file names, a registry key, a help
 * link and two icons. It then passes the command-line arguments to
 * TrayIconAPI.Program.RunTrayIcon, so every setting is in place before that shared runner starts.
 */
using System;

namespace AamTrayIcon
{
    /// <summary>用于配置并启动托盘图标主程序。</summary>
    static class Program
    {
        /// <summary>应用程序的主入口点。</summary>
        [STAThread]
        static void Main(string[] args)
        {
            TrayIconAPI.Config.ApplicationName = "Veltrano Audio Manager Pro";
            TrayIconAPI.Config.ApplicationType = "aam";
            // Both folder values are relative paths ending in a backslash.
            TrayIconAPI.Config.ProgramDir = @"Veltrano Systems\Veltrano Audio Manager Pro\Manager\";
            TrayIconAPI.Config.IAMDir = @"Veltrano Systems\Veltrano Audio Manager Pro\IAM\";
            // Four service names, kept in this order.
            TrayIconAPI.Config.ServiceNames = new string[] { "AamProDBGuard", "AamProDB", "AamPro", "AamProAdmin" };
            TrayIconAPI.Config.LangFileName = "AamTrayIconLangs.xml";
            TrayIconAPI.Config.TrayIconExeName = "AamTrayIcon.exe";
            TrayIconAPI.Config.GuardExeName = "AamProDbGuard.exe";
            TrayIconAPI.Config.MainExeName = "AamPro.exe";
            TrayIconAPI.Config.DbExeName = "postgres.exe";
            // The Java and database entries are relative paths, not rooted ones.
            TrayIconAPI.Config.JavaExeName = @"java\jdk\bin\java.exe";
            TrayIconAPI.Config.JavaDir = @"java\";
            TrayIconAPI.Config.JavaPropFile = @"java\application.properties";
            TrayIconAPI.Config.JavaKeyTool = @"java\jdk\bin\keytool.exe";
            TrayIconAPI.Config.DbBinDir = @"db\bin\";
            TrayIconAPI.Config.DbConfFile = @"data\postgresql.conf";
            TrayIconAPI.Config.MainIniFile = "AamPro.ini";
            TrayIconAPI.Config.GuardIniFile = "AamProDbGuard.ini";
            TrayIconAPI.Config.UpdateKey = @"SOFTWARE\Veltrano Systems\Veltrano Update Service Agent\Deployments\9f2c4c1a-7c8a-4d4e-b6b2-5f0c7b1a3e91";
            TrayIconAPI.Config.AboutLink = @"https://help.veltrano.example/audio-manager-pro";
            TrayIconAPI.Config.IconPicture = Properties.Resources.audio_manager_tray_24;
            TrayIconAPI.Config.Icon = Properties.Resources.AamTrayIcon;

            // This call must stay last, because any Config assignment placed after it would not be
            // set when the runner starts.
            TrayIconAPI.Program.RunTrayIcon(args);
        }
    }
}
