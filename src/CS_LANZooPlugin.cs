/*
 * Implements a Zoo license plugin that reports fixed product and vendor identity values and checks
 * product keys through a native validator. ValidateProductKey passes the key to the native
 * routine, which fills a serial-number buffer along with seat, version and expiry outputs. A
 * nonzero result or a version below 2 rejects the key; otherwise the outputs are copied into a
 * ZooPluginLicenseData. Both ValidateProductKeyUI overloads route through that same method, and no
 * state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZooPlugin;
using System.Globalization;
using System.Runtime.InteropServices;

namespace CS_LANZoo
{
    /// <summary>
    /// Each identity method returns a constant, so the host sees the same ids and contact data on
    /// every call.
    /// </summary>
    public class CS_LANZooPlugin : IZooPlugin3
    {
        /// <summary>
        /// The serial buffer and its capacity are passed together so the native side knows how many
        /// UTF-16 characters it may write, and the five ints come back through ref.
        /// </summary>
        [DllImport("CS_Zoo_Service.dll", EntryPoint = "CS_LicKey_Validator", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CS_LicKey_Validator(string productKey, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder SerialNumber, int SerialNumber_Length,
                                             ref int iLicensedNumSeats, ref int iProductVersion, ref int iExpireDay, ref int iExpireMonth, ref int iExpireYear);

        public Guid ZooPluginId()
        {
            return new Guid("D4566C56-62B6-4AC8-AAFB-C2A3E06A993C");
        }

        public string Organization()
        {
            return "Obrinor";
        }

        public string Address()
        {
            return "Sample Street 1, 00000 Sampletown";
        }

        public string Country()
        {
            return "Germany";
        }

        public string Email()
        {
            return "support@vendor.example";
        }

        public string Phone()
        {
            return "+00 - 000 - 000 0000";
        }

        public string Fax()
        {
            return "n/a";
        }

        public string Web()
        {
            return "https://www.vendor.example";
        }

        public Guid RhinoPluginId()
        {
            return new Guid("C696F0B8-5807-460F-987B-9D1DDB41472D");
        }

        public string ProductTitle()
        {
            return "Obrinor Modeling Plugin";
        }

        public string ProductKeyTextMask()
        {
            return "\\CYP2-AAAA-AAAA-AAAA-AAAA-AAAA-AAAA-AAAA-AAAA";
        }

        /// <summary>
        /// Returns -1 for a missing or rejected key and the native result on success; licenseData
        /// is created first so the out parameter is set even on an early return.
        /// </summary>
        public int ValidateProductKey(string productKey, out ZooPluginLicenseData licenseData)
        {
            licenseData = new ZooPluginLicenseData();
            if (string.IsNullOrEmpty(productKey))
                return -1;

            // The buffer capacity and the length argument share this value, so they cannot
            // disagree.
            int iMaxSize = 128;
            StringBuilder stringBuilder = new StringBuilder(iMaxSize);
            // These start values are what the checks below see if the native call leaves an output
            // unchanged; a version left at 0 fails the version check.
            int iLicensedNumSeats = -1;
            int iProductVersion = 0;
            int iExpireDay = -1;
            int iExpireMonth = -1;
            int iExpireYear = -1;

            int iRet = CS_LicKey_Validator(productKey, stringBuilder, iMaxSize, ref iLicensedNumSeats, ref iProductVersion,
                            ref iExpireDay, ref iExpireMonth, ref iExpireYear);

            // Keys for versions 0 or 1 are refused even when the native check passes, e.g. iRet 0
            // with version 1 returns -1.
            if ((iRet != 0) || (iProductVersion < 2))
                return -1;

            licenseData.ProductLicense = productKey;
            licenseData.SerialNumber = stringBuilder.ToString();

            if (iProductVersion == 2)
                licenseData.LicenseTitle = "Obrinor Modeling License 2.0";

            licenseData.BuildType = LicenseBuildType.Release;
            licenseData.LicenseCount = iLicensedNumSeats; //Yes we support network license

            // A year of 2099 or later means no expiry; otherwise DateTime throws
            // ArgumentOutOfRangeException for out-of-range parts, e.g. a month left at -1.
            if (iExpireYear > 2098)
                licenseData.DateToExpire = null; //No limit
            else
            {
                DateTime dtExpiration = new DateTime(iExpireYear, iExpireMonth, iExpireDay);
                licenseData.DateToExpire = dtExpiration;
            }

            licenseData.IsValid(); //is Valid Checking
            // iRet is 0 here, since every nonzero value returned earlier.
            return iRet;  // Ok . Valid license
        }
        /// <summary>
        /// Gives the same text for every message id and locale.
        /// </summary>
        public string FormatErrorMessage(int messageId, CultureInfo locale)
        {
            return "The license is invalid.";
        }
        private string Scramble(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            List<char> characterList = new List<char>(input);
            char[] scrambledChars = new char[characterList.Count];
            Random random = new Random();
            for (int i = characterList.Count - 1; i >= 0; i--)
            {
                int randomIndex = random.Next(i);
                scrambledChars[i] = characterList[randomIndex];
                characterList.RemoveAt(randomIndex);
            }
            return new string(scrambledChars);
        }
        public int ValidateProductKeyUI(string productKey, out string validatedKey)
        {
            return ValidateProductKeyUI(productKey, out validatedKey, out _);
        }
        /// <summary>
        /// Discards the license data, echoes the key unchanged as validatedKey even when validation
        /// fails, and returns an empty cluster list.
        /// </summary>
        public int ValidateProductKeyUI(string productKey, out string validatedKey,
                                    out List<string> clusterSerialNumbers)
        {
            ZooPluginLicenseData licenseData;
            int iRet = ValidateProductKey(productKey, out licenseData);

            validatedKey = productKey;

            clusterSerialNumbers = new List<string>();
            return iRet;
        }
        /// <summary>
        /// Always reports success with an empty message.
        /// </summary>
        public int OnDeleteLicense(string productKey, out string errorMessage)
        {
            errorMessage = "";
            return 0;
        }
        public bool IsReleased { get { return true; } }  //To disable un - released licenses
    }
}
