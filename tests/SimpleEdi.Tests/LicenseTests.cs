/*
 * Round-trips licence flags through the registry key that LicenseHelper uses. A DataSerial is
 * saved and read back, and each flag reads true only when its stored value matches what the saved
 * serial produces. Values edited by hand, with their case changed, or left under a different
 * serial all read as false.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using SimpleEdi.Helper;
using Xunit;

namespace SimpleEdi.Tests
{
    /// <summary>
    /// The registry part of the licence code, on the registry that Mono emulates. Each test
    /// removes the key that it wrote.
    /// </summary>
    public class LicenseTests : IDisposable
    {
        /// <summary>
        /// Reads LicenseHelper's private static globalPath by reflection, so the tests use the same
        /// key as the code.
        /// </summary>
        private static readonly string KeyPath = (string)typeof(LicenseHelper).GetField("globalPath", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        public LicenseTests()
        {
            // Starts each test with no key; passing false keeps DeleteSubKeyTree from throwing
            // when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
            // The parent is the path before the last backslash. It is removed only when left
            // empty, so keys or values written by others stay.
            var parent = KeyPath.Substring(0, KeyPath.LastIndexOf('\\'));
            using (var key = Registry.CurrentUser.OpenSubKey(parent))
                if (key != null && key.SubKeyCount == 0 && key.ValueCount == 0)
                    Registry.CurrentUser.DeleteSubKey(parent);
        }

        [Fact]
        public void SavedFlagsComeBackAsTheyWereSaved()
        {
            var saved = new DataSerial { Key = "K-1", HasTVA = true, HasIS = true, HasISPlus = true, HasTaxPro = true, HasTavRas = true };
            LicenseHelper.SaveLicenseToRegistry(saved);

            var read = LicenseHelper.GetLicenseFromRegistry();

            Assert.Equal("K-1", read.Key);
            // Flags left unset on save, such as HasIR, read back false.
            Assert.Equal(
                (true, false, true, true, false, false, true, false, false, true),
                (read.HasTVA, read.HasIR, read.HasIS, read.HasISPlus, read.HasISSimplifie, read.HasSalesState, read.HasTaxPro, read.HasPaymentDeadLine, read.HasNonResidentTav, read.HasTavRas));
        }

        [Fact]
        public void AValueChangedByHandOrUnderAnotherSerialGivesNoFlag()
        {
            LicenseHelper.SaveLicenseToRegistry(new DataSerial { Key = "K-1", HasTVA = true, HasIR = true, HasIS = true });
            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                // A plain hash of "True" is not what the code stores, so HasTVA reads false.
                // Upper-casing the stored "is" value also breaks the match.
                key.SetValue("tva", LicenseHelper.Sha256_hash("True"));
                key.SetValue("is", ((string)key.GetValue("is")).ToUpperInvariant());
            }

            var read = LicenseHelper.GetLicenseFromRegistry();
            Assert.Equal((false, true, false), (read.HasTVA, read.HasIR, read.HasIS));

            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
                key.SetValue("Serial", "K-2");
            Assert.False(LicenseHelper.GetLicenseFromRegistry().HasIR);
        }

        [Fact]
        public void NoSerialGivesNoLicence()
        {
            Assert.Null(LicenseHelper.GetLicenseFromRegistry());
        }
    }
}
