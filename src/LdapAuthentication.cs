using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using BLL;

namespace FineUIPro.Web
{
    /// <summary>
    /// Checks a user's password against an LDAP directory. It binds as the proxy user, searches
    /// Path for the user by cn, then binds again on the same connection with the found
    /// distinguished name and the given password.
    /// </summary>
    public sealed class LdapAuthentication
    {
        private bool _allowAnyCertificates = false;

        public static readonly string LdapUriString = "LDAP";

        /// <summary>
        /// Standard LDAP port. LdapPortSsl (636) is used instead when UseSecureSocketLayer is set.
        /// </summary>
        public static readonly int LdapPort = 389;

        public static readonly int LdapPortSsl = 636;

        private string _domain;

        private string _path;

        private string _userNameProxyUser;

        private string _passwordProxyUser;

        private AuthenticationTypes _authenticationType;

        private X509Certificate _locallyVerificationCertificate = null;

        private string _locallyVerificationCertificateSerialNumber = null;

        private LdapDirectoryIdentifier _directoryIdentifier;

        /// <summary>
        /// For UseSecureSocketLayer = true, the server SSL certificate will be verified.
        /// In case of certificates with errors validation will fail and the
        /// ldap connection will be closed by the server.
        /// To allow any certificates (insecure) set this property to true.
        /// </summary>
        public bool AllowAnyCertificates
        {
            get
            {
                return _allowAnyCertificates;
            }
            set
            {
                _allowAnyCertificates = value;
            }
        }

        public string Domain
        {
            get
            {
                return _domain;
            }
            set
            {
                _domain = value;
            }
        }

        public string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value;
            }
        }

        public string UserNameProxyUser
        {
            get
            {
                return _userNameProxyUser;
            }
            set
            {
                _userNameProxyUser = value;
            }
        }

        public string PasswordProxyUser
        {
            get
            {
                return _passwordProxyUser;
            }
            set
            {
                _passwordProxyUser = value;
            }
        }

        public AuthenticationTypes AuthenticationType
        {
            get
            {
                return _authenticationType;
            }
            set
            {
                _authenticationType = value;
            }
        }

        /// <summary>
        /// Gets/sets the X509 certificate to be used for verification if no CA certificates are installed on the ldap client.
        /// Set the VerifyCertificatLocally and if needed the AllowAnyCertificates property to enable the local verification.
        /// If this property and the LocallyVerificationCertificateSerialNumber are not set the local certificate store will
        /// be searched for a matching certificate.
        /// </summary>
        public X509Certificate LocallyVerificationCertificate
        {
            get
            {
                return _locallyVerificationCertificate;
            }
            set
            {
                _locallyVerificationCertificate = value;
            }
        }

        /// <summary>
        /// Gets/sets the X509 certificate serial number to be used for verification if no CA certificates are installed on the ldap client.
        /// Instead of the X509 certificate the serial number can also be used for verifcation.
        /// The verification on the X509 certificate is favourized in case the 
        /// X509 certificate and the X509 certificate serial number are set.
        /// If both are not set the local certificate store will be searched for a
        /// matching certificate.
        /// </summary>
        public string LocallyVerificationCertificateSerialNumber
        {
            get
            {
                return _locallyVerificationCertificateSerialNumber;
            }
            set
            {
                _locallyVerificationCertificateSerialNumber = value;
            }
        }

        /// <summary>
        /// Specifies whether the SSL connection will be used.
        /// </summary>
        public bool UseSecureSocketLayer
        {
            get
            {
                return _useSecureSocketLayer;
            }
            set
            {
                lock (this)
                {
                    _useSecureSocketLayer = value;
                }
            }
        }
        private bool _useSecureSocketLayer;

        /// <summary>
        /// Specifies whether the server certificate will be verified locally.
        /// </summary>
        public bool VerifyCertificateLocally
        {
            get
            {
                return _verifyCertificateLocally;
            }
            set
            {
                lock (this)
                {
                    _verifyCertificateLocally = value;
                }
            }
        }
        private bool _verifyCertificateLocally;

        /// <summary>
        /// Gets a directory identifer to be used for the LdapConnection as
        /// specified with the Domain and the SSL setting.
        /// </summary>
        public LdapDirectoryIdentifier DirectoryIdentifier
        {
            get
            {
                // The identifier is built once and then cached. Changing Domain or
                // UseSecureSocketLayer after the first read does not affect it. The null test runs
                // outside the lock, so two threads may each build it from the same settings.
                if (_directoryIdentifier == null)
                {
                    lock (this)
                    {
                        this.SetDirectoryIdentifier();
                    }
                }

                return _directoryIdentifier;
            }
        }

        /// <summary>
        /// Initializes a new instance of the LdapAuthentication class with the 
        /// default authentication type.
        /// </summary>
        public LdapAuthentication()
        {
            // FastBind only affects the DirectoryEntry built in GetDirectoryEntryOfProxyUser. The
            // LdapConnection in CheckPassword uses AuthType.Basic.
            _authenticationType = AuthenticationTypes.FastBind;
        }

        /// <summary>
        /// Sets a directory identifer to be used for the LdapConnection as
        /// specified with the Domain and the SSL setting.
        /// </summary>
        private void SetDirectoryIdentifier()
        {
            int port;

            // With SSL on and Domain "host", this gives host:636. Without SSL it gives host:389.
            port = UseSecureSocketLayer ? LdapPortSsl : LdapPort;

            _directoryIdentifier = new LdapDirectoryIdentifier(_domain, port);
        }

        /// <summary>
        /// Gets the DirectoryEntry of the proxy user.
        /// </summary>
        /// <returns>Proxy user's DirectoryEntry.</returns>
        public DirectoryEntry GetDirectoryEntryOfProxyUser()
        {
            string ldapUri;

            ldapUri = LdapUriString + "://" + _domain + "/" + _path;
            // Constructing a DirectoryEntry does not contact the server. A returned entry
            // therefore says nothing about whether the proxy credentials work.
            DirectoryEntry entry = new DirectoryEntry(ldapUri, _userNameProxyUser, _passwordProxyUser, _authenticationType);
            {
                try
                {
                    return entry;
                }
                catch (Exception e)
                {
                    throw new Exception(ldapUri, e);
                }
            }
        }

        /// <summary>
        /// Server certificate callback, attached only for SSL when AllowAnyCertificates or
        /// VerifyCertificateLocally is set. Precedence is: any certificate, then the configured
        /// certificate, then the serial number, then a store search. Returning false rejects the
        /// server's certificate.
        /// </summary>
        private bool OnLdapConnectionVerifyServerCertificate(LdapConnection connection, X509Certificate serverCertificate)
        {
            if (this.AllowAnyCertificates)
            {
                return true;
            }

            if (!this.VerifyCertificateLocally)
            {
                return true;
            }

            // Once a certificate is configured, the serial number and the store are never
            // consulted, even when the comparison fails.
            if (LocallyVerificationCertificate != null)
            {
                // the X509 certificate be usd or the X509 certificate serial number can be specified and used for verifcation
                if (LocallyVerificationCertificate.Equals(serverCertificate))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            if (!string.IsNullOrEmpty(LocallyVerificationCertificateSerialNumber))
            {
                // the X509 certificate serial number will be usd
                if (serverCertificate.GetSerialNumberString() == LocallyVerificationCertificateSerialNumber)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // search the personal certificate store for a certificate
            // with the serial number of the server certificate.
            X509Store store = new X509Store("My");
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Enumerator certEnum = store.Certificates.GetEnumerator();
            while (certEnum.MoveNext())
            {
                if (certEnum.Current.SerialNumber == serverCertificate.GetSerialNumberString())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches for the user (userName) in the Ldap directory and checks if the
        /// password (password) matches.
        /// </summary>
        /// <param name="userName">The account name (CN) of the user.</param>
        /// <param name="password">The password the user has to provide.</param>
        /// <returns>true when the user was found and the password matches else false.</returns>
        public bool CheckPassword(string userName, string password)
        {
            Collection<string> groupMemberships = null;
            LdapUser ldapUserInfo = null;
            // Neither attribute set is requested, so both out values stay null.
            return CheckPassword(userName, password, false, out groupMemberships, false, out ldapUserInfo);
        }

        /// <summary>
        /// Searches for the user (userName) in the Ldap directory and checks if the
        /// password (password) matches.
        /// </summary>
        /// <param name="userName">The account name (CN) of the user.</param>
        /// <param name="password">The password the user has to provide.</param>
        /// <param name="groupMemberships">Contains the group memberships of the user</param>
        /// <returns>true when the user was found and the password matches else false.</returns>
        public bool CheckPassword(string userName, string password, out Collection<string> groupMemberships)
        {
            LdapUser ldapUserInfo = null;
            // Only group memberships are read; ldapUserInfo stays null.
            return CheckPassword(userName, password, true, out groupMemberships, false, out ldapUserInfo);
        }

        /// <summary>
        /// Searches for the user (userName) in the Ldap directory and checks if the
        /// password (password) matches.
        /// </summary>
        /// <param name="userName">The account name (CN) of the user.</param>
        /// <param name="password">The password the user has to provide.</param>
        /// <param name="ldapUserInfo">Contains the user info</param>
        /// <returns>true when the user was found and the password matches else false.</returns>
        public bool CheckPassword(string userName, string password, out LdapUser ldapUserInfo)
        {
            Collection<string> groupMemberships = null;
            return CheckPassword(userName, password, false, out groupMemberships, true, out ldapUserInfo);
        }

        /// <summary>
        /// Searches for the user (userName) in the Ldap directory and checks if the
        /// password (password) matches.
        /// </summary>
        /// <param name="userName">The account name (CN) of the user.</param>
        /// <param name="password">The password the user has to provide.</param>
        /// <returns>true when the user was found and the password matches else false.</returns>
        public bool CheckPassword(string userName, string password, out Collection<string> groupMemberships, out LdapUser ldapUserInfo)
        {
            return CheckPassword(userName, password, true, out groupMemberships, true, out ldapUserInfo);
        }

        /// <summary>
        /// Searches for the user (userName) in the Ldap directory and checks if the
        /// password (password) matches.
        /// </summary>
        /// <param name="userName">The account name (CN) of the user.</param>
        /// <param name="password">The password the user has to provide.</param>
        /// <param name="readGroupMemberships">A boolean determining whether the group memberships of the user should be read and placed in groupMemberships</param>
        /// <param name="groupMemberships">This will contain all the group memberships if readGroupMemberships is true</param>
        /// <param name="readLdapUserInfo">A boolean determining whether the user information of the user should be read and placed in ldapUserInfo</param>
        /// <param name="ldapUserInfo">This will contain all the user information if readLdapUserInfo is true</param>
        /// <returns>true when the user was found and the password matches else false.</returns>
        private bool CheckPassword(string userName, string password, bool readGroupMemberships, out Collection<string> groupMemberships, bool readLdapUserInfo, out LdapUser ldapUserInfo)
        {
            // Empty values are rejected before any network call. An LDAP simple bind with an empty
            // password is treated as an unauthenticated bind, which a server may accept.
            if (string.IsNullOrEmpty(userName)) throw new ArgumentNullException("userName");
            if (string.IsNullOrEmpty(password)) throw new ArgumentNullException("password");
            // Passwords of 128 characters or more are refused with a bare Exception.
            if (password.Length >= 128) throw new Exception();

            groupMemberships = null;
            ldapUserInfo = null;
            List<string> attrs = new List<string>();

            if (GetDirectoryEntryOfProxyUser() == null)
                throw new Exception();
            // Serializes checks on this instance, one connection at a time. The property setters
            // lock on the same object, so UseSecureSocketLayer or VerifyCertificateLocally wait
            // until a running check has finished.
            lock (this)
            {
                using (LdapConnection connection = new LdapConnection(DirectoryIdentifier))
                {
                    try
                    {
                        // use ssl if set in the settings.
                        // the ssl certificate will be verfied against the CA
                        // in case the use ssl is true and the cert is invalid the server will
                        // close the connection during the bind process.
                        connection.SessionOptions.SecureSocketLayer = UseSecureSocketLayer;

                        // might establish ssl with self signed cert
                        if (UseSecureSocketLayer)
                        {
                            // Without either flag, no handler is attached and the platform's
                            // default certificate validation decides.
                            if (AllowAnyCertificates || VerifyCertificateLocally)
                            {
                                connection.SessionOptions.VerifyServerCertificate += OnLdapConnectionVerifyServerCertificate;
                            }
                        }

                        // The first bind uses the proxy account, so the user search runs with the
                        // proxy's rights, not the user's.
                        connection.Credential = new NetworkCredential(UserNameProxyUser, PasswordProxyUser);
                        // Basic is an LDAP simple bind, so credentials travel in clear text unless
                        // UseSecureSocketLayer is set.
                        connection.AuthType = AuthType.Basic;
                        connection.SessionOptions.ProtocolVersion = 3;
                        connection.Bind();
                    }
                    catch (DirectoryServicesCOMException ex)
                    {
                        // Only DirectoryServicesCOMException is mapped to the "Proxyuser_NotFound"
                        // message key. An LdapException from this bind reaches the caller
                        // unchanged.
                        throw new Exception("Proxyuser_NotFound", ex);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        // The handler is detached whether or not the bind succeeded. The TLS
                        // session is already open at this point, so the later user bind on this
                        // connection reuses it.
                        if (UseSecureSocketLayer)
                        {
                            if (AllowAnyCertificates || VerifyCertificateLocally)
                            {
                                connection.SessionOptions.VerifyServerCertificate -= OnLdapConnectionVerifyServerCertificate;
                            }
                        }
                    }

                    // search for the user in the specified path
                    string searchFilter = " (cn=" + EscapeLdapFilterValue(userName) + ")";

                    // only read attrs which are/will be needed from ldap, reading thousands of unused attrs is ressource expensive
                    if (readGroupMemberships)
                        attrs.Add("groupmembership");

                    if (readLdapUserInfo)
                        GetUserAttrs(attrs);

                    SearchRequest searchRequest = new SearchRequest(
                        _path,
                        searchFilter,
                        System.DirectoryServices.Protocols.SearchScope.Subtree,
                        attrs.ToArray());

                    // SendRequest throws on a failed search. It does not return an error response
                    // here.
                    SearchResponse searchResponse = (SearchResponse)connection.SendRequest(searchRequest);

                    // No match throws rather than returning false. Every failure path in this
                    // method is an exception, so callers never see false.
                    if (searchResponse == null || searchResponse.Entries == null || searchResponse.Entries.Count < 1)
                        throw new Exception();

                    // Only the first entry is used. If several entries under Path share the cn,
                    // the password is checked against whichever one the server returns first.
                    SearchResultEntry resultEntry = searchResponse.Entries[0];
                    string qualifiedUserName = resultEntry.DistinguishedName;

                    if (readGroupMemberships)
                    {
                        // These values are read before the password is verified. The caller only
                        // receives them when the user bind succeeds and the method returns
                        // normally.
                        groupMemberships = ReadGroupMembershipsInternal(resultEntry);
                    }

                    if (readLdapUserInfo)
                    {
                        ldapUserInfo = GetUserInfoFromDirectoryEntry(resultEntry);
                    }

                    // The bind identity is the entry's distinguished name, not the name that was
                    // typed in.
                    connection.Credential = new NetworkCredential(qualifiedUserName, password);

                    // try to login to ldap with user name and passwd 
                    // when this fails the wrong password was specified.
                    try
                    {
                        connection.Bind();
                    }
                    catch (LdapException ex)
                    {
                        // Any LdapException from this bind, not only invalid credentials, is
                        // reported as "LdapAuthentication_WrongPassword".
                        throw new Exception("LdapAuthentication_WrongPassword", ex);
                    }

                    // correct password
                    return true;
                }
            }
        }

        /// <summary>
        /// Escapes the characters special in LDAP filter values as a backslash followed by two hex
        /// digits, for example "*" becomes "\2a". It works in one pass, so a backslash added here
        /// is never escaped again. All other characters pass through unchanged, and an empty string
        /// stays empty.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(c);
                        break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Adds the attributes needed by GetUserInfoFromDirectoryEntry to the search. LDAP
        /// attribute names are case-insensitive, so repeated names in this list request the same
        /// attribute.
        /// </summary>
        private static void GetUserAttrs(List<string> attrs)
        {
attrs.Add("ralletecANRED");attrs.Add("ralletecBuilding");attrs.Add("ralletecCCCompany");attrs.Add("ralletecCCPN");attrs.Add("ralletecCompanyID");attrs.Add("ralletecContractStatus");attrs.Add("ralletecCostCenter");attrs.Add("ralletecEPSapGroup");attrs.Add("ralletecEPSapUserID");attrs.Add("ralletecCCPN");attrs.Add("ralletecGCDID");attrs.Add("ralletecIDtype");attrs.Add("ralletecPersg");attrs.Add("ralletecPersonID");attrs.Add("ralletecRegion");attrs.Add("ralletecRPID");attrs.Add("ralletecSBNR");attrs.Add("ralletecSex");attrs.Add("ralletecSIAMID");attrs.Add("dn");attrs.Add("cn");attrs.Add("uid");attrs.Add("co");attrs.Add("employeeStatus");attrs.Add("facsimileTelephoneNumber");attrs.Add("fullName");attrs.Add("givenName");attrs.Add("GroupMembership");attrs.Add("InternetEmailAddress");attrs.Add("l");attrs.Add("mobile");attrs.Add("o");attrs.Add("ou");attrs.Add("postalCode");attrs.Add("roomNumber");attrs.Add("s");attrs.Add("sa");attrs.Add("surname");attrs.Add("telephoneNumber");attrs.Add("title");attrs.Add("mail");attrs.Add("sn");attrs.Add("employeeNumber");attrs.Add("ralletecUDMSID");attrs.Add("postalAddress");attrs.Add("c");
        }

        /// <summary>
        /// Copies the first value of each attribute the search returned. Further values of a
        /// multi-valued attribute are dropped. A property whose attribute is absent is never
        /// assigned and keeps its default.
        /// </summary>
        private static LdapUser GetUserInfoFromDirectoryEntry(SearchResultEntry entry)
        {
            LdapUser ldapUser = new LdapUser();

            if (entry.Attributes.Contains("cn"))
                ldapUser.UserName = (string)entry.Attributes["cn"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("mail"))
                ldapUser.EmailAddress = (string)entry.Attributes["mail"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("givenName"))
                ldapUser.FirstName = (string)entry.Attributes["givenName"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("sn"))
                ldapUser.LastName = (string)entry.Attributes["sn"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("fullName"))
                ldapUser.FullName = (string)entry.Attributes["fullName"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("o"))
                ldapUser.Company = (string)entry.Attributes["o"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("ou"))
                ldapUser.OrgCode = (string)entry.Attributes["ou"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("telephoneNumber"))
                ldapUser.Phone = (string)entry.Attributes["telephoneNumber"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("ralletecGCDID"))
                ldapUser.GcdId = (string)entry.Attributes["ralletecGCDID"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("ralletecPersonID"))
                ldapUser.PersonId = (string)entry.Attributes["ralletecPersonID"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("employeeNumber"))
                ldapUser.PersonalNr = (string)entry.Attributes["employeeNumber"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("ralletecCCPN"))
                ldapUser.Ccpn = (string)entry.Attributes["ralletecCCPN"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("ralletecUDMSID"))
                ldapUser.UdmsId = (string)entry.Attributes["ralletecUDMSID"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("postalAddress"))
                ldapUser.Street = (string)entry.Attributes["postalAddress"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("l"))
                ldapUser.City = (string)entry.Attributes["l"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("postalCode"))
                ldapUser.ZipCode = (string)entry.Attributes["postalCode"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("c"))
                ldapUser.Country = (string)entry.Attributes["c"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("facsimileTelephoneNumber"))
                ldapUser.Fax = (string)entry.Attributes["facsimileTelephoneNumber"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("mobile"))
                ldapUser.MobilePhone = (string)entry.Attributes["mobile"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("basfcompanyid"))
                ldapUser.CompanyId = (string)entry.Attributes["basfcompanyid"].GetValues(typeof(string))[0];

            if (entry.Attributes.Contains("basfidtype"))
                ldapUser.RalletecIdType = (string)entry.Attributes["basfidtype"].GetValues(typeof(string))[0];

            return ldapUser;
        }

        /// <summary>
        /// Reads all the group memberships of the specified entry
        /// </summary>
        /// <param name="entry"></param>
        /// <returns>All the group memberships</returns>
        private static Collection<string> ReadGroupMembershipsInternal(SearchResultEntry entry)
        {
            // Values are copied in the order the server returns them, and repeated values are
            // kept.
            Collection<string> coll = new Collection<string>();

            foreach (string member in entry.Attributes["groupmembership"].GetValues(typeof(string)))
            {
                coll.Add(member);
            }

            return coll;
        }
    }
}
