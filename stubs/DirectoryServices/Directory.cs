// Stand-in for an Active Directory domain controller reached through ADSI (System.DirectoryServices),
// a Windows host that Mono does not implement. The directory is an LDIF file named by the environment
// variable AD_DIRECTORY_LDIF; its entries' DC= parts name the domain that "LDAP://DOMAIN" reaches.
// DirectorySearcher evaluates the filters that GetActiveDirectoryInfo builds (&, |, !, equality with
// * as a substring wildcard, the \xx escapes) over the entries; Invoke("Groups") gives the groups that
// an entry's memberOf names.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.DirectoryServices
{
    [Flags]
    public enum AuthenticationTypes { None = 0, Secure = 1 }

    public enum SearchScope { Base = 0, OneLevel = 1, Subtree = 2 }

    public enum ReferralChasingOption { None = 0, Subordinate = 32, External = 64, All = 96 }

    /// <summary>One entry of the directory: its distinguished name and its attributes.</summary>
    internal class LdifEntry
    {
        public string Dn;
        public readonly Dictionary<string, List<string>> Attributes = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public IEnumerable<string> Values(string name)
        {
            List<string> values;
            return Attributes.TryGetValue(name, out values) ? values : Enumerable.Empty<string>();
        }
    }

    internal static class Directory
    {
        /// <summary>The directory's entries, read anew from the LDIF file on each bind.</summary>
        public static List<LdifEntry> Read()
        {
            string path = Environment.GetEnvironmentVariable("AD_DIRECTORY_LDIF");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new COMException("The server is not operational.");
            var entries = new List<LdifEntry>();
            LdifEntry entry = null;
            var lines = new List<string>();
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.StartsWith(" ") && lines.Count > 0)
                    lines[lines.Count - 1] += line.Substring(1);
                else
                    lines.Add(line);
            }
            foreach (string line in lines)
            {
                if (line.StartsWith("#"))
                    continue;
                if (line.Trim().Length == 0)
                {
                    entry = null;
                    continue;
                }
                int colon = line.IndexOf(':');
                string name = line.Substring(0, colon);
                string value = line.Substring(colon + 1);
                if (value.StartsWith(":"))
                    value = Encoding.UTF8.GetString(Convert.FromBase64String(value.Substring(1).Trim()));
                else
                    value = value.TrimStart();
                if (name.Equals("dn", StringComparison.OrdinalIgnoreCase))
                {
                    entry = new LdifEntry { Dn = value };
                    entries.Add(entry);
                    continue;
                }
                if (!entry.Attributes.ContainsKey(name))
                    entry.Attributes[name] = new List<string>();
                entry.Attributes[name].Add(value);
            }
            return entries;
        }

        /// <summary>
        /// The entries of the domain that an "LDAP://DOMAIN[/dn]" path reaches, or a COMException when
        /// no domain of that name answers.
        /// </summary>
        public static List<LdifEntry> Bind(string path)
        {
            Match ldap = Regex.Match(path ?? "", @"^LDAP://([^/]+)", RegexOptions.IgnoreCase);
            string domain = ldap.Success ? ldap.Groups[1].Value : "";
            List<LdifEntry> entries = Read().Where(e => Regex.IsMatch(e.Dn, @"(^|,)\s*DC=" + Regex.Escape(domain) + @"\s*(,|$)", RegexOptions.IgnoreCase)).ToList();
            if (entries.Count == 0)
                throw new COMException("The specified domain either does not exist or could not be contacted.");
            return entries;
        }

        /// <summary>The "LDAP://DOMAIN" part of a path, which results and groups keep.</summary>
        public static string Server(string path)
        {
            return Regex.Match(path, @"^LDAP://[^/]+", RegexOptions.IgnoreCase).Value;
        }

        /// <summary>The first relative part of a distinguished name, such as "CN=Sales".</summary>
        public static string FirstRdn(string dn)
        {
            return Regex.Match(dn, @"^(\\.|[^,])*").Value.Trim();
        }
    }

    public class DirectoryEntry
    {
        private readonly string _path;

        /// <summary>
        /// The user name, password and authentication type are dropped here, whereas the real
        /// DirectoryEntry binds to the server with them.
        /// </summary>
        public DirectoryEntry(string path, string username, string password, AuthenticationTypes authenticationType)
        {
            _path = path;
        }

        public DirectoryEntry(string path)
        {
            _path = path;
        }

        /// <summary>Wraps a directory object that Invoke handed out.</summary>
        public DirectoryEntry(object adsObject)
        {
            // The real constructor wraps a native ADSI object, while this one only casts, so any
            // object that is not a DirectoryEntry throws InvalidCastException.
            _path = ((DirectoryEntry)adsObject)._path;
        }

        internal string Path { get { return _path; } }

        /// <summary>A directory connection holds a native handle; this stand-in's file holds none.</summary>
        public void Dispose()
        {
        }

        /// <summary>The entry's relative name, such as "CN=Sales".</summary>
        public string Name { get { return Directory.FirstRdn(Dn()); } }

        private string Dn()
        {
            Match dn = Regex.Match(_path, @"^LDAP://[^/]+/(.+)$", RegexOptions.IgnoreCase);
            return dn.Success ? dn.Groups[1].Value : "";
        }

        /// <summary>ADSI's "Groups" method: the groups that the entry is directly a member of.</summary>
        public object Invoke(string methodName, params object[] args)
        {
            // The real Invoke calls any method of the native object, but this stub knows only
            // Groups and throws COMException for any other name.
            if (!methodName.Equals("Groups", StringComparison.OrdinalIgnoreCase))
                throw new COMException("Unknown name.");
            string server = Directory.Server(_path);
            LdifEntry entry = Directory.Bind(_path).FirstOrDefault(e => e.Dn.Equals(Dn(), StringComparison.OrdinalIgnoreCase));
            if (entry == null)
                throw new COMException("There is no such object on the server.");
            return entry.Values("memberOf").Select(group => (object)new DirectoryEntry(server + "/" + group)).ToList();
        }
    }

    public class ResultPropertyValueCollection : ReadOnlyCollectionBase
    {
        internal ResultPropertyValueCollection(IEnumerable<string> values)
        {
            foreach (string value in values)
                InnerList.Add(value);
        }

        public object this[int index] { get { return InnerList[index]; } }
    }

    public class ResultPropertyCollection
    {
        private readonly LdifEntry _entry;

        internal ResultPropertyCollection(LdifEntry entry)
        {
            _entry = entry;
        }

        public bool Contains(string propertyName) { return _entry.Attributes.ContainsKey(propertyName); }

        public ResultPropertyValueCollection this[string name] { get { return new ResultPropertyValueCollection(_entry.Values(name)); } }
    }

    public class SearchResult
    {
        internal SearchResult(string path, LdifEntry entry)
        {
            Path = path;
            Properties = new ResultPropertyCollection(entry);
        }

        public string Path { get; private set; }

        public ResultPropertyCollection Properties { get; private set; }
    }

    public class DirectorySearcher
    {
        private readonly DirectoryEntry _root;

        public DirectorySearcher(DirectoryEntry searchRoot) : this(searchRoot, "(objectClass=*)") { }

        public DirectorySearcher(DirectoryEntry searchRoot, string filter)
        {
            _root = searchRoot;
            Filter = filter;
            SearchScope = SearchScope.Subtree;
        }

        public string Filter { get; set; }

        /// <summary>
        /// SearchScope and ReferralChasing are stored but never read: FindOne searches every entry
        /// of the domain, whatever the root's own DN, unlike the real searcher, which limits the
        /// search to the scope under its root.
        /// </summary>
        public SearchScope SearchScope { get; set; }

        public ReferralChasingOption ReferralChasing { get; set; }

        /// <summary>The first entry of the domain that the filter matches, or null.</summary>
        public SearchResult FindOne()
        {
            string server = Directory.Server(_root.Path);
            foreach (LdifEntry entry in Directory.Bind(_root.Path))
            {
                int at = 0;
                bool match = Matches(Filter, ref at, entry);
                if (at != Filter.TrimEnd().Length)
                    throw new ArgumentException("The (" + Filter + ") search filter is invalid.");
                if (match)
                    return new SearchResult(server + "/" + entry.Dn, entry);
            }
            return null;
        }

        private static void SkipSpace(string filter, ref int at)
        {
            while (at < filter.Length && char.IsWhiteSpace(filter[at]))
                at++;
        }

        private static bool Matches(string filter, ref int at, LdifEntry entry)
        {
            SkipSpace(filter, ref at);
            if (at >= filter.Length || filter[at] != '(')
                throw new ArgumentException("The (" + filter + ") search filter is invalid.");
            at++;
            bool result;
            char op = filter[at];
            if (op == '&' || op == '|' || op == '!')
            {
                at++;
                var parts = new List<bool>();
                SkipSpace(filter, ref at);
                while (at < filter.Length && filter[at] == '(')
                {
                    parts.Add(Matches(filter, ref at, entry));
                    SkipSpace(filter, ref at);
                }
                result = op == '&' ? parts.All(p => p) : op == '|' ? parts.Any(p => p) : !parts.Single();
            }
            else
            {
                int end = filter.IndexOf(')', at);
                if (end < 0)
                    throw new ArgumentException("The (" + filter + ") search filter is invalid.");
                string item = filter.Substring(at, end - at);
                at = end;
                int equals = item.IndexOf('=');
                if (equals <= 0 || item.IndexOf('(') >= 0)
                    throw new ArgumentException("The (" + filter + ") search filter is invalid.");
                string pattern = "^" + string.Join(".*", item.Substring(equals + 1).Split('*').Select(part => Regex.Escape(Unescape(part)))) + "$";
                result = entry.Values(item.Substring(0, equals).Trim()).Any(v => Regex.IsMatch(v, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline));
            }
            if (at >= filter.Length || filter[at] != ')')
                throw new ArgumentException("The (" + filter + ") search filter is invalid.");
            at++;
            return result;
        }

        /// <summary>Turns each \xx escape of a filter value back into its character.</summary>
        private static string Unescape(string value)
        {
            return Regex.Replace(value, @"\\([0-9a-fA-F]{2})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
        }
    }
}
