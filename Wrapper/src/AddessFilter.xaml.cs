/*
 * Holds the four WinForms controls of one address row: an active checkbox, address label, Chars
 * number box and filter text box.
 */
using System.Windows;
using System.Windows.Controls;
using Wrapper.Trace;
using CommonUtils;

namespace Wrapper
{
    public class TAddressItem
    {
        public System.Windows.Forms.CheckBox Active;
        public System.Windows.Forms.Label Address;
        public System.Windows.Forms.NumericUpDown Chars;
        public System.Windows.Forms.TextBox Filter;
    }
}
