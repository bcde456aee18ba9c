using ZenvoFen.VirtualSoundCard.Tables;
using WrpCS.Async;
using CommonUtils;
using ZenvoFen.VirtualSoundCard.Xml;
using DatabaseModel;
using System.Windows;
using Wrapper.Def;
using ZenvoFen.VirtualSoundCard.Dialogs;
using Wrapper;
using WrpCS;
using Wrapper.Tracker;

namespace ZenvoFen.VirtualSoundCard.Destinations
{
    public enum DestinationType { GROUP, SPEAKER, COMMON_DST }
    public enum DestinationState { Error, Logged, Transmitting, Playing, TransmittingOther };
}
