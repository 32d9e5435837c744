/*
 * Runs the GetActiveDirectoryInfo program in-process against a sample LDIF directory and checks
 * the XML it writes for one user. Each test picks the user through environment variables and calls
 * the program's Main through reflection, with the output path as the second argument. It then
 * reads the written document back with Written.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Xunit;

namespace Suite.Tests
{
    public class DirectoryInfoTool
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own output path from a
        /// new folder.
        /// </summary>
        readonly string _out = Path.Combine(Catalogue.NewFolder(), "user.xml");

        static int Main(string user, params string[] args)
        {
            Environment.SetEnvironmentVariable("AD_DIRECTORY_LDIF", Path.Combine(Catalogue.Root, "stubs", "DirectoryServices", "sample.ldif"));
            Environment.SetEnvironmentVariable("USERDOMAIN", "EXAMPLE");
            Environment.SetEnvironmentVariable("USERNAME", user);
            // Main is static and not public, so it is found with NonPublic binding flags; its int
            // result is the exit code the tests compare.
            var main = Assembly.Load("GetActiveDirectoryInfo").GetType("GetActiveDirectoryInfo.Program")
                .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            return (int)main.Invoke(null, new object[] { args });
        }

        XmlElement Written()
        {
            var doc = new XmlDocument();
            doc.Load(_out);
            return doc.DocumentElement;
        }

        [Fact]
        public void WritesTheLoggedOnUsersNameMailAndGroups()
        {
            Assert.Equal(0, Main("ann", "x", _out));
            var root = Written();
            Assert.Equal("ann", root["Username"].InnerText);
            Assert.Equal("Ann Smith", root["FullName"].InnerText);
            Assert.Equal("ann.smith@example.com", root["Email"].InnerText);
            Assert.Equal(new[] { "Sales", "Staff", "VPN Users" }, root["Groups"].ChildNodes.Cast<XmlNode>().Select(g => g.InnerText));
        }

        [Fact]
        public void AUserWithoutMailGetsAnEmptyEmail()
        {
            // Filling the file with 4096 characters of junk first shows the program replaces an
            // existing file: a leftover tail would make Load fail.
            File.WriteAllText(_out, new string('x', 4096));
            Assert.Equal(0, Main("carl", "x", _out));
            Assert.Equal("", Written()["Email"].InnerText);
            Assert.Equal("Staff", Written()["Groups"].InnerText);
        }

        [Fact]
        public void FailuresGiveOneAndWriteNothing()
        {
            // With only one argument there is no output path, and the result is 1.
            Assert.Equal(1, Main("ann", "x"));
            Assert.Equal(1, Main("zed", "x", _out));
            Assert.False(File.Exists(_out));
            // Escaped, a* is a name, not a pattern that would find ann.
            Assert.Equal(1, Main("a*", "x", _out));
            Assert.False(File.Exists(_out));
        }
    }
}
