using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace CommonUtils
{
    /// <summary>
    /// A TextBox that allows the user to check the value survives the Regular Expressions constraint
    /// </summary>
    public class RegexpTextBox : TextBox
    {
        /// <summary>
        /// The object used to validate user input
        /// </summary>
        private Regex _regularExpression;

        /// <summary>
        /// Test if the user can input wrong chars
        /// </summary>
        private bool _CheckOnKeyPress;

        /// <summary>
        /// Get or set if the modification has to be done on key pressed, or on event lost
        /// </summary>
        public bool CheckOnKeyPress
        {
            get { return _CheckOnKeyPress; }
            set { _CheckOnKeyPress = value; }
        }

        /// <summary>
        /// Get or set the Regular Expression 
        /// </summary>
        public string Regexp
        {
            get
            {
                return _regularExpression.ToString();
            }
            set
            {
                // An invalid pattern throws ArgumentException here and the previous pattern stays.
                _regularExpression = new Regex(value);
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RegexpTextBox()
        {
            Regexp = "";
            _CheckOnKeyPress = false;
        }

        /// <summary>
        /// Check for a key pressed to be into the regular expression
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if ((CheckOnKeyPress) && (e.KeyChar != (char) 8) && (e.KeyChar != (char) 3) && (e.KeyChar != (char) 24) && (e.KeyChar != (char) 1)) // ignore Backspace, Ctrl+C, Ctrl+X, Ctrl+A
            {
                // Tests the text as it would be after this key, with the selection replaced by the
                // character. Example: "12a" with "a" selected and "3" typed is tested as "123".
                // Every intermediate text must match, so the pattern has to accept partial input.
                if (!_regularExpression.IsMatch(this.Text.Remove(this.SelectionStart, this.SelectionLength).Insert(this.SelectionStart, e.KeyChar.ToString())))
                {
                    // Marking the key handled drops it, leaving the text unchanged.
                    e.Handled = true;
                    return;
                }
            }
            base.OnKeyPress(e);
        }

        /// <summary>
        /// Check is the current value survive the Regular Expression
        /// </summary>
        /// <returns>Value survive to Regular Expression</returns>
        public bool IsValid()
        {
            // IsMatch succeeds on a match anywhere in the text. Anchor the pattern with ^ and $ to
            // test the whole text.
            return _regularExpression.IsMatch(this.Text);
        }
    }
}
