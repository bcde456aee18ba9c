/*
 * Runs a tray icon that shows the state of each service in Config.ServiceNames and offers start,
 * stop, about and exit. RunTrayIcon attaches the menu from BuildMenu and blocks in a message loop
 * until the Exit item calls Application.Exit. Each time the menu opens, its status lines are
 * refreshed from the service manager through GetState. Start and stop run ControlServices on a
 * thread-pool thread, because each service may be waited on for up to 30 seconds. All data comes
 * from the static Config fields, which must be set first.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

[assembly: InternalsVisibleTo("Tests")]

namespace TrayIconAPI
{
    /// <summary>托盘图标：显示服务状态，启动/停止服务，关于，退出。</summary>
    public static class Program
    {
        /// <summary>显示托盘图标，运行到用户选择退出为止。</summary>
        public static void RunTrayIcon(string[] args)
        {
            using (NotifyIcon icon = new NotifyIcon())
            {
                icon.Icon = Config.Icon;
                icon.Text = Config.ApplicationName;
                icon.ContextMenuStrip = BuildMenu();
                icon.Visible = true;
                // This message loop has no main form, so it returns only after Application.Exit.
                Application.Run();
                // Takes the icon out of the tray before the using block disposes it.
                icon.Visible = false;
            }
        }

        /// <summary>每个服务一行（名称和状态），然后启动、停止、关于、退出。</summary>
        internal static ContextMenuStrip BuildMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            // The first ServiceNames.Length items are the disabled status lines, and the Opening
            // handler updates them by index, so other items must go after them.
            foreach (string name in Config.ServiceNames)
                menu.Items.Add(new ToolStripMenuItem(name + ": " + GetState(name)) { Enabled = false });
            menu.Items.Add(new ToolStripSeparator());
            // Queued on the thread pool because ControlServices blocks in WaitForStatus, which
            // would otherwise freeze the menu's thread.
            menu.Items.Add("Start services", null, delegate { ThreadPool.QueueUserWorkItem(delegate { ControlServices(true); }); });
            menu.Items.Add("Stop services", null, delegate { ThreadPool.QueueUserWorkItem(delegate { ControlServices(false); }); });
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("About", null, delegate { ShowAbout(); });
            menu.Items.Add("Exit", null, delegate { Application.Exit(); });
            menu.Opening += delegate
            {
                // Re-reads every status just before the menu shows, so the lines pick up changes
                // made by ControlServices or from outside.
                for (int i = 0; i < Config.ServiceNames.Length; i++)
                    menu.Items[i].Text = Config.ServiceNames[i] + ": " + GetState(Config.ServiceNames[i]);
            };
            return menu;
        }

        /// <summary>服务状态；服务管理器无法访问或不认识该服务时为 "unavailable"。</summary>
        internal static string GetState(string name)
        {
            try
            {
                // Any failure, such as an unknown service name or no access, yields the fixed text
                // instead of an exception in the menu code.
                using (ServiceController sc = new ServiceController(name))
                    return sc.Status.ToString();
            }
            catch (Exception)
            {
                return "unavailable";
            }
        }

        /// <summary>按列出的顺序启动服务，按相反顺序停止服务。</summary>
        static void ControlServices(bool start)
        {
            // Copies the array so that reversing it for stop leaves Config.ServiceNames in its
            // listed order; for example, A, B, C starts as A, B, C and stops as C, B, A.
            string[] names = (string[])Config.ServiceNames.Clone();
            if (!start)
                Array.Reverse(names);
            ServiceControllerStatus wanted = start ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            foreach (string name in names)
            {
                try
                {
                    using (ServiceController sc = new ServiceController(name))
                    {
                        // A service already in the wanted state is skipped, because Start on a
                        // running service or Stop on a stopped one throws.
                        if (sc.Status == wanted)
                            continue;
                        if (start)
                            sc.Start();
                        else
                            sc.Stop();
                        // Waits up to 30 seconds before moving to the next service; a timeout
                        // throws, is caught below, and the loop continues.
                        sc.WaitForStatus(wanted, TimeSpan.FromSeconds(30));
                    }
                }
                catch (Exception)
                {
                    // 服务不可用：状态在菜单中显示为 "unavailable"
                }
            }
        }

        /// <summary>关于：托盘图片、程序名称和链接。</summary>
        static void ShowAbout()
        {
            using (Form form = new Form())
            {
                form.Text = "About " + Config.ApplicationName;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new System.Drawing.Size(400, 80);
                form.Controls.Add(new PictureBox { Image = Config.IconPicture, Bounds = new System.Drawing.Rectangle(12, 12, 24, 24) });
                form.Controls.Add(new Label { Text = Config.ApplicationName, Bounds = new System.Drawing.Rectangle(48, 12, 340, 20) });
                LinkLabel link = new LinkLabel { Text = Config.AboutLink, Bounds = new System.Drawing.Rectangle(48, 40, 340, 20) };
                // Opens AboutLink with the shell's default handler, such as a browser for a web
                // address.
                link.LinkClicked += delegate { Process.Start(Config.AboutLink); };
                form.Controls.Add(link);
                // Modal: it blocks the UI thread until the dialog closes, and then the using block
                // disposes the form.
                form.ShowDialog();
            }
        }
    }
}
