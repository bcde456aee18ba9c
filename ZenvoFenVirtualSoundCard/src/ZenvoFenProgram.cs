/*
 * Entry point that installs the unhandled exception handler and starts through StartUnique. It
 * passes one callback that creates and runs App, and another that brings an existing main window
 * to the foreground. The static AppStorage combines the executable name, versions and names from
 * the settings, with both configuration storages pointing at common data.
 */
using System;
using System.Windows;
using CommonUtils;
using WinUtils;
using ZenvoFenUtils.Storage;
using Wrapper;
using ZenvoFen.VirtualSoundCard.Properties;

namespace ZenvoFen.VirtualSoundCard {
    class ZenvoFenProgram : UniqueProgram {
        
        public const string ApplicationName = "ZenvoFenVirtualSoundCard";

        [STAThread]
        static void Main()
        {
            UnhandledException.SetUnhandledException();
            StartUnique(
                "9D138138-6EA0-426F-96F7-46DAF4F8BA7C",
                false,
                CreateNew,
                AlreadyRunning);
        }

        private static void CreateNew()
        {
            
            App app = new App();
            app.InitializeComponent();
            app.Exit += app_Exit;
            app.Run();
        }

        static void app_Exit(object sender, ExitEventArgs e)
        {   
        }

        private static void AlreadyRunning(IntPtr mainWindowHandle)
        {
            WinUtils.user32dll.SetForegroundWindow(mainWindowHandle);
        }

        /// <summary>
        /// A static initializer, so the settings and version values are read once; MainWindow
        /// passes this instance to preferences, login and the app main window.
        /// </summary>
        public static AppStorage AppStorage =
            new ZenvoFenAppStorage(
                ZenvoFenProgram.ApplicationName + ".exe",
                WrapperExternal.GetVersionWithoutDate(),
                WrapperExternal.GetVersion(),
                CompanyName: Properties.Settings.Default.CompanyName,
                ProductName: Properties.Settings.Default.ProductName,
                ApplicationName: Properties.Settings.Default.AplicationName,
                AllUsersConfigStorage: AppStorageType.CommonData,
                PrivateUsersConfigStorage: AppStorageType.CommonData
        );
    }
}
