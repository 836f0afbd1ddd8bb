/*
 * Checks ProfileReader against profile keys that the tests write under the current user's
 * registry. xUnit builds a new instance for each test, so the constructor clears the profiles tree
 * and creates a temporary folder, and Dispose deletes that folder. WriteStore saves a path as
 * null-terminated UTF-16 bytes in a binary value. ExistingFile creates a real file, so the tests
 * can tell paths that exist from paths that do not.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using TORTEZA.PrinoVex.Recovery.OutlookFile.OutlookFileEngine;
using Xunit;

namespace PrinoVex.Tests
{
    /// <summary>
    /// Reads keys written into the current user's registry; run with HOME at a fresh folder.
    /// </summary>
    public class ProfileReaderTests : IDisposable
    {
        private const string ProfilesPath = @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
        private readonly string m_strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public ProfileReaderTests()
        {
            // Passing false lets this succeed when the tree is absent, so every test starts with
            // no profiles.
            Registry.CurrentUser.DeleteSubKeyTree(ProfilesPath, false);
            Directory.CreateDirectory(m_strFolder);
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }

        private string ExistingFile(string name)
        {
            string strPath = Path.Combine(m_strFolder, name);
            // Only the file's existence matters to the reader, so it is left empty.
            File.WriteAllText(strPath, "");
            return strPath;
        }

        private static void WriteStore(string profile, string subkey, string path)
        {
            using (RegistryKey objKey = Registry.CurrentUser.CreateSubKey(ProfilesPath + "\\" + profile + "\\" + subkey))
            {
                // A null path creates the subkey without the value, as the "empty" profile needs.
                if (path != null)
                    objKey.SetValue("001f6700", Encoding.Unicode.GetBytes(path + "\0"), RegistryValueKind.Binary);
            }
        }

        [Fact]
        public void ReadsExistingStorageFilesOfProfilesThatHaveThem()
        {
            string strFirst = ExistingFile("first.pst");
            string strSecond = ExistingFile("second.pst");
            WriteStore("work", "a1", strFirst);
            WriteStore("work", "b2", strSecond);
            WriteStore("work", "c3", Path.Combine(m_strFolder, "gone.pst"));
            WriteStore("empty", "d4", null);

            Profile[] objProfiles = new ProfileReader().ReadRegisteryForOutlookProfiles();

            // Only "work" comes back, because "empty" stored no path; gone.pst is also left out of
            // its list.
            Profile objProfile = Assert.Single(objProfiles);
            Assert.Equal("work", objProfile.ProfileName);
            // The list is sorted because the test does not fix the order in which subkeys are
            // read.
            Assert.Equal(new[] { strFirst, strSecond }, objProfile.PSTFiles.OrderBy(p => p));
        }

        [Fact]
        public void ProfileWhoseFilesAreGoneComesBackWithAnEmptyList()
        {
            WriteStore("old", "a1", Path.Combine(m_strFolder, "gone.pst"));

            Profile objProfile = Assert.Single(new ProfileReader().ReadRegisteryForOutlookProfiles());

            Assert.Equal("old", objProfile.ProfileName);
            Assert.Empty(objProfile.PSTFiles);
        }

        [Fact]
        public void NoProfilesKeyGivesNull()
        {
            Assert.Null(new ProfileReader().ReadRegisteryForOutlookProfiles());
        }

        [Fact]
        public void PSTlocationGivesTheValueAsTwoHexDigitsAByte()
        {
            string strKey = ProfilesPath + @"\work\a1";
            using (RegistryKey objKey = Registry.CurrentUser.CreateSubKey(strKey))
                objKey.SetValue("01023d00", new byte[] { 0x0A, 0xBC, 0x01 }, RegistryValueKind.Binary);

            ProfileReader objReader = new ProfileReader();

            // Each byte becomes two uppercase digits, so 0x0A, 0xBC and 0x01 give 0ABC01.
            Assert.Equal("0ABC01", objReader.PSTlocation(strKey));
            // A key that does not exist yields an empty string, not null.
            Assert.Equal("", objReader.PSTlocation(ProfilesPath + @"\missing"));
        }
    }
}
