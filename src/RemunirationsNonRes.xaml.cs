/*
 * Imports a non-resident withholding declaration from an Excel workbook and writes it out as XML.
 * The template button copies an embedded .xlsm template to a path the user picks and opens it.
 * Import reads three sheets (PagePrincipale, Quitances, Remunerations) into a new
 * DeclarationRASnonResident held in `declaration`. Each cell that fails to parse is logged as an
 * Erreur and shown in the grid, and import enables the export button only when none were logged.
 * Export refuses to run while Erreurs holds any entry, serializes `declaration` with
 * XmlSerializer, passes the file to AppHelper.CompressFile and opens it. The static lookups turn
 * workbook labels into a month value or a numeric code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Data;
using System.Collections.ObjectModel;
using SimpleEdi.Model;
using SimpleEdi.Helper;
using System.Xml.Serialization;

namespace SimpleEdi
{
    /// <summary>
    /// Logique d'interaction pour RemunirationsNonRes.xaml
    /// </summary>
    public partial class RemunirationsNonRes : Window
    {
        public RemunirationsNonRes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Import fills this collection and binds it as the grid's ItemsSource. Export checks it
        /// before writing anything. Because it is an ObservableCollection, clearing it at the start
        /// of a new import also empties the grid that is already bound to it.
        /// </summary>
        private ObservableCollection<Erreur> Erreurs = new ObservableCollection<Erreur>();
        /// <summary>
        /// Null until the first import. Each import assigns a new instance before the file dialog
        /// opens, so cancelling that dialog leaves an empty declaration in place rather than the
        /// previous one.
        /// </summary>
        private DeclarationRASnonResident declaration;
        /// <summary>
        /// If the dialog is cancelled, FileName stays empty and nothing is written. The copied file
        /// is opened through the shell, so the program registered for .xlsm starts. Any failure
        /// while reading the resource, writing the file or launching it ends in the message box
        /// below instead of propagating.
        /// </summary>
        private void btnCanvas_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "Excel files (*.xlsm)|*.xlsm";
                saveFileDialog.ShowDialog();
                if (!string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    // The using disposes the resource stream once SaveFile has returned.
                    using (Stream str = FileHelper.GetFileFormRessoureces("Gabarit.RemunerationsVerseesNonResidents_v1.xlsm"))
                        FileHelper.SaveFile(str, saveFileDialog.FileName);
                    MessageBox.Show(this, "Votre Gabarit est bien enregistré ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Attention", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Each field-level parse is wrapped on its own, so one bad cell does not stop the import
        /// and the rest of the row is still read. Structural faults, such as a missing sheet or too
        /// few rows on the main page, reach the outer catch instead and only show the exception
        /// text.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                txtFolder.Text = "";
                Erreurs.Clear();
                // The button is disabled before any reading, so it stays off if this import fails
                // or finds errors, even if an earlier file had enabled it.
                btnXmlEdi.IsEnabled = false;
                declaration = new DeclarationRASnonResident();
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "Fichiers Excel (*.xlsm)|*.xlsm";
                openFileDialog.ShowDialog();
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    LoadingControl.Visibility = Visibility.Visible;
                    // Tables are looked up by sheet name. A sheet with a different name gives a
                    // null table, and the first access to it throws into the outer catch.
                    DataSet result = FileHelper.ReadWorkbook(openFileDialog.FileName);
                    DataTable PagePrincipale = result.Tables["PagePrincipale"];
                    DataTable Quitances = result.Tables["Quitances"];
                    DataTable Remunerations = result.Tables["Remunerations"];
                    // Fixed zero-based positions in column 5 of the main page: row 8 is shown in
                    // txtFolder, row 10 is the tax identifier, and rows 16 and 18 are the fiscal
                    // year start and end.
                    txtFolder.Text = PagePrincipale.Rows[8][5].ToString();
                    declaration.identifiantFiscal = PagePrincipale.Rows[10][5].ToString();                   
                    try
                    {
                        // Convert.ToDateTime parses with the current culture, so a text such as
                        // 31/01/2019 succeeds only under a day-first culture. An empty cell throws
                        // and is reported here.
                        declaration.exerciceFiscalDu = Convert.ToDateTime(PagePrincipale.Rows[16][5].ToString());
                    }
                    catch (Exception)
                    {
                        Erreurs.Add(new Erreur() { Page = "Page Principale", Champs="Exercice Date Début", Message = "renseigner le champ svp au verifier le format de la date " });
                    }
                    try
                    {
                        declaration.exerciceFiscalAu = Convert.ToDateTime(PagePrincipale.Rows[18][5].ToString());
                    }
                    catch (Exception)
                    {
                        Erreurs.Add(new Erreur() { Page = "Page Principale", Champs = "Exercice Date Fin", Message = "renseigner le champ svp au verifier le format de la date " });
                    }
                    declaration.remunerations = new List<Remuneration>();
                    // Running total of column 10 across the kept rows. It is stored on the
                    // declaration only after the loop, not per remuneration.
                    double montantRetenues = 0;
                    foreach (DataRow row in Remunerations.Rows)
                    {
                        // Indexes 0 to 3 are treated as header rows. A later row is kept only if
                        // its first two cells are non-empty and its first cell does not contain
                        // "Total". So index 4 is the first candidate, and a subtotal row labelled
                        // "Total" is skipped.
                        if (Remunerations.Rows.IndexOf(row) > 3 && !row[0].ToString().Contains("Total") && !string.IsNullOrEmpty(row[0].ToString()) && !string.IsNullOrEmpty(row[1].ToString()))
                        {
                            Remuneration remun = new Remuneration();
                            remun.beneficiaire = new beneficiairer();
                            remun.beneficiaire.raisonSociale = row[0].ToString();
                            remun.beneficiaire.adresse = row[1].ToString();
                            remun.beneficiaire.ville = row[2].ToString();
                            remun.beneficiaire.pays = row[3].ToString();
                            remun.beneficiaire.adresseMaroc = row[4].ToString();
                            remun.beneficiaire.identifiantFiscal = row[5].ToString();
                            remun.convention = row[6].ToString();
                            // Column 7 holds the product label. An unrecognised or empty label
                            // gives id 0 rather than an error.
                            remun.produitsBrutsPercus = new List<ProduitBrutPercu>() {  new ProduitBrutPercu() { id = GetIdofProductByKind(row[7].ToString() )} };
                            try
                            {
                                // The raw cell is converted, so an empty cell, which DataSet gives
                                // as DBNull, fails the cast. The row is still added, with the
                                // amount left at its default.
                                remun.montantBrutRemuneration = Convert.ToDouble(row[8]);
                            }
                            catch (Exception)
                            {
                                // The reported row number is the DataTable index plus one, so
                                // index 4 is reported as "ligne5", with no space between label and
                                // number.
                                Erreurs.Add(new Erreur() { Page = "Rémunérations", Champs = "Montant Brut ligne" +( Remunerations.Rows.IndexOf(row)+1).ToString(), Message = "renseigner le champ svp au verifier le format ex :  123.43" });
                            }
                            // Column 9 must match one of the exact percentage texts in
                            // GetIdOfTauxByPercent. Any other text gives id 0, which is not
                            // reported.
                            remun.tauxApplicable = new tauxApplicable() { id = GetIdOfTauxByPercent(row[9].ToString()) };
                            try
                            {
                                // Converting through ToString turns an empty cell into "", which
                                // fails as a format error. Either failure is caught the same way.
                                montantRetenues += Convert.ToDouble(row[10].ToString());
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur() { Page = "Rémunérations", Champs = "Retenues ligne" + (Remunerations.Rows.IndexOf(row) + 1).ToString(), Message = "renseigner le champ svp au verifier le format ex :  123.43" });
                            }
                            // The row is added even when some of its amounts failed. The logged
                            // error is what keeps export from running.
                            declaration.remunerations.Add(remun);
                        }

                    }
                    declaration.retenuesVersees = new List<RetenueVersee>();
                    foreach (DataRow row in Quitances.Rows)
                    {
                        // Same header, blank and "Total" filter as the remuneration sheet.
                        if (Quitances.Rows.IndexOf(row) > 3 && !row[0].ToString().Contains("Total") && !string.IsNullOrEmpty(row[0].ToString()) && !string.IsNullOrEmpty(row[1].ToString()))
                        {
                            RetenueVersee quittance = new RetenueVersee();
                            // Column 0 is matched against French month names by substring, through
                            // GetMounthByName.
                            quittance.mois = GetMounthByName(row[0].ToString());
                            try
                            {
                                // The cell is converted directly, so a cell Excel stored as a date
                                // converts without culture issues. A text cell is parsed with the
                                // current culture.
                                quittance.dateVersement = Convert.ToDateTime(row[1]);
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur() { Page = "Quittances", Champs = "Date versement" + (Quitances.Rows.IndexOf(row)+1).ToString(), Message = "renseigner le champ svp au verifier le format de la date ex : 31/01/2019" });
                            }
                            quittance.numQuittance = row[2].ToString();
                            try
                            {
                                quittance.montantPrincipal = Convert.ToDouble(row[3]);
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur() { Page = "Quittances", Champs = "Montant principal" + (Quitances.Rows.IndexOf(row)+1).ToString(), Message = "renseigner le champ svp au verifier le format ex :  123.43" });
                            }
                            try
                            {
                                quittance.montantMajoration = Convert.ToDouble(row[4]);
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur() { Page = "Quittances", Champs = "Montant majoration" + (Quitances.Rows.IndexOf(row) + 1).ToString(), Message = "renseigner le champ svp au verifier le format  ex :  123.43" });
                            }
                            try
                            {
                                quittance.montantPenalite = Convert.ToDouble(row[5]);
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur() { Page = "Quittances", Champs = "Montant pénalité" + (Quitances.Rows.IndexOf(row) + 1).ToString(), Message = "renseigner le champ svp au verifier le format ex :  123.43" });
                            }
                            // Added even if some amounts failed to parse, as with remunerations.
                            declaration.retenuesVersees.Add(quittance);
                        }

                    }
                    // Sums the parsed gross amounts. A row whose amount failed adds its default
                    // value, and an empty list gives 0.
                    declaration.montantTotalRemuneration = declaration.remunerations.Sum(a => a.montantBrutRemuneration);
                    declaration.montantRetenues = montantRetenues;
                    
                    // The spinner is hidden before the message boxes so it does not stay over the
                    // result.
                    LoadingControl.Visibility = Visibility.Hidden;
                    DGIR_Erreus.ItemsSource = Erreurs;
                    if (Erreurs.Count() == 0)
                    {
                        MessageBox.Show(this, "Vos paramètres sont bien Importés ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        // Clearing the background together with enabling the button marks the
                        // export as ready.
                        btnXmlEdi.Background = new SolidColorBrush(Colors.Transparent);
                        btnXmlEdi.IsEnabled = true;
                    }
                    else
                        MessageBox.Show(this, "Attention le fichier importé contient des erreurs", "Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);

                }
            }
            catch (Exception ex)
            {
                LoadingControl.Visibility = Visibility.Hidden;
                MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }
        /// <summary>
        /// Both guards return before any dialog opens. Export needs at least one import and an
        /// error list left empty by the last one.
        /// </summary>
        private void btnXmlEdi_Click(object sender, RoutedEventArgs e)
        {
            if (declaration == null)
            {
                MessageBox.Show(this, "Importer un fichier Excel pour charger les élément à déclarés", "Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (Erreurs.Count() > 0)
            {
                MessageBox.Show(this, "Attention corriger les erreurs avant de transformer en xml", "Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            try
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "XML files (*.xml)|*.xml";
                // ShowDialog returns a nullable bool, so comparing with true covers both cancel
                // (false) and null. The spinner is shown only after a path is chosen.
                if (saveFileDialog.ShowDialog() != true)
                    return;
                LoadingControl.Visibility = Visibility.Visible;
                var x = new XmlSerializer(typeof(DeclarationRASnonResident));

                using (var sww = new StreamWriter(saveFileDialog.FileName))
                {
                    // Close flushes the XML to disk and releases the file before CompressFile
                    // works on the same path. The later Dispose from the using has nothing left to
                    // do.
                    x.Serialize(sww, declaration);
                    sww.Close();
                    AppHelper.CompressFile(saveFileDialog.FileName);
                    MessageBox.Show(this, "Votre fichiers XML est bien construit ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Opens whatever is at the chosen path once CompressFile has returned.
                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                    
                }
                LoadingControl.Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                LoadingControl.Visibility = Visibility.Hidden;
                MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
         }

        /// <summary>
        /// Builds the table again on every call. Returns the first month whose French name contains
        /// v, so "Jan" gives Janvier. Matching is case- and accent-sensitive, so "janvier" or
        /// "Fevrier" find nothing, and no match gives the default value of mois. A null v throws.
        /// </summary>
        public static mois GetMounthByName(string v )
        {

            Dictionary<string, mois> mounths = new Dictionary<string, mois>();
            mounths.Add("Janvier", mois.Janvier);
            mounths.Add("Février", mois.Feverier);
            mounths.Add("Mars", mois.Mars);
            mounths.Add("Avril", mois.Avril);
            mounths.Add("Mai", mois.Mai);
            mounths.Add("Juin", mois.Juin);
            mounths.Add("Juillet", mois.Juillet);
            mounths.Add("Août", mois.Aout);
            mounths.Add("Septembre", mois.Septembre);
            mounths.Add("Octobre", mois.Octobre);
            mounths.Add("Novembre", mois.Novembre);
            mounths.Add("Décembre", mois.Decembre);          

            return mounths.Where(a => a.Key.Contains(v)).FirstOrDefault().Value;

        }
        /// <summary>
        /// Four labels share id 7, while the keys stay distinct as a Dictionary requires. Matching
        /// is case- and accent-sensitive, so the cell must reproduce the label's accents and
        /// apostrophes exactly.
        /// </summary>
        public static int GetIdofProductByKind(string kind)
        {
            Dictionary<string, int> listProductByKind = new Dictionary<string, int>();
            listProductByKind.Add("Redevances pour l'usage ou le droit à usage de droits d'auteur", 1);
            listProductByKind.Add("Redevances pour la concession de licence d'exploitation de brevets", 2);
            listProductByKind.Add("Rémunérations pour la fourniture d'informations scientifiques, techniques ou autres", 3);
            listProductByKind.Add("Rémunérations pour l'assistance technique ou pour la prestation de personnel", 4);
            listProductByKind.Add("Rémunérations pour l'exploitation, l'organisation ou l'exercice d'activités artistiques ou sportives", 5);
            listProductByKind.Add("Droits de location et des rémunérations analogues", 6);
            listProductByKind.Add("Intérêts de prêts et autres placements à revenu fixe", 7);
            listProductByKind.Add("Rémunérations pour le transport routier de personnes ou de marchandises", 7);
            listProductByKind.Add("Commissions et honoraires", 7);
            listProductByKind.Add("Rémunérations des prestations de toute nature", 7);
            // Partial match on the label: a kind that is a substring of a longer label matches it.
            // An empty kind or no match gives 0.
            return listProductByKind.Where(a => kind != "" && a.Key.Contains(kind)).FirstOrDefault().Value;

        }
        /// <summary>
        /// Trim drops surrounding spaces only, so "5,00 %" or "5%" still give 0.
        /// </summary>
        public static int GetIdOfTauxByPercent(string percent)
        {
            Dictionary<string, int> listTauxByPercent = new Dictionary<string, int>();
            // Keys use a comma decimal and a percent sign, as the template cell text shows them,
            // for example "10,00%" gives 15. Only a whole key matches; any other text gives 0.
            listTauxByPercent.Add("5,00%", 16);
            listTauxByPercent.Add("10,00%", 15);
            listTauxByPercent.Add("0,00%", 23);
            return listTauxByPercent.Where(a => a.Key == percent.Trim()).FirstOrDefault().Value;

        }
    }
}
