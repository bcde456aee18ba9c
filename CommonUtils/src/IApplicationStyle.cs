/*
 * Branding and settings an application hands to the shared libraries: its names, the name's font
 * and colour, its folder, splash and login images, a settings dictionary and a statistics flag.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CommonUtils
{
    public interface IApplicationStyle
    {
        string CompanyName { get; }
        string ProductName { get; }
        string ApplicationName { get; }
        Font ApplicationNameFont { get; }
        Color ApplicationNameColor { get; }
        string ApplicationDirectory { get; }
        Bitmap SplashScreenImage { get; }
        Bitmap LoginImage { get; }
        Dictionary<string, object> Settings { get; set; }
        bool GatherStatisticInformationAvailable { get; set; }
    }
}
