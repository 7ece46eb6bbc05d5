/*
 * Keeps the product's licence state in the current user's registry and refreshes it from a remote
 * licensing service. CheckForLicenseUpdate reads the stored serial, sends it with the machine
 * identifier from FingerPrint to the service, and passes the JSON reply to SaveLicenseToRegistry.
 * That method writes the serial plus one SHA-256 hex digest per feature flag, each built by
 * Sha256_hash from the flag's text, the serial and a per-flag constant. GetLicenseFromRegistry
 * works the other way: it recomputes the digest a true flag would have and compares, so a flag
 * reads true only when its stored digest matches.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using SimpleEdi.Model;
using System;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows;

namespace SimpleEdi.Helper
{
    static class LicenseHelper
    {
        /// <summary>
        /// Subkey path under HKEY_CURRENT_USER; every method opens it with CreateSubKey, which
        /// creates the key when it does not exist yet.
        /// </summary>
        static readonly string globalPath = "Software\\Northwind Soft\\EDI";

        public static void CheckForLicenseUpdate()
        {
            // Every failure, from a network error to bad JSON, is swallowed here, so callers never
            // see an exception, and the stored licence stays as it was when the failure comes
            // before the save.
            try
            {
                DataSerial dataSerial = new DataSerial();
                RegistryKey rk = Registry.CurrentUser;
                rk = rk.CreateSubKey(LicenseHelper.globalPath);


                string serial = (string)rk.GetValue("Serial");

                // Without a saved serial there is nothing to check, so no request is made.
                if (string.IsNullOrEmpty(serial))
                {
                    return;
                }

                WebClient wc = new WebClient();
                wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // The serial and machine identifier go in the query string, and the response body
                // is expected to be JSON matching DataSerial.
                string dataString = wc.DownloadString("http://www.licensing-server.example/Serials/CheckKeyUpdate?key="+serial+"&Identifier="+ FingerPrint.GetIdentifier());
                dataSerial = JsonConvert.DeserializeObject<DataSerial>(dataString);
                SaveLicenseToRegistry(dataSerial);
            }
            catch (Exception)
            {
            }
        }

        public static void SaveLicenseToRegistry(DataSerial data)
        {
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(LicenseHelper.globalPath);
            if (rk != null)
            {
                string install = (string)rk.GetValue("Install");
                // The serial is stored as plain text because GetLicenseFromRegistry needs it to
                // recompute every digest.
                rk.SetValue("Serial", data.Key);
                // bool.ToString gives "True" or "False", so the digest depends on the flag value;
                // with serial K, the stored tva value is the hex SHA-256 of "True" + K + the TVA
                // constant when HasTVA is set.
                rk.SetValue("tva", Sha256_hash(data.HasTVA.ToString()+data.Key+ "LICENSE_SALT_PLACEHOLDER_TVA"));
                rk.SetValue("ir", Sha256_hash(data.HasIR.ToString() + data.Key + "LICENSE_SALT_PLACEHOLDER_IR"));
                rk.SetValue("is", Sha256_hash(data.HasIS.ToString() + data.Key + "LICENSE_SALT_PLACEHOLDER_IS"));
                rk.SetValue("isSimplifie", Sha256_hash(data.HasISSimplifie.ToString() + data.Key + "LICENSE_SALT_PLACEHOLDER_ISSimplifie"));
                rk.SetValue("isPlus", Sha256_hash(data.HasISPlus.ToString() + data.Key + "LICENSE_SALT_PLACEHOLDER_ISPlus"));
                rk.SetValue("isSalesState", Sha256_hash(data.HasSalesState.ToString() + data.Key + "LICENSE_SALT_PLACEHOLDER_ISSalesState"));
                rk.SetValue("isTaxPro", Sha256_hash(data.HasTaxPro.ToString() + data.Key + "LICENSE_SALT_PLACEHOLDER_ISTaxPro"));
                rk.SetValue("isPaymentDeadLine", Sha256_hash(data.HasPaymentDeadLine.ToString() + data.Key + "LICENSE_SALT_PLACEHOLDER_ISPaymentDeadLine"));
                rk.SetValue("isNonResidentTav", Sha256_hash(data.HasNonResidentTav.ToString() + data.Key + "LICENSE_SALT_PLACEHOLDER_ISNonResidentTav"));
                rk.SetValue("isTavRas", Sha256_hash(data.HasTavRas.ToString() + data.Key + "LICENSE_SALT_PLACEHOLDER_ISTavRas"));
            }
        }

        public static DataSerial GetLicenseFromRegistry()
        {
            DataSerial dataSerial = new DataSerial();
            RegistryKey rk = Registry.CurrentUser;
            rk = rk.CreateSubKey(LicenseHelper.globalPath);
            string serial = (string)rk.GetValue("Serial");
            string tvaValue = (string)rk.GetValue("tva");
            string irValue = (string)rk.GetValue("ir");
            string isValue = (string)rk.GetValue("is");
            dataSerial.Key = serial;
            // No serial means no licence has been saved, so null is returned instead of an object
            // with the flags checked.
            if (serial == null)
            {
                return null;
            }
            //tva
            if (tvaValue.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_TVA")))
            {
                dataSerial.HasTVA = true;
            }
            //ir
            if (irValue.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_IR")))
            {
                dataSerial.HasIR = true;
            }
            //is
            if (isValue.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_IS")))
            {
                dataSerial.HasIS = true;
            }
            //isSimplifie
            if (rk.GetValue("isSimplifie") != null)
            {
                // This flag and each later one is read only when its value exists; otherwise the
                // else branch writes an empty string, which never equals a 64-character digest, so
                // the flag stays false until SaveLicenseToRegistry writes a real one.
                string isSimplifieValue = (string)rk.GetValue("isSimplifie");
                if (isSimplifieValue.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_ISSimplifie")))
                {
                    dataSerial.HasISSimplifie = true;
                }
            }
            else {rk.SetValue("isSimplifie", string.Empty);}

            //isPlus
            if (rk.GetValue("isPlus") != null)
            {
                string isPlusValue = (string)rk.GetValue("isPlus");
                if (isPlusValue.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_ISPlus")))
                {
                    dataSerial.HasISPlus = true;
                }
            }
            else { rk.SetValue("isPlus", string.Empty); }
            //isSalesState
            if (rk.GetValue("isSalesState") != null)
            {
                string isSalesStateValue = (string)rk.GetValue("isSalesState");
                if (isSalesStateValue.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_ISSalesState")))
                {
                    dataSerial.HasSalesState = true;
                }
            }
            else { rk.SetValue("isSalesState", string.Empty); }
            //isTaxPro
            if (rk.GetValue("isTaxPro") != null)
            {
                string isTaxProValue = (string)rk.GetValue("isTaxPro");
                if (isTaxProValue.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_ISTaxPro")))
                {
                    dataSerial.HasTaxPro = true;
                }
            }
            else { rk.SetValue("isTaxPro", string.Empty); }
            //isPaymentDeadLine
            if (rk.GetValue("isPaymentDeadLine") != null)
            {
                string isValue21 = (string)rk.GetValue("isPaymentDeadLine");
                if (isValue21.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_ISPaymentDeadLine")))
                {
                    dataSerial.HasPaymentDeadLine = true;
                }
            }
            else { rk.SetValue("isPaymentDeadLine", string.Empty); }
            //isNonResidentTav
            if (rk.GetValue("isNonResidentTav") != null)
            {
                string isValue22 = (string)rk.GetValue("isNonResidentTav");
                if (isValue22.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_ISNonResidentTav")))
                {
                    dataSerial.HasNonResidentTav = true;
                }
            }
            else { rk.SetValue("isNonResidentTav", string.Empty); }
            //isTavRas
            if (rk.GetValue("isTavRas") != null)
            {
                string isValue23 = (string)rk.GetValue("isTavRas");
                if (isValue23.Equals(Sha256_hash(true.ToString() + dataSerial.Key + "LICENSE_SALT_PLACEHOLDER_ISTavRas")))
                {
                    dataSerial.HasTavRas = true;
                }
            }
            else { rk.SetValue("isTavRas", string.Empty); }
            // The result carries the serial and every flag whose digest matched; flags whose value
            // is absent or does not match keep whatever the new DataSerial had.
            return dataSerial;
        }

        /// <summary>
        /// Returns the SHA-256 of the UTF-8 bytes of value as lowercase hex, two digits per byte,
        /// so the result is always 64 characters long; for example, a byte 10 becomes "0a".
        /// </summary>
        public static string Sha256_hash(string value)
        {
            StringBuilder Sb = new StringBuilder();

            using (SHA256 hash = SHA256.Create())
            {
                Encoding enc = Encoding.UTF8;
                byte[] result = hash.ComputeHash(enc.GetBytes(value));

                foreach (byte b in result)
                    Sb.Append(b.ToString("x2"));
            }

            return Sb.ToString();
        }
    }
}
