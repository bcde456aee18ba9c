using System.Windows;
using Wrapper;
using WinUtils;
using System.Security.Cryptography;

namespace ZenvoFen.VirtualSoundCard
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {

    }
}
