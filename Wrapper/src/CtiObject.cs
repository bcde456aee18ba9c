/*
 * Identifies a CTI object by type and numeric id and converts it to and from the XML element used
 * in messages. One constructor parses the Type and Id attributes of an element. Append writes a
 * self-closing element whose name and attributes come from two virtual steps, so CtiObjectEx only
 * overrides those steps to rename the element and add ExId. The string-to-enum table in the parser
 * and the enum-to-string table in AppendNodeAttrs must list the same names.
 */
using System;
using System.Text;
using System.Xml;

namespace Wrapper
{
    /// <summary>  
    /// CTI Object
    /// </summary>
    public class CtiObject
    {
        /// <summary>  
        /// Constructor.
        /// CtiObject
        /// </summary>
        public CtiObject(CtiObjectType type, int id)
        {
            Type = type;
            Id = id;
        }

        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiObject(XmlElement xml)
        {
            // Type names are matched case-sensitively. Any other value, including a missing
            // attribute (which GetAttribute returns as an empty string), throws ArgumentException
            // before Id is read.
            switch (xml.GetAttribute("Type"))
            {
                case "ALL":
                    Type = CtiObjectType.All;
                    break;
                case "GLOBAL":
                    Type = CtiObjectType.Global;
                    break;
                case "STATION":
                    Type = CtiObjectType.Station;
                    break;
                case "CALL_ID":
                    Type = CtiObjectType.CallId;
                    break;
                case "PORT":
                    Type = CtiObjectType.Port;
                    break;
                case "MSG":
                    Type = CtiObjectType.Msg;
                    break;
                case "PROFILE":
                    Type = CtiObjectType.Profile;
                    break;
                case "SERVICE":
                    Type = CtiObjectType.Service;
                    break;
                case "USER":
                    Type = CtiObjectType.User;
                    break;
                case "PARK":
                    Type = CtiObjectType.Park;
                    break;
                case "TERMINAL":
                    Type = CtiObjectType.Terminal;
                    break;
                default:
                    throw new ArgumentException();
            }
            Id = CtiHelper.ParseInteger(xml.GetAttribute("Id"));
        }

        /// <summary>  
        /// Type.
        /// </summary>
        public CtiObjectType Type { get; set;}
        /// <summary>  
        /// Id.
        /// </summary>
        public int Id { get; set;}

        /// <summary>  
        /// Method copied from the OCX Wrapper.
        /// </summary>
        protected virtual void AppendNodeName(StringBuilder xml)
        {
            xml.Append("CTI_IE_OBJECT");
        }
        /// <summary>  
        /// Method copied from the OCX Wrapper.
        /// </summary>
        protected virtual void AppendNodeAttrs(StringBuilder xml)
        {
            // Attributes are written with a leading space, so Type Station and Id 12 give '
            // Type="STATION" Id="12"'. An enum value outside the listed cases throws
            // ArgumentException.
            xml.Append(" Type=\"");
            switch (Type)
            {
                case CtiObjectType.All:
                    xml.Append("ALL");
                    break;
                case CtiObjectType.Global:
                    xml.Append("GLOBAL");
                    break;
                case CtiObjectType.Station:
                    xml.Append("STATION");
                    break;
                case CtiObjectType.CallId:
                    xml.Append("CALL_ID");
                    break;
                case CtiObjectType.Port:
                    xml.Append("PORT");
                    break;
                case CtiObjectType.Msg:
                    xml.Append("MSG");
                    break;
                case CtiObjectType.Profile:
                    xml.Append("PROFILE");
                    break;
                case CtiObjectType.Service:
                    xml.Append("SERVICE");
                    break;
                case CtiObjectType.User:
                    xml.Append("USER");
                    break;
                case CtiObjectType.Park:
                    xml.Append("PARK");
                    break;
                case CtiObjectType.Terminal:
                    xml.Append("TERMINAL");
                    break;
                default:
                    throw new ArgumentException();
            }
            xml.Append("\" Id=\"");
            xml.Append(Id);
            xml.Append('\"');
        }

        /// <summary>  
        /// Append.
        /// </summary>
        public void Append(StringBuilder xml)
        {
            // The element is built in this order: '<', the name, the attributes, then '/>'. The
            // All hook's object gives <CTI_IE_OBJECT Type="ALL" Id="-1"/>.
            xml.Append('<');
            AppendNodeName(xml);
            AppendNodeAttrs(xml);
            xml.Append("/>");
        }
    }

    /// <summary>  
    /// CTI Object Extension
    /// extended sub-object
    /// </summary>
    public class CtiObjectEx : CtiObject
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiObjectEx(CtiObjectType type, int id, int exId)
            : base(type, id)
        {
            ExId = exId;
        }

        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiObjectEx(XmlElement xml)
            : base(xml)
        {
            // The base constructor has already parsed and checked Type and Id; ExId is read from
            // the same element.
            ExId = CtiHelper.ParseInteger(xml.GetAttribute("ExId"));
        }

        /// <summary>  
        /// ExId.
        /// </summary>
        public int ExId { get; set;}

        /// <summary>  
        /// Method copied from the OCX Wrapper.
        /// </summary>
        protected override void AppendNodeName(StringBuilder xml)
        {
            xml.Append("CTI_IE_OBJECT_EX");
        }

        /// <summary>  
        /// Method copied from the OCX Wrapper.
        /// </summary>
        protected override void AppendNodeAttrs(StringBuilder xml)
        {
            // Base attributes come first so ExId ends up last, e.g. <CTI_IE_OBJECT_EX Type="PORT"
            // Id="4" ExId="2"/>.
            base.AppendNodeAttrs(xml);
            xml.Append(" ExId=\"");
            xml.Append(ExId);
            xml.Append('\"');
        }
    }
}
