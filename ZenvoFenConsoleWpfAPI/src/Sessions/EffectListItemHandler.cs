/*
 * Defines two routed commands for the effects list and builds their bindings. Each binding casts
 * the command parameter to EffectListItem and calls Play with true to play or false to stop. Both
 * bindings share CanExecute, which keeps the commands disabled for any other parameter.
 */
using System;
using System.Windows.Input;

namespace ZenvoFenConsoleWpfAPI.Sessions
{
    /// <summary>
    /// Play and stop commands of the effects list; the command parameter is the EffectListItem.
    /// </summary>
    public class EffectListItemHandler
    {
        public static readonly RoutedUICommand PlayCommand = new RoutedUICommand("Play", "Play", typeof(EffectListItemHandler));
        public static readonly RoutedUICommand StopCommand = new RoutedUICommand("Stop", "Stop", typeof(EffectListItemHandler));

        /// <summary>
        /// A new array is built on each call, so each caller gets its own binding objects.
        /// </summary>
        public CommandBinding[] CommandsCollection()
        {
            return new CommandBinding[]
            {
                new CommandBinding(PlayCommand, (sender, e) => ((EffectListItem)e.Parameter).Play(true), CanExecute),
                new CommandBinding(StopCommand, (sender, e) => ((EffectListItem)e.Parameter).Play(false), CanExecute)
            };
        }

        private void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null parameter also gives false, since the is test fails on null.
            e.CanExecute = e.Parameter is EffectListItem;
        }
    }
}
