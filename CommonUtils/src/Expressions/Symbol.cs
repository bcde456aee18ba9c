using System.Collections.Generic;

namespace CommonUtils.Expressions
{
    /// <summary>
    /// Symbol object used in parsing and compiling process. It contains data which describes it's position and unique ID.
    /// </summary>
    public class Symbol
    {
        /// <summary>
        /// This is position when building tree structure
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// Unique symbol identifier. This could be used to identify if 2 symbols are the same
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Initializes symbol with an empty list of name parts
        /// </summary>
        public Symbol()
        {
            // Subnames is never null after construction. Because the setter is private, only this
            // class can replace the list.
            Subnames = new List<SymbolName>();
        }

        /// <summary>
        /// Full names are broken into name parts.
        /// </summary>
        public List<SymbolName> Subnames { get; private set; }

        /// <summary>
        /// Full name is combined with all sub names
        /// </summary>
        public string Fullname
        {
            get
            {
                // Each part is rendered by SymbolName.ToString, so the result can look like
                // "a[1].b". With no parts the result is empty.
                return string.Join(".", Subnames);
            }
        }
    }
}
