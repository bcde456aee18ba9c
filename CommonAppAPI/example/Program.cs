using System;
using System.Windows.Forms;
using CommonUtils;
using WinUtils;

namespace CommonAppAPIExample
{
    static class Program
    {
        /// <summary>
        /// Windows Forms needs an STA thread for the clipboard, drag and drop, and common dialogs.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Settings, device preferences and the stand-in device's files all stay in the program's folder.
            AppStorage storage = new WinAppStorage("CommonAppAPIExample.exe", "1.0", "1.0", "Contoso", "Contoso IP Audio",
                "CommonAppAPIExample", AppStorageType.ExeFolder, AppStorageType.ExeFolder);
            Application.Run(new MainForm(storage));
        }
    }
}
