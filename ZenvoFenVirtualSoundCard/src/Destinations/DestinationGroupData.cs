/*
 * Declares the kinds of destination and the states a destination can report.
 */
using ZenvoFen.VirtualSoundCard.Tables;
using CommonUtils;
using ZenvoFen.VirtualSoundCard.Xml;
using System.Windows;
using Wrapper;

namespace ZenvoFen.VirtualSoundCard.Destinations
{
    public enum DestinationType { GROUP, SPEAKER, COMMON_DST }
    public enum DestinationState { Error, Logged, Transmitting, Playing, TransmittingOther };
}
