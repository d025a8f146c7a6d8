/*
 * Carries one client's identity and contact details as mutable string properties, plus an integer
 * id. Clone copies every property through the full constructor, and ToString renders the values as
 * a labelled block with one line per field.
 */
using System.Linq;
using System.Text;

namespace LS.Models {
    /// <summary>
    /// Represents an Ticket Client
    /// </summary>
    public class Client {
        /// <summary>
        /// Constructor
        /// </summary>
        public Client(
        int clientId,
        string name,
        string image,
        string userdomain,
        string username,
        string email,
        string company,
        string department,
        string address,
        string telephone,
        string mobile,
        string info,
        string upn) {

            // Each argument is stored in the matching property, so the parameter order here must
            // stay in step with the order Clone passes its values.
            ClientID = clientId;
            Name = name;
            Image = image;
            Userdomain = userdomain;
            Username = username;
            Email = email;
            Company = company;
            Department = department;
            Address = address;
            Telephone = telephone;
            Mobile = mobile;
            Info = info;
            UPN = upn;
        }

        /// <summary>
        /// Leaves ClientID at 0 and every string property null, for callers that fill the object
        /// through the setters.
        /// </summary>
        public Client() {
           
        }

        public int ClientID { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Userdomain { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
        public string Address { get; set; }
        public string Telephone { get; set; }
        public string Mobile { get; set; }
        public string Info { get; set; }
        public string UPN { get; set; }

        /// <summary>
        /// Every property is an int or a string, and neither can be changed in place, so the copy
        /// does not share any changeable state with the original.
        /// </summary>
        public Client Clone() {
            return new Client(ClientID, Name, Image, Userdomain, Username, Email, Company, Department, Address, Telephone, Mobile, Info, UPN);
        }

        #region override ToString()
        public override string ToString() {
            // A null property prints as an empty value, because string concatenation treats null
            // as empty; for example, Email = null gives the line "Email : ".
            StringBuilder result = new StringBuilder("*** Client ***   \n");
            result.Append("ClientID : " + ClientID + "\n");
            result.Append("Name : " + Name + "\n");
            result.Append("Image : " + Image + "\n");
            result.Append("Userdomain : " + Userdomain + "\n");
            result.Append("Username : " + Username + "\n");
            result.Append("Email : " + Email + "\n");
            result.Append("Company : " + Company + "\n");
            result.Append("Department : " + Department + "\n");
            result.Append("Address : " + Address + "\n");
            result.Append("Mobile : " + Mobile + "\n");
            result.Append("Info : " + Info + "\n");
            result.Append("UPN : " + UPN + "\n");
            result.Append("******   \n");
            return result.ToString();
        }
        #endregion
    }
}
