/*
 * Reads profile and service entries from XML elements into objects whose properties are set only
 * by their constructors. Each constructor pulls attributes from a single element. CtiProfileInfo
 * also maps the Status text to UserStatus and the IsActive flag to a bool, while CtiServiceInfo
 * reads three integer attributes.
 */
using System.Xml;

namespace Wrapper
{
    /// <summary>  
    /// CTI Profile Info
    /// @see CTI_LIST
    /// </summary>
    public class CtiProfileInfo
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiProfileInfo(XmlElement xml)
        {
            Id = CtiHelper.ParseInteger(xml.GetAttribute("Id"));
            Name = xml.GetAttribute("Name");
            // Only the exact text YES counts as active; a missing attribute reads as an empty
            // string and gives false.
            Active = xml.GetAttribute("IsActive") == "YES";
            PresenceString = xml.GetAttribute("PresenceString");
            // Unlike CtiObject, an unknown or missing Status does not throw; it falls back to
            // UserStatus.Invalid.
            switch (xml.GetAttribute("Status"))
            {
                case "ONLINE":
                    Status = UserStatus.OnLine;
                    break;
                case "OFFLINE":
                    Status = UserStatus.OffLine;
                    break;
                case "AWAY":
                    Status = UserStatus.Away;
                    break;
                case "DND":
                    Status = UserStatus.DND;
                    break;
                case "NOT_AVAILABLE":
                    Status = UserStatus.NotAvailable;
                    break;
                case "OCCUPIED":
                    Status = UserStatus.Occupied;
                    break;
                case "FREE_FOR_CHAT":
                    Status = UserStatus.FreeForChat;
                    break;
                case "OUT_TO_LUNCH":
                    Status = UserStatus.OutToLunch;
                    break;
                default:
                    Status = UserStatus.Invalid;
                    break;
            }
        }

        /// <summary>  
        /// Id.
        /// </summary>
        public int Id { get; private set;}
        /// <summary>  
        /// Name.
        /// </summary>
        public string Name { get; private set;}
        /// <summary>  
        /// Active or not.
        /// </summary>
        public bool Active {
            get; private set;
        }
        /// <summary>  
        /// UserStatus.
        /// </summary>
        public UserStatus Status { get; private set;}
        public string PresenceString { get; private set; }

        /// <summary>
        /// Real states run from 0 to 7. Invalid is 8, the fallback for unrecognized status text.
        /// </summary>
        public enum UserStatus
        {
            OnLine = 0x00,           /*!< On line status  */
            OffLine = 0x01,           /*!< Off line status */
            Away = 0x02,            /*!< Away            */
            DND = 0x03,            /*!< Do Not Disturb  */
            NotAvailable = 0x04,            /*!< Not Available   */
            Occupied = 0x05,            /*!< Occupied        */
            FreeForChat = 0x06,            /*!< Free for chat   */
            OutToLunch = 0x07,            /*!< Out to Lunch    */
            Invalid = 0x08
        };
    }

    /// <summary>
    /// SERVICE
    /// CTI_IE_SERVICE
    /// </summary>
    public class CtiServiceInfo
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiServiceInfo(XmlElement xml)
        {
            // The Id property comes from the Service attribute, not from an Id attribute.
            Id = CtiHelper.ParseInteger(xml.GetAttribute("Service"));
            Station = CtiHelper.ParseInteger(xml.GetAttribute("Station"));
            User = CtiHelper.ParseInteger(xml.GetAttribute("User"));
        }

        /// <summary>  
        /// Id
        /// </summary>
        public int Id { get; private set;}
        /// <summary>  
        /// Station
        /// </summary>
        public int Station { get; private set;}
        /// <summary>  
        /// User
        /// </summary>
        public int User { get; private set;}
    }
}
