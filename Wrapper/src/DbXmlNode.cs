using System;
using System.Collections.Generic;

namespace Wrapper
{
    /// <summary>
    /// Internal format of (a part of) a loaded XML file.
    /// </summary>
    public class DbXmlNode
    {
        /// <summary>
        /// Name of the node/command.
        /// </summary>
        public String m_Name;

        /// <summary>
        /// Dictionary holding all the attributes of the node.
        /// </summary>
        public Dictionary<String,String> m_Attrs;

        /// <summary>
        /// List holding the child-nodes.
        /// </summary>
        public List<DbXmlNode> m_Nodes;

        /// <summary>
        /// Used in order to optimize memory consumption. If used more than
        /// one file must be loaded at the same time externally from DbXml.
        /// </summary>
        public int m_LoadId;

        /// <summary>
        /// The name of the original source file used in exception messages.
        /// </summary>
        public String m_Source;

        /// <summary>
        /// The line-number of the node in the original file used in exception
        /// messages.
        /// </summary>
        public int m_Line;
    }
}
