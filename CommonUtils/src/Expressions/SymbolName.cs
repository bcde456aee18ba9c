using System.Collections.Generic;
using System.Text;

namespace CommonUtils.Expressions
{
    /// <summary>
    /// Name part of symbol
    /// </summary>
    public class SymbolName
    {
        public SymbolName()
        {
            Indexes = new List<int>();
        }

        /// <summary>
        /// Name of the symbol part
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// If symbol has indexes, such as 'array[1][2][3]', they will appear
        /// here.
        /// </summary>
        public List<int> Indexes { get; set; }

        /// <summary>
        /// Name "arr" with Indexes [1,2] renders as "arr[1][2]". With no indexes no brackets are
        /// added. Because Indexes has a public setter, a null list throws here.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(Name);
            if (Indexes.Count> 0)
            {
                sb.Append('[');
                sb.Append(string.Join("][", Indexes));
                sb.Append(']');
            }

            return sb.ToString();
        }
    }
}
