/*
 * A WPF dialog that activates the application from a product key and an email. On OK it sends
 * both, with a machine identifier, to a remote service and reads back a JSON DataSerial. If the
 * returned key and email match what was typed and Number is positive, it writes the key and salted
 * SHA-256 digests into the current user's registry and stores the data in APPGlobal. Callers read
 * `activated` after the window closes to learn the result.
 */
using SimpleEdi.Helper;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using Newtonsoft.Json;
using Microsoft.Win32;
namespace SimpleEdi
{
    /// <summary>
    /// Interaction logic for KeyView.xaml
    /// </summary>
    public partial class KeyView : Window
    {

        public bool activated { get; set; }
        /// <summary>
        /// Set only by the one-argument constructor and used by passwordEntry as the subkey under
        /// HKEY_CURRENT_USER.
        /// </summary>
        readonly string regPath;
        public KeyView()
        {
            InitializeComponent();
        }
        public KeyView( string path )
        {
            InitializeComponent();
            regPath = path;
        }
        /// <summary>
        /// Opens or creates the subkey and returns false only when that yields null. Each feature
        /// flag is stored as the hash of its bool text ("True" or "False") plus the key and a
        /// per-flag salt, so a reader has to recompute both candidates to learn the flag.
        /// </summary>
        public bool passwordEntry( DataSerial data )
        {
            RegistryKey registry = Registry.CurrentUser;
            registry = registry.CreateSubKey( regPath );
            if ( registry != null )
            {
                // Read before any write; if Install is absent, ent is null and the concatenation
                // below treats it as empty.
                var ent            = ( String ) registry.GetValue( "Install" );
                registry.SetValue( "Serial", data.Key );

                registry.SetValue( "tva", Sha256_hash( data.HasTVA.ToString() + data.Key + "SALT_PLACEHOLDER_TVA" ) );
                registry.SetValue( "ir", Sha256_hash( data.HasIR.ToString() + data.Key + "SALT_PLACEHOLDER_IR" ) );
                registry.SetValue("is", Sha256_hash(data.HasIS.ToString() + data.Key + "SALT_PLACEHOLDER_IS"));
                registry.SetValue("isSimplifie", Sha256_hash(data.HasISSimplifie.ToString() + data.Key + "SALT_PLACEHOLDER_ISSimplifie"));
                registry.SetValue("isPlus", Sha256_hash(data.HasISPlus.ToString() + data.Key + "SALT_PLACEHOLDER_ISPlus"));
                String st = ent + data.Key + "SALT_PLACEHOLDER";
                registry.SetValue( "hash", Sha256_hash( st ) );
                // The global is set only after every registry value has been written.
                APPGlobal.DataSerial = data;
            }
            else
            {
                return false;
            }

            return true;
        }
        private void Ok_Click( object sender, RoutedEventArgs e )
        {

            try
            {

                if (string.IsNullOrEmpty(KeyValue.Text) || string.IsNullOrEmpty(txtEmail.Text))
                {
                    MessageBox.Show("Remplire les deux champs svp !!!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Stays false unless passwordEntry runs, so a returned key that differs from the
                // typed one falls through to the generic invalid-key message.
                bool text = false;
                WebClient client = new WebClient();
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";

                // Each value is URL-escaped; a null identifier is sent as an empty string.
                string result = client.DownloadString("http://www.licensing.example/Serials/checkkey?Email=" + Uri.EscapeDataString(txtEmail.Text.Trim()) + "&key=" + Uri.EscapeDataString(KeyValue.Text.Trim()) + "&Identifier=" + Uri.EscapeDataString(FingerPrint.GetIdentifier() ?? string.Empty));
                DataSerial data = JsonConvert.DeserializeObject<DataSerial>(result);
                // Case-sensitive comparison against the untrimmed text box, while the request
                // above sent trimmed text.
                if (data.Key.Equals(KeyValue.Text))
                {
                    // Zero or a negative Number shows the expired-key message and leaves the
                    // dialog open.
                    if ( data.Number > 0)
                    {
                        // Emails match case-insensitively because both sides are lower-cased.
                        if (data.Email.ToLower().Equals(txtEmail.Text.ToLower()))
                        {
                            text = passwordEntry(data);
                        }
                        else
                        {
                            MessageBox.Show("La clé de produit '" +  KeyValue.Text + "' n'est pas valide pour le compte " + txtEmail.Text+ "  ! S'il vous plaît entrer une clé de produit valide!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                    }
                    else
                    {
                        MessageBox.Show("La clé de produit '" +  KeyValue.Text + "' est experée , S'il vous plaît entrer une clé de produit valide!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }


                if (text)
                {
                    MessageBox.Show("Merci pour l'activation!", "Activate", MessageBoxButton.OK, MessageBoxImage.Information);
                    this.activated = true;
                    this.Close();
                }
                else
                {

                    MessageBox.Show("La clé de produit n'est pas valide ! S'il vous plaît entrer une clé de produit valide!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {

                // Catches failures from the request, the JSON parsing and the checks above,
                // including a null response object, and shows each with a connection hint.
                MessageBox.Show(ex.Message + "\n Verifiez votre connection internet !!!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Closes with activated false, so callers treat cancel as not activated.
        /// </summary>
        private void Annuler_Click( object sender, RoutedEventArgs e )
        {
            this.activated = false;
            this.Close();
        }
        
        /// <summary>
        /// Hashes the UTF-8 bytes and returns 64 lowercase hex characters; "x2" pads each byte, so
        /// 0x0A becomes "0a".
        /// </summary>
        public static string Sha256_hash(string value)
        {
            StringBuilder Sb = new StringBuilder();

            using (SHA256 hash = SHA256Managed.Create())
            {
                Encoding enc = Encoding.UTF8;
                Byte[] result = hash.ComputeHash(enc.GetBytes(value));

                foreach (Byte b in result)
                    Sb.Append(b.ToString("x2"));
            }

            return Sb.ToString();
        }

    }
}
