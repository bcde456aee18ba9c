using System;
using System.Collections.Generic;

namespace Wrapper
{

    /// <summary>
    /// A function, i.e. a node tree which can be called with DbXmlTask.Call
    /// </summary>
    public class DbXmlFunction
    {
        /// <summary>
        /// Name of the function.
        /// </summary>
        public String m_Name;

        /// <summary>
        /// List of nodes, the code.
        /// </summary>
        public List<DbXmlNode> m_Nodes;
        
        /// <summary>
        /// List of the parameters of the function.
        /// </summary>
        public List<String> m_Params;

        /// <summary>
        /// List of the variables to be filled with the values of the variables
        /// where the function is called.
        /// </summary>
        public List<String> m_OutsFills;

        /// <summary>
        /// Set to true if it is a profiling function.
        /// </summary>
        public bool m_Profile;

        /// <summary>
        /// Name of the original source file.
        /// </summary>
        public String m_Source;

        /// <summary>
        /// Line of the function in the original source file.
        /// </summary>
        public int m_Line;

        /// <summary>
        /// True if method is part of a debuggable file.
        /// </summary>
        public bool m_Debug;

        /// <summary>
        /// Used in order to optimize memory consumption with nested functions.
        /// </summary>
        public int m_LoadId;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DbXmlFunction()
        {
            // All three lists start empty and never null, so a function without parameters or
            // out-fills keeps empty lists and callers can add or iterate without null checks. The
            // other reference fields stay null until set.
            m_Nodes = new List<DbXmlNode>();
            m_Params = new List<string>();
            m_OutsFills = new List<string>();
        }
    }
}
