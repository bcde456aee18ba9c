/*
 * Supplies the tray program's images: each property read builds a new object, a 24x24 bitmap or an
 * icon made from a 16x16 bitmap's handle.
 */
namespace AamTrayIcon.Properties
{
    /// <summary>程序的图像资源。原图像文件不在仓库中：这里是空白的占位图像。</summary>
    internal class Resources
    {
        internal static global::System.Drawing.Bitmap audio_manager_tray_24
        {
            get { return new global::System.Drawing.Bitmap(24, 24); }
        }

        internal static global::System.Drawing.Icon AamTrayIcon
        {
            get { return global::System.Drawing.Icon.FromHandle(new global::System.Drawing.Bitmap(16, 16).GetHicon()); }
        }
    }
}
