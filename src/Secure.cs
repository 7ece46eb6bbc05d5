/*
 * Gates use of the application with a 30-day trial and a serial check, all stored as values under
 * the current-user registry key named by globalPath. Algorithm is the entry point. It first runs
 * checkPassword, which validates the serial and per-module flags and publishes them through
 * APPGlobal.DataSerial. If that fails, Algorithm checks a blacklist marker, then either starts the
 * trial on first run or computes the remaining days, and offers the KeyView activation dialog at
 * each stop. Module flags are compared with the SHA-256 hex of "True", the serial and a per-module
 * suffix, while the main hash uses the install date text in place of "True".
 */
using System;
using System.IO;
using System.Resources;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace SimpleEdi
{
    public class Secure
    {
        /// <summary>
        /// Static, so it is shared by every instance. It is first set from checkPassword and then
        /// overwritten by KeyView's result whenever that dialog is shown. Algorithm can return true
        /// while this stays false, as when the user keeps using the trial.
        /// </summary>
        public static bool Activated { get; set; }
        // 1 - Create Directory or Registry
        private void FirstTime()
        {
            // CreateSubKey opens the key if it already exists, so running this again overwrites
            // the dates and blanks the serial, hash and module flags. Dates are written as short
            // date text in the current culture.
            RegistryKey sk1 = Registry.CurrentUser;
            sk1 = sk1.CreateSubKey(globalPath);
            DateTime aujourdhui = DateTime.Now;
            string stringaujourdhui = aujourdhui.ToShortDateString();
            sk1.SetValue("Install", stringaujourdhui);
            sk1.SetValue("Use", stringaujourdhui);
            sk1.SetValue("Serial", "");
            sk1.SetValue("hash", "");
            sk1.SetValue("tva", "");
            sk1.SetValue("ir", "");
            sk1.SetValue("is", "");
            sk1.SetValue("isSimplifie", "");
            sk1.SetValue("isPlus", "");
            sk1.SetValue("isSalesState", "");
            sk1.SetValue("isTaxPro", "");

        }
        // 2 - Check First date
        private string checkfirstDate()
        {
            RegistryKey sk1 = Registry.CurrentUser;
            sk1 = sk1.CreateSubKey(globalPath);
            // Returns the stored install date text. Both a missing value and an empty one give
            // "First", which Algorithm treats as a first run.
            string firstDate = (string)sk1.GetValue("Install");
            if (sk1.GetValue("Install") != null)
            {
                if (string.IsNullOrEmpty(sk1.GetValue("Install").ToString()))
                {
                    return "First";
                }
                else
                {
                    return firstDate;
                }

            }
            else
            {
                return "First";
            }

        }
        // 3 - Check Serial Key
        private bool checkPassword()
        {
            // A missing Serial value returns false before anything reaches APPGlobal. With a
            // serial present, the tva, ir and is values are read and compared directly. The later
            // flags are first tested for presence and created as empty strings when absent, so
            // later runs find them.
            DataSerial serial = new DataSerial();
            RegistryKey sk1 = Registry.CurrentUser;
            sk1 = sk1.CreateSubKey(globalPath);
            string getSerial = (string)sk1.GetValue("Serial");
            string getTVA = (string)sk1.GetValue("tva");
            string getIR = (string)sk1.GetValue("ir");
            string getIS = (string)sk1.GetValue("is");
            serial.Key = getSerial;
            if (getSerial == null)
            {
                return false;
            }
            else
            {
                // true.ToString() is "True", so the stored value must equal Sha256_hash("True" +
                // serial + suffix). Equals is ordinal, and Sha256_hash emits lowercase hex, so
                // stored hex must also be lowercase.
                if (getTVA.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_TVA")))
                {
                    serial.HasTVA = true;
                }
                if (getIR.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_IR")))
                {
                    serial.HasIR = true;
                }
                if (getIS.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_IS")))
                {
                    serial.HasIS = true;
                }

                // A missing flag is created empty rather than left absent; an empty value can
                // never equal a 64-character hash.
                if (sk1.GetValue("isSimplifie") != null)
                {
                    string getISSimplifie = (string)sk1.GetValue("isSimplifie");
                    if (getISSimplifie.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_ISSimplifie")))
                    {
                        serial.HasISSimplifie = true;
                    }
                }
                else
                {
                    sk1.SetValue("isSimplifie", "");
                }
                if (sk1.GetValue("isPlus") != null)
                {
                    string getISPlus = (string)sk1.GetValue("isPlus");
                    if (getISPlus.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_ISPlus")))
                    {
                        serial.HasISPlus = true;
                    }
                }
                else
                {
                    sk1.SetValue("isPlus", "");
                }
                if (sk1.GetValue("isSalesState") != null)
                {
                    string getHasSalesState = (string)sk1.GetValue("isSalesState");
                    if (getHasSalesState.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_ISSalesState")))
                    {
                        serial.HasSalesState = true;
                    }
                }
                else
                {
                    sk1.SetValue("isSalesState", "");
                }
                if (sk1.GetValue("isTaxPro") != null)
                {
                    string getHasTaxPro = (string)sk1.GetValue("isTaxPro");
                    if (getHasTaxPro.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_ISTaxPro")))
                    {
                        serial.HasTaxPro = true;
                    }
                }
                else
                {
                    sk1.SetValue("isTaxPro", string.Empty);
                }
                if (sk1.GetValue("isPaymentDeadLine") != null)
                {
                    string getHasPaymentDeadLine = (string)sk1.GetValue("isPaymentDeadLine");
                    if (getHasPaymentDeadLine.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_ISPaymentDeadLine")))
                    {
                        serial.HasPaymentDeadLine = true;
                    }
                }
                else
                {
                    sk1.SetValue("isPaymentDeadLine", string.Empty);
                }
                if (sk1.GetValue("isNonResidentTav") != null)
                {
                    string getHasNonResidentTav = (string)sk1.GetValue("isNonResidentTav");
                    if (getHasNonResidentTav.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_ISNonResidentTav")))
                    {
                        serial.HasNonResidentTav = true;
                    }
                }
                else
                {
                    sk1.SetValue("isNonResidentTav", string.Empty);
                }
                if (sk1.GetValue("isTavRas") != null)
                {
                    string getHasTavRas = (string)sk1.GetValue("isTavRas");
                    if (getHasTavRas.Equals(Sha256_hash(true.ToString() + serial.Key + "YOUR_LICENSE_SALT_ISTavRas")))
                    {
                        serial.HasTavRas = true;
                    }
                }
                else
                {
                    sk1.SetValue("isTavRas", string.Empty);
                }
                // The flags are published whether or not the main hash below matches.
                APPGlobal.DataSerial = serial;

                // The main hash binds the serial to the exact install date text. Changing Install,
                // or reading it under a different date format, makes the comparison fail.
                string firstDate = (string)sk1.GetValue("Install");
                firstDate = firstDate + serial.Key + "YOUR_LICENSE_SALT";
                if (Sha256_hash(firstDate).Equals((string)sk1.GetValue("hash")))
                    return true;
                else

                    return false;
            }

        }
        // 4 - Day in order 
        private string dayDifPutPresent()
        {
            DateTime aujourdhui = DateTime.Now;
            string stringaujourdhui = aujourdhui.ToShortDateString();
            // Going through the short date string drops the time of day, so the differences count
            // whole days. Example: install on the 1st and today the 11th gives j1 = 10, and the
            // method returns "20".
            DateTime aujourdhui2 = Convert.ToDateTime(stringaujourdhui);
            RegistryKey sk1 = Registry.CurrentUser;
            sk1 = sk1.CreateSubKey(globalPath);
            string firstDate = (string)sk1.GetValue("Install");
            DateTime firstUse = Convert.ToDateTime(firstDate);
            TimeSpan joursADifference = aujourdhui2.Subtract(firstUse);
            int j1 = (int)joursADifference.TotalDays;

            string dateLastUse = (string)sk1.GetValue("Use");
            DateTime dateLastUse2 = Convert.ToDateTime(dateLastUse);

            TimeSpan joursADifference2 = aujourdhui2.Subtract(dateLastUse2);
            int j2 = (int)joursADifference2.TotalDays;

            // Use is set to today before any result is chosen, including "Error", so the next run
            // compares against this run.
            sk1.SetValue("Use", stringaujourdhui);
            // A negative j2 means today is earlier than the last recorded use. A negative j1 means
            // today is before the install date; both return "Error". Exactly 30 days returns "0",
            // so the trial still runs.
            if (j2 >= 0)
            {
                if (j1 < 0)
                {
                    return "Error";
                }
                else if (j1 >= 0 && j1 <= 30)
                {
                    return Convert.ToString(30 - j1);
                }
                else
                {
                    return "Expired";
                }
            }
            else
            {
                return "Error";
            }



        }
        // 5 - Blacklist 
        private void blackList()
        {
            RegistryKey sk1 = Registry.CurrentUser;
            sk1 = sk1.CreateSubKey(globalPath);
            // Only the presence of Black matters to blackListCheck; the "True" value itself is
            // never read.
            sk1.SetValue("Black", "True");
        }
        private bool blackListCheck()
        {
            RegistryKey sk1 = Registry.CurrentUser;
            sk1 = sk1.CreateSubKey(globalPath);
            string firstDate = (string)sk1.GetValue("Black");

            // Any stored value, even an empty one, counts as blacklisted.
            if (sk1.GetValue("Black") == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        // 5 - Start Check
        public bool Algorithm()
        {
            // A valid serial skips every trial check and reaches the final return true.
            var serialOK = checkPassword();
            Activated = serialOK;
            if (!serialOK)
            {
                if (blackListCheck() == false)
                {
                    string firstDayCheck = checkfirstDate();
                    // The constant pattern compares string contents, so this is ordinary equality
                    // with "First".
                    if (firstDayCheck is "First")
                    {
                        // Install is written before the prompt, so the next run counts trial days
                        // from today.
                        FirstTime();
                        MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, "Vous utilisez pack d'essai ! Voulez-vous activer dès maintenant !", "Clé de Produit", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                        if (result == MessageBoxResult.Yes)
                        {
                            KeyView key = new KeyView(globalPath);
                            key.ShowDialog();
                            // Activating returns the dialog's result directly; declining starts
                            // the trial and returns true.
                            Activated = key.activated;
                            return key.activated; // Opne Serial key page 
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        string dateDif = dayDifPutPresent();
                        // Error 1 Check date 
                        if (dateDif == "Error")
                        {
                            // The marker is written before the prompt and is never removed here.
                            // Later runs without a valid serial go straight to the blacklisted
                            // branch, while a later valid serial passes at checkPassword first.
                            blackList();
                            MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, "Application ne peut pas être chargé, la date non autorisée, d'interruption produite ! Sans l'activer ne peut pas fonctionner ! Voulez - vous l'activer?", "Terminate Error-02", MessageBoxButton.YesNo, MessageBoxImage.Hand);
                            if (result == MessageBoxResult.Yes)

                            {
                                KeyView key = new KeyView(globalPath);
                                key.ShowDialog();

                                Activated = key.activated;
                                if (key.activated) // Opne Serial key page 
                                    return true;
                                else
                                    return false;
                            }
                            else
                                return false;
                        }
                        else if (dateDif == "Expired")
                        {
                            // Past 30 days, declining activation returns false.
                            MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, "La version d'essai est désormais fini ! Voulez-vous activer dès maintenant !", "Product key", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                            if (result == MessageBoxResult.Yes)
                            {
                                KeyView key = new KeyView(globalPath);
                                key.ShowDialog();

                                Activated = key.activated;
                                if (key.activated)
                                    return true;
                                else
                                    return false;


                            }
                            else
                                return false;

                        }
                        // Demo 
                        else
                        {
                            // dateDif here holds the remaining day count as text; declining still
                            // returns true.
                            MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, "Vous utilisez pack d'essai, vous avez " + dateDif + " jours pour activer ! Voulez - vous activer le maintenant!", "Product key", MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                            if (result == MessageBoxResult.Yes)
                            {
                                KeyView key = new KeyView(globalPath);
                                key.ShowDialog();

                                Activated = key.activated;
                                if (key.activated)
                                    return true;
                                else
                                    return false;
                            }
                            else
                                return true;

                        }
                    }
                }
                else
                {
                    // Reached on every run once Black exists and the serial check fails. Only a
                    // successful activation returns true.
                    MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, "Application ne peut pas être chargé, la date non autorisée, d'interruption produite ! Sans l'activer ne peut pas fonctionner ! Voulez - vous l'activer?", "Terminate Error-01", MessageBoxButton.YesNo, MessageBoxImage.Hand);
                    if (result == MessageBoxResult.Yes)
                    {
                        KeyView key = new KeyView(globalPath);
                        key.ShowDialog();

                        Activated = key.activated;
                        if (key.activated)
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Reached only when checkPassword succeeded.
            return true;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of value and formats each byte as two lowercase hex digits, so
        /// the result is always 64 characters.
        /// </summary>
        public static string Sha256_hash(string value)
        {
            var Sb = new StringBuilder();

            using (var hash = SHA256.Create())
            {
                Encoding enc = Encoding.UTF8;
                byte[] result = hash.ComputeHash(enc.GetBytes(value));

                foreach (byte b in result)
                    Sb.Append(b.ToString("x2"));
            }

            return Sb.ToString();
        }
        // Get Path Local 
        readonly string globalPath = @"Software\MiteNia\EDI";


    }


}
