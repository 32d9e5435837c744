/*
 * Writes an XML summary of the user logged on to this machine. WMI's Win32_ComputerSystem supplies
 * a DOMAIN\account name, which is split into domain and account. An LDAP subtree search of that
 * domain reads the account's cn and mail, and a second lookup lists its groups through the ADSI
 * Groups method. Both LDAP filters pass the account name through EscapeLdapFilterValue first. The
 * Root document, holding Username, FullName, Email and a Groups list, is written as UTF-8 to the
 * path Main stores in the static field before the work starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Runtime.InteropServices;

namespace GetActiveDirectoryInfo
{
    class Program
    {

        /// <summary>
        /// Set by Main from the second command-line argument and read only when the XML file is
        /// written.
        /// </summary>
        private static string path = string.Empty;

        [DllImport("user32.dll", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        static int Main(string[] args)
        {
            // Any exception is caught and reported as exit code 1, whether from too few arguments,
            // a missing logged-on user or a failed directory query. Success returns 0.
            try
            {
                path = args[1];
                ActiveDirectoryGetUserInfo();
            }
            catch (Exception)
            {
                return 1;
            }
            return 0;
        }

        public static void ActiveDirectoryGetUserInfo()
        {

            var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
            var collection = searcher.Get();
            string user = (string)collection.Cast<System.Management.ManagementBaseObject>().First()["UserName"];
            string[] split = user.Split(new string[] { "\\" }, StringSplitOptions.None);
            string username = split[1];
            string domain = split[0];
            // Passing null credentials with Secure binds as the identity of the running process.
            DirectoryEntry entry = new DirectoryEntry("LDAP://" + domain, null, null, AuthenticationTypes.Secure);
            DirectorySearcher userSearcher = new System.DirectoryServices.DirectorySearcher(entry);
            userSearcher.SearchScope = System.DirectoryServices.SearchScope.Subtree;
            // Following all referrals lets the search continue into partitions held by other
            // servers.
            userSearcher.ReferralChasing = System.DirectoryServices.ReferralChasingOption.All;
            userSearcher.Filter = "(&(objectClass=user) (SAMAccountName=" + EscapeLdapFilterValue(username) + "))";
            // FindOne returns null when no account matches, and GetProperty then throws, which
            // Main reports as exit code 1.
            SearchResult userResult = userSearcher.FindOne();

            XmlDocument myData = new XmlDocument();
            XmlElement mainXmlElement = myData.CreateElement("Root");
            myData.AppendChild(mainXmlElement);

            XmlElement nameXmlElement = myData.CreateElement("Username");
            nameXmlElement.InnerText = username;
            mainXmlElement.AppendChild(nameXmlElement);

            XmlElement fullnameXmlElement = myData.CreateElement("FullName");
            fullnameXmlElement.InnerText = GetProperty(userResult, "cn");
            mainXmlElement.AppendChild(fullnameXmlElement);

            XmlElement emailXmlElement = myData.CreateElement("Email");
            emailXmlElement.InnerText = GetProperty(userResult, "mail");
            mainXmlElement.AppendChild(emailXmlElement);


            List<String> userGroups = GetUserGroupMembership(username, domain);

            XmlElement groupsXmlElement = myData.CreateElement("Groups");
            foreach (String group in userGroups)
            {
                XmlElement groupXmlElement = myData.CreateElement("Group");
                groupXmlElement.InnerText = group;
                groupsXmlElement.AppendChild(groupXmlElement);
            }

            mainXmlElement.AppendChild(groupsXmlElement);


            String XMLContents = myData.OuterXml;
            // The old file is removed first so that OpenOrCreate starts empty. Otherwise a shorter
            // document would leave trailing bytes of the previous one in the file.
            File.Delete(path);
            FileStream fs = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
            var data = Encoding.UTF8.GetBytes(XMLContents);
            fs.Write(data, 0, data.Length);
            fs.Flush();
            fs.Close();
        }

        public static string GetProperty(SearchResult searchResult, string PropertyName)
        {
            // Only the first value of a multi-valued attribute is used. An absent attribute gives
            // an empty string, so the XML element is still written, just empty.
            if (searchResult.Properties.Contains(PropertyName))
            {
                return searchResult.Properties[PropertyName][0].ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        static List<String> GetUserGroupMembership(String user, String domain)
        {

            List<String> groupColl = new List<String>();
            DirectoryEntry de = new DirectoryEntry("LDAP://" + domain, null, null, AuthenticationTypes.Secure);
            DirectorySearcher deSearch = new DirectorySearcher(de, "(sAMAccountName=" + EscapeLdapFilterValue(user) + ")");

            SearchResult result = deSearch.FindOne();

            if (null != result)
            {
                DirectoryEntry entry = new DirectoryEntry(result.Path);
                // The ADSI Groups method returns an enumerable of group objects, and each one is
                // wrapped in its own DirectoryEntry below.
                object members = entry.Invoke("Groups", new object[] { });
                DirectoryEntry group;
                foreach (object member in (IEnumerable)members)
                {
                    group = new DirectoryEntry(member);
                    try
                    {
                        // Name is a relative name such as CN=Admins, so the text after "=" is
                        // "Admins". If there is no "=", split[1] throws and the catch keeps the
                        // full Name instead.
                        string[] split = group.Name.Split(new string[] { "=" }, StringSplitOptions.None);
                        groupColl.Add(split[1]);
                    }
                    catch
                    {
                        groupColl.Add(group.Name);
                    }
                    group.Dispose();
                }
            }
            return groupColl;

        }

        private static string EscapeLdapFilterValue(string value)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                // Each filter metacharacter becomes a backslash and its two-digit hex code. For
                // example, a*b becomes a\2ab, so the asterisk is matched literally rather than as
                // a wildcard.
                switch (ch)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }

    }
}
