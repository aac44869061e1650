/*
 * Checks the CS_LANZoo plug-in through the host's interface: its fixed identifiers and release
 * flag, refusal of both an empty and a well-formed key with code -1, the message for that code,
 * and a delete that succeeds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;
using ZooPlugin;

namespace CS_LANZoo.Tests
{
    // Each test holds the plug-in as the host does, through IZooPlugin3.
    public class CS_LANZooPluginTests
    {
        /// <summary>
        /// xUnit creates a new test-class instance for each test, so every test gets its own
        /// plug-in.
        /// </summary>
        private readonly IZooPlugin3 plugin = new CS_LANZooPlugin();

        [Fact]
        public void IdentifiesTheProduct()
        {
            Assert.Equal(new Guid("D4566C56-62B6-4AC8-AAFB-C2A3E06A993C"), plugin.ZooPluginId());
            Assert.Equal(new Guid("C696F0B8-5807-460F-987B-9D1DDB41472D"), plugin.RhinoPluginId());
            Assert.True(plugin.IsReleased);
        }

        // The empty key is refused before the native validator; the other goes through it.
        [Theory]
        [InlineData("")]
        [InlineData("CYP2-1234-5678-9ABC-DEF0-1234-5678-9ABC-DEF0")]
        public void AddingALicenceRefusesTheKey(string key)
        {
            Assert.Equal(-1, plugin.ValidateProductKeyUI(key, out string validatedKey, out List<string> clusterSerialNumbers));
            // A refused key still comes back unchanged as the validated key, and the serial-number
            // list is empty rather than null.
            Assert.Equal(key, validatedKey);
            Assert.Empty(clusterSerialNumbers);

            Assert.Equal(-1, plugin.ValidateProductKey(key, out ZooPluginLicenseData licenseData));
            // Refusal still yields a licence-data object, and with ProductLicense null its IsValid
            // returns false.
            Assert.NotNull(licenseData);
            Assert.Null(licenseData.ProductLicense);
        }

        [Fact]
        public void SaysWhyAKeyFailed()
        {
            // This is the same -1 that both validators return above.
            Assert.Equal("The license is invalid.", plugin.FormatErrorMessage(-1, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void DeletesALicence()
        {
            Assert.Equal(0, plugin.OnDeleteLicense("CYP2-1234-5678-9ABC-DEF0-1234-5678-9ABC-DEF0", out string errorMessage));
            // Success is code 0 with an empty message, not null.
            Assert.Equal("", errorMessage);
        }
    }
}
