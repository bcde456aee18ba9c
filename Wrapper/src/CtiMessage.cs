using System.Xml;

namespace Wrapper
{
    /// <summary>  
    /// CTI message: &lt;msg Id="NAME"&gt;information elements&lt;/msg&gt;
    /// </summary>
    public class CtiMessage
    {
        /// <summary>  
        /// Constructor from the message text.
        /// </summary>
        public CtiMessage(string xml)
        {
            Doc = new XmlDocument();
            // Malformed text throws XmlException, which goes to the caller.
            Doc.LoadXml(xml);
            Root = Doc.DocumentElement;
            // Empty when the root has no Id attribute.
            Name = Root.GetAttribute("Id");
        }

        public XmlDocument Doc { get; private set; }
        public XmlElement Root { get; private set; }
        public string Name { get; private set; }
    }
}
