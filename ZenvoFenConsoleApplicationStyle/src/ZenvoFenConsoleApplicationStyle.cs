/*
 * Supplies fixed branding values for the console application through the application style
 * interface, leaving only the settings dictionary and statistics flag writable by callers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZenvoFenConsoleApplicationStyle
{
    public class ZenvoFenConsoleApplicationStyle : CommonUtils.IApplicationStyle
    {
        public string CompanyName { get { return "CONTOSO"; } }
        public string ProductName { get { return "Contoso IP Audio"; } }
        public string ApplicationName { get { return "Console"; } }
        public Font ApplicationNameFont { get; private set; }
        public Color ApplicationNameColor { get { return Color.DimGray; } }
        public string ApplicationDirectory { get { return "Console"; } }
        /// <summary>
        /// Both images return null, so no splash or login bitmap is supplied.
        /// </summary>
        public Bitmap SplashScreenImage { get { return null; } }
        public Bitmap LoginImage { get { return null; } }
        /// <summary>
        /// Starts as null until a caller assigns it, because the constructor never sets it.
        /// </summary>
        public Dictionary<string, object> Settings { get; set; }
        public bool GatherStatisticInformationAvailable { get; set; }

        public ZenvoFenConsoleApplicationStyle()
        {
            // Built once per instance and kept through the private setter as 9-point bold Tahoma.
            ApplicationNameFont = new Font( "Tahoma", 9.0f, FontStyle.Bold, GraphicsUnit.Point,
                ( ( byte )( 238 ) ) );
        }
    }
}
