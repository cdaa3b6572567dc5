/*
 * Holds one directory user's attributes as string properties plus an integer id, and renders the
 * set ones as readable text. LdapAuthentication fills it by copying the first value of each
 * attribute it finds, one setter at a time, so any attribute absent from the search result leaves
 * its property null. Only OrgCode alters its input, storing null as an empty string. ToString
 * checks the properties in a fixed order and emits a "Label: value" line for each one that holds a
 * value.
 */
namespace FineUIPro.Web
{
    using System;
    using System.Globalization;
    using System.Text;

    public class LdapUser
    {
        private string _emailAddress;
        private string _lastName;
        private string _firstName;
        private string _fullName;
        /// <summary>
        /// The only non-string field; its default of zero is treated as unset by ToString.
        /// </summary>
        private int _userId;
        private string _gcdId;
        private string _phone;
        private string _fax;
        private string _mobilePhone;
        private string _orgCode;
        private string _ldapId;
        private string _persNr;
        private string _personId;
        private string _udmsId;
        private string _ccpn;
        private string _userName;
        private string _street;
        private string _zipCode;
        private string _city;
        private string _country;
        private string _companyId;

        /// <summary>
        /// Filled from the mail attribute.
        /// </summary>
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }

        /// <summary>
        /// Filled from givenName, while LastName below comes from sn and FullName from fullName.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }

        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }

        public string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }

        /// <summary>
        /// Not set from any directory attribute in LdapAuthentication, so it stays zero unless a
        /// caller assigns it.
        /// </summary>
        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Filled from the ralletecGCDID attribute.
        /// </summary>
        public string GcdId
        {
            get { return _gcdId; }
            set { _gcdId = value; }
        }

        /// <summary>
        /// Phone, Fax and MobilePhone come from telephoneNumber, facsimileTelephoneNumber and
        /// mobile.
        /// </summary>
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

        public string Fax
        {
            get { return _fax; }
            set { _fax = value; }
        }

        public string MobilePhone
        {
            get { return _mobilePhone; }
            set { _mobilePhone = value; }
        }

        /// <summary>
        /// Do not use to search, only used to display
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Filled from the ou attribute.
        /// </summary>
        public string OrgCode
        {
            get
            { return _orgCode; }
            // A null value is stored as an empty string, so after any assignment the getter never
            // returns null; before the first assignment the field is still null.
            set
            {
                if (value == null)
                {
                    _orgCode = string.Empty;
                }
                else
                {
                    _orgCode = value;
                }
            }
        }

        /// <summary>
        /// Never assigned by LdapAuthentication; only a caller can set it.
        /// </summary>
        public string LdapId
        {
            get { return _ldapId; }
            set { _ldapId = value; }
        }

        /// <summary>
        /// Filled from employeeNumber; ToString labels it PersNr.
        /// </summary>
        public string PersonalNr
        {
            get { return _persNr; }
            set { _persNr = value; }
        }

        /// <summary>
        /// Filled from ralletecPersonID; UdmsId and Ccpn below come from ralletecUDMSID and
        /// ralletecCCPN.
        /// </summary>
        public string PersonId
        {
            get { return _personId; }
            set { _personId = value; }
        }

        public string UdmsId
        {
            get { return _udmsId; }
            set { _udmsId = value; }
        }

        public string Ccpn
        {
            get { return _ccpn; }
            set { _ccpn = value; }
        }

        /// <summary>
        /// Do not use to search, only used to display
        /// </summary>
        public string UserName
        {
            // Filled from the cn attribute of the found entry.
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Do not use to search, only used to display
        /// </summary>
        public string Street
        {
            // Filled from postalAddress; ZipCode, City and Country come from postalCode, l and c.
            get { return _street; }
            set { _street = value; }
        }

        /// <summary>
        /// Do not use to search, only used to display
        /// </summary>
        public string ZipCode
        {
            get { return _zipCode; }
            set { _zipCode = value; }
        }

        /// <summary>
        /// Do not use to search, only used to display
        /// </summary>
        public string City
        {
            get { return _city; }
            set { _city = value; }
        }

        /// <summary>
        /// Do not use to search, only used to display
        /// </summary>
        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }

        /// <summary>
        /// Do not use to search, only used to display
        /// </summary>
        public string CompanyId
        {
            // Filled from the basfcompanyid attribute.
            get { return _companyId; }
            set { _companyId = value; }
        }

        /// <summary>
        /// Filled from the basfidtype attribute.
        /// </summary>
        public string RalletecIdType { get; set; }

        /// <summary>
        /// Each property gets at most one line, ended by AppendLine's newline, and a user with
        /// nothing set yields an empty string. For example, with only UserName "jd" and UserId 7
        /// set, the result is "UserName: jd" on one line and "UserID: 7" on the next.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            if (!string.IsNullOrEmpty(UserName))
            {
                // InvariantCulture keeps the output independent of the server's culture, which
                // matters for the integer UserId line.
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "UserName: {0}", UserName));
            }
            if (!string.IsNullOrEmpty(EmailAddress))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "EmailAddress: {0}", EmailAddress));
            }
            if (!string.IsNullOrEmpty(FirstName))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "FirstName: {0}", FirstName));
            }
            if (!string.IsNullOrEmpty(LastName))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "LastName: {0}", LastName));
            }
            if (!string.IsNullOrEmpty(FullName))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "FullName: {0}", FullName));
            }
            // UserId is compared with zero rather than tested for emptiness, so an id of 0 is
            // never shown.
            if (UserId != default(int))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "UserID: {0}", UserId));
            }
            if (!string.IsNullOrEmpty(GcdId))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "GcdID: {0}", GcdId));
            }
            if (!string.IsNullOrEmpty(Phone))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Phone: {0}", Phone));
            }
            if (!string.IsNullOrEmpty(Fax))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Fax: {0}", Fax));
            }
            if (!string.IsNullOrEmpty(MobilePhone))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "MobilePhone: {0}", MobilePhone));
            }
            if (!string.IsNullOrEmpty(Company))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Company: {0}", Company));
            }
            if (!string.IsNullOrEmpty(OrgCode))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "OrgCode: {0}", OrgCode));
            }
            if (!string.IsNullOrEmpty(LdapId))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "LdapId: {0}", LdapId));
            }
            if (!string.IsNullOrEmpty(PersonalNr))
            {
                // The label here differs from the property name, so text searches for PersonalNr
                // in the output will not match.
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "PersNr: {0}", PersonalNr));
            }
            if (!string.IsNullOrEmpty(PersonId))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "PersonId: {0}", PersonId));
            }
            if (!string.IsNullOrEmpty(UdmsId))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "UdmsId: {0}", UdmsId));
            }
            if (!string.IsNullOrEmpty(Ccpn))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Ccpn: {0}", Ccpn));
            }
            if (!string.IsNullOrEmpty(Street))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Street: {0}", Street));
            }
            if (!string.IsNullOrEmpty(ZipCode))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "ZipCode: {0}", ZipCode));
            }
            if (!string.IsNullOrEmpty(City))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "City: {0}", City));
            }
            if (!string.IsNullOrEmpty(Country))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Country: {0}", Country));
            }
            if (!string.IsNullOrEmpty(CompanyId))
            {
                // The labels for CompanyId and RalletecIdType contain spaces, unlike the other
                // labels.
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Company Id: {0}", CompanyId));
            }
            if (!string.IsNullOrEmpty(RalletecIdType))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "Ralletec Id Type: {0}", RalletecIdType));
            }

            return sb.ToString();
        }
    }
}
