using CommonUtils;
using System.Drawing;

namespace ApplicationStyle
{
    /// <summary>
    /// An implementing class also implements IApplicationStyle, so ApplicationStyleFactoryManager's
    /// interface check still finds it.
    /// </summary>
    public interface ITrayIconApplicationStyle : IApplicationStyle
    {
        string PanelName { get; }
        string PanelDirectory { get; }
        string ConsoleName { get; }
        string PlayerName { get; }
        string ServerFullName { get; }
        string ServerDirectory { get; }
        string Copyright { get; }
        Bitmap AboutDialogImage { get; }
    }
}
