using System;

namespace Wrapper
{
    /// <summary>
    /// DbXml exception.
    /// </summary>
    public class DbXmlExc : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">message describing the exception.</param>
        public DbXmlExc(String message) : base(message)
        {
        }

        /// <summary>
        /// Throw and exception.
        /// </summary>
        /// <param name="name">name to be added to start of the message</param>
        /// <param name="nav">navigator for retrieving information about the location of the error in the source file.</param>
        /// <param name="format">format</param>
        /// <param name="args">parameters for the message</param>
        public static void Throw(String name, System.Xml.XPath.XPathNavigator nav, String format, params Object[] args)
        {
            String s;
            if (nav is System.Xml.IXmlLineInfo)
            {
                s = String.Format("{0}, line {1}: ",
                                   name,
                                   ((System.Xml.IXmlLineInfo)nav).LineNumber);
            }
            else
                s = String.Format("{0}: ",
                                   name);

            // The prefix is built apart from the message, so only format is parsed for
            // placeholders; a format whose items don't match args raises FormatException instead
            // of DbXmlExc.
            throw new DbXmlExc(s + String.Format(format, args));
        }

        /// <summary>
        /// Throw an exception.
        /// </summary>
        /// <param name="format">format</param>
        /// <param name="args">parameters</param>
        public static void Throw(String format, params Object[] args)
        {
            // Every Throw overload always throws, yet is declared void, so the compiler still
            // treats code after a call as reachable.
            throw new DbXmlExc(String.Format(format, args));
        }


        /// <summary>
        /// Throw an exception.
        /// <remarks>
        ///     If node is null, no code line/file information will be reported
        ///     in the exception. That is used by unit-tests.
        /// </remarks>
        /// </summary>
        /// <param name="node">Node from where the exception happens</param>
        /// <param name="format">format</param>
        /// <param name="args">parameters</param>
        public static void Throw(DbXmlNode node, string format,
                                                 params Object[] args)
        {
            if (node==null)
            {
                throw new DbXmlExc(String.Format(format, args));
            }
            else
            {
                // A null m_Source is formatted as an empty string, leaving just ", line N: " as
                // prefix.
                String s = String.Format("{0}, line {1}: ",
                                          node.m_Source,
                                          node.m_Line);

                throw new DbXmlExc(s + String.Format(format, args));
            }
        }

        /// <summary>
        /// A more elaborate Throw. Used internally within the library instead of the
        /// more primitive Throw functions above. A message is added with information about
        /// the position in the XML source and, if present, the text being
        /// evaluated together with the position in it.
        /// </summary>
        /// <param name="task">Contents of the XML at which the error occur</param>
        /// <param name="format">format</param>
        /// <param name="args">parameters</param>
        public static void Throw(DbXmlTask task, string format, params Object[] args)
        {
            DbXmlNode n;
            // The active node may be null, in which case the message starts without source and
            // line.
            n = task.GetActNode();
            String s;
            s = "";

            if (n!=null)
            {
                s = s + String.Format("{0}, line {1}: ",
                                        n.m_Source,
                                        n.m_Line);
            }

            s = s + String.Format(format, args);
            // The text and offset are only appended while a text is being evaluated, i.e. m_Text
            // is set.
            if (task.m_Text!=null)
            {
                s = s + String.Format(" in \"{0}\" at {1}",
                                        task.m_Text,
                                        task.m_Pos);
            }
            throw new DbXmlExc(s);
        }
    }
}
