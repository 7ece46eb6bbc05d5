/*
 * Builds the main hub window, which opens each tax module and gates it by the licence loaded into
 * APPGlobal.DataSerial. Once the window is first rendered, it forces TLS 1.2, runs the licence
 * update and Secure checks, and warns when the serial key is on a built-in list. It then disables
 * and greys every module button whose licence flag is false and shows the upgrade button. Last, it
 * asks a web endpoint for the latest version and offers an update. Each module button hides the
 * hub while its window runs modally, and the upgrade button reruns the licence check and the
 * disabling rules after key entry.
 */
using Newtonsoft.Json;
using SimpleEdi.Helper;
using SimpleEdi.Model;
using SimpleEdi.Views;
using SimpleEdi.Views.Simplifie;
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Media;

namespace SimpleEdi
{
    /// <summary>
    /// Interaction logic for Main.xaml
    /// </summary>
    public partial class Main : Window
    {
        /// <summary>
        /// Build number of this executable, compared with the Version field sent by the update
        /// endpoint; for example, a server value of 250 triggers the update prompt, while 248 or
        /// less does nothing.
        /// </summary>
        public const int version = 248;

        public Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The hub hides while a module runs. ShowDialog blocks until that module closes, and then
        /// the hub is shown again; if the module fails, the hub comes back and shows the error. The
        /// same pattern is used by every module button.
        /// </summary>
        private void btnTva_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new SimplTVAViewOld().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Opens the IR module; Window_ContentRendered disables this button when HasIR is false.
        /// </summary>
        private void btnIR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new SimpleIRView().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Opens the IS module; disabled at startup when HasIS is false.
        /// </summary>
        private void btnLiasse_Fiscale_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new SimplISView().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Disabled at startup when HasIS is false, together with the other IS-dependent buttons.
        /// </summary>
        private void btnRemunirations_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new SimplRemunTiers().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Also tied to HasIS: it is disabled and greyed in the same block as the IS button.
        /// </summary>
        private void btnNonResudantes_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new RemunirationsNonRes().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Runs after the window's content is first shown, so the buttons already exist when the
        /// licence flags are applied to them.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Sets the process-wide protocol before the licence update call and the HTTPS download
            // below, so both use TLS 1.2.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            LicenseHelper.CheckForLicenseUpdate();
            var secure = new Secure();
            // A false result from the Secure check requests the window's close; the statements
            // below still run in this handler.
            var agreement = secure.Algorithm(); 
            if (!agreement)
            {
                this.Close();
            }
            // Serial keys that trigger a warning dialog; a match only shows the message box, and
            // startup goes on.
            var stolen = new List<string> { "S6QZ-8CV8-2J5E-29LT-JLXZ", "LAG8Y-97XM2-YM4KM-MZDVS-WL82E", "9NLP-PK77-RPRS-PBCV-APFG" };
            if (stolen.Contains(APPGlobal.DataSerial.Key))
            {
                MessageBox.Show(Application.Current.MainWindow, "\r\nVous êtes en possession d'une version piratée ou non autorisée de notre logiciel, nous vous invitons à régulariser immédiatement votre situation.\r\n\r\nCette distribution illégale a été effectuée sans notre consentement, et nous prenons des mesures pour protéger nos droits.\r\n\r\nAfin de continuer à utiliser notre produit de manière légale et conforme, nous vous prions de nous contacter sans délai pour obtenir les informations nécessaires à la régularisation de votre licence.\r\n\r\n- Jean DUPONT : +212 600000001\r\n- Marc LEROY : +212 600000002\r\n\r\nNous vous remercions de votre\u00A0coopération.\r\n", "Possession d'une version NORDVALE EDI piratée", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            // Each block below follows the same rule: a false flag disables its buttons, greys
            // them and reveals btnUpgrade, so the upgrade button shows when at least one flag is
            // false.
            if (!APPGlobal.DataSerial.HasTVA)
            {
                this.btnTva.IsEnabled = false;
                this.btnTva.Background = Brushes.Silver;
                this.btnUpgrade.Visibility = Visibility.Visible;
            }
            if (!APPGlobal.DataSerial.HasIR)
            {
                this.btnIR.IsEnabled = false;
                this.btnIR.Background = Brushes.Silver;
                this.btnUpgrade.Visibility = Visibility.Visible;
            }
            if (!APPGlobal.DataSerial.HasIS)
            {
                // btnEtat is disabled here without being greyed, so it needs both HasIS and
                // HasSalesState to stay enabled; only the HasSalesState block sets its background.
                this.btnLiasse_Fiscale.IsEnabled = this.btnRemunirations.IsEnabled =  this.btnNonResudantes.IsEnabled = this.btnEtat.IsEnabled = false;
                this.btnLiasse_Fiscale.Background = this.btnRemunirations.Background = this.btnNonResudantes.Background = Brushes.Silver;
                this.btnUpgrade.Visibility = Visibility.Visible;
            }
          
            // At startup this button depends on HasISSimplifie alone, unlike the combined
            // condition used in btnUpgrade_Click.
            if (!APPGlobal.DataSerial.HasISSimplifie)
            {
                this.btnLiasse_Fiscale_Simplifie.IsEnabled = false;
                this.btnLiasse_Fiscale_Simplifie.Background = Brushes.Silver;
                this.btnUpgrade.Visibility = Visibility.Visible;
            }
            
            if (!APPGlobal.DataSerial.HasSalesState)
            {
                this.btnEtat.IsEnabled = false;
                this.btnEtat.Background = Brushes.Silver;
                this.btnUpgrade.Visibility = Visibility.Visible;
            }
            if (!APPGlobal.DataSerial.HasTaxPro)
            {
                this.BtnProTax.IsEnabled = false;
                this.BtnProTax.Background = Brushes.Silver;
                this.btnUpgrade.Visibility = Visibility.Visible;
            }
            if (!APPGlobal.DataSerial.HasPaymentDeadLine)
            {
                this.BtnDelaiPayment.IsEnabled = false;
                this.BtnDelaiPayment.Background = Brushes.Silver;
                this.btnUpgrade.Visibility = Visibility.Visible;
            }
            if (!APPGlobal.DataSerial.HasNonResidentTav)
            {
                this.BtnNonResidentTav.IsEnabled = false;
                this.BtnNonResidentTav.Background = Brushes.Silver;
                this.btnUpgrade.Visibility = Visibility.Visible;
            }
            if (!APPGlobal.DataSerial.HasTavRas)
            {
                // One flag controls both retention buttons.
                this.BtnRasClients.IsEnabled = this.BtnRasTva.IsEnabled = false;
                this.BtnRasClients.Background = this.BtnRasTva.Background = Brushes.Silver;
                this.btnUpgrade.Visibility = Visibility.Visible;
            }
            // Any failure in the update check, whether a network error, bad JSON or a null result,
            // is swallowed by the empty catch, so the hub opens without a prompt.
            try
            {
                string json;
                using (var wc = new WebClient())
                {
                    wc.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                    // The Content-Type header set above goes with a plain GET whose response body
                    // is read as the JSON update description.
                    json = wc.DownloadString("https://www.nordvale.example/update/");
                }
                UpdateInfo updateInfo = JsonConvert.DeserializeObject<UpdateInfo>(json);
                // Example: the server reports 249 and version is 248, so the update dialog opens;
                // if it reports 248, nothing happens.
                if (updateInfo.Version > version)
                {
                    AskForUpdate askForUpdate = new AskForUpdate(updateInfo);
                    askForUpdate.ShowDialog();
                    // When the dialog closes with isPlusTard false, the hub closes; when it is
                    // true, the user keeps working in the current build.
                    if (!askForUpdate.isPlusTard)
                    {

                        Close();

                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Shows the key entry dialog modally, then reruns Secure().Algorithm() and reapplies the
        /// disabling rules to the current licence flags; any exception is swallowed.
        /// </summary>
        private void btnUpgrade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is constructed with a fixed key path string and blocks until the user
                // closes it.
                var key = new KeyView("Software\\MiteNia\\EDI");
                key.ShowDialog();
                var secure = new Secure();
                // The result is not read here; only the flags in APPGlobal.DataSerial are
                // consulted afterwards.
                var agreement = secure.Algorithm();
                // These blocks only disable buttons; they repeat the TVA, IR and IS rules from
                // startup.
                if (!APPGlobal.DataSerial.HasTVA)
                {
                    this.btnTva.IsEnabled = false;
                    this.btnTva.Background = Brushes.Silver;
                    this.btnUpgrade.Visibility = Visibility.Visible;
                }
                if (!APPGlobal.DataSerial.HasIR)
                {
                    this.btnIR.IsEnabled = false;
                    this.btnIR.Background = Brushes.Silver;
                    this.btnUpgrade.Visibility = Visibility.Visible;
                }
                if (!APPGlobal.DataSerial.HasIS)
                {
                    this.btnLiasse_Fiscale.IsEnabled = this.btnRemunirations.IsEnabled = this.btnNonResudantes.IsEnabled = this.btnEtat.IsEnabled = false;
                    this.btnLiasse_Fiscale.Background = this.btnRemunirations.Background = this.btnNonResudantes.Background = Brushes.Silver;
                    this.btnUpgrade.Visibility = Visibility.Visible;
                }
                // Example: if HasIS, HasIR and HasTVA are all true, this button is left as it is
                // even when HasISSimplifie is false; it is disabled only when HasISSimplifie is
                // false and at least one of the other three is false.
                if ((!APPGlobal.DataSerial.HasIS || !APPGlobal.DataSerial.HasIR || !APPGlobal.DataSerial.HasTVA) && !APPGlobal.DataSerial.HasISSimplifie)
                {
                    this.btnLiasse_Fiscale_Simplifie.IsEnabled = false;
                    this.btnLiasse_Fiscale_Simplifie.Background = Brushes.Silver;
                    this.btnUpgrade.Visibility = Visibility.Visible;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens the simplified liasse module, gated at startup by HasISSimplifie.
        /// </summary>
        private void btnLiasse_Fiscale_Simplifie_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new LiasseSimplifieView().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Opens the sales statement module, which needs both HasIS and HasSalesState.
        /// </summary>
        private void BtnEtat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new EtatVenteView().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Opens the ProTax module; disabled at startup when HasTaxPro is false.
        /// </summary>
        private void BtnProTax_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new ProTaxView().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Opens the payment deadline module, gated by HasPaymentDeadLine.
        /// </summary>
        private void BtnDelaiPayment_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new PaymentDeadLineView().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Opens the non-resident module, gated by HasNonResidentTav.
        /// </summary>
        private void BtnNonResidentTav_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new NonResidentsTavView().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Opens the RasTav module; shares the HasTavRas flag with the clients button.
        /// </summary>
        private void BtnRasTva_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new RasTavView().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }

        /// <summary>
        /// Opens the clients variant of RasTav, disabled with BtnRasTva when HasTavRas is false.
        /// </summary>
        private void BtnRasClients_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Hide();
                new RasTavClientsView().ShowDialog();
                Show();
            }
            catch (Exception ex) { Show(); MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error); }
        }
    }
}
