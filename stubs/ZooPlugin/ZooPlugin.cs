// Stand-in for the licence server host's plug-in assembly (namespace ZooPlugin). The host is not
// rebuilt here: this holds only the types and members that the CS_LANZoo plug-in uses.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZooPlugin
{
    public interface IZooPlugin3
    {
        Guid ZooPluginId();
        string Organization();
        string Address();
        string Country();
        string Email();
        string Phone();
        string Fax();
        string Web();
        Guid RhinoPluginId();
        string ProductTitle();
        string ProductKeyTextMask();
        int ValidateProductKey(string productKey, out ZooPluginLicenseData licenseData);
        string FormatErrorMessage(int messageId, CultureInfo locale);
        int ValidateProductKeyUI(string productKey, out string validatedKey);
        int ValidateProductKeyUI(string productKey, out string validatedKey, out List<string> clusterSerialNumbers);
        int OnDeleteLicense(string productKey, out string errorMessage);
        bool IsReleased { get; }
    }

    public enum LicenseBuildType
    {
        Release
    }

    public class ZooPluginLicenseData
    {
        public string ProductLicense { get; set; }
        public string SerialNumber { get; set; }
        public string LicenseTitle { get; set; }
        public LicenseBuildType BuildType { get; set; }
        public int LicenseCount { get; set; }
        public DateTime? DateToExpire { get; set; }

        /// <summary>
        /// True when the key and serial number are set and the licence has not expired.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(ProductLicense) && !string.IsNullOrEmpty(SerialNumber)
                && (DateToExpire == null || DateToExpire.Value >= DateTime.Today);
        }
    }
}
