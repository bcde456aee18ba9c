/*
 * Base for bindable objects: OnPropertyChanged raises PropertyChanged with the given property
 * name.
 */
using System.ComponentModel;

namespace ZenvoFen.VirtualSoundCard
{
  public class ANotifyPropertyChanged : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected void OnPropertyChanged(string name)
    {
      // Copying to a local keeps the null check and the call on the same delegate.
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(name));
      }
    }
  }
}
