/*
 * Backs a WPF window that turns a filled Excel workbook into an XML declaration of salaries and
 * income tax withheld. The import handler reads every sheet into one shared TraitementEtSalaire
 * object and records each bad or empty cell as an Erreur shown in a grid, so one pass reports
 * every problem instead of stopping at the first. The XML button is enabled only when an import
 * ends with no errors; its handler then serializes that same object to a file the user picks. A
 * third handler writes the blank workbook template from resources. The commune list and the code
 * lookup tables are loaded once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using Microsoft.Win32;
using SimpleEdi.Helper;
using SimpleEdi.Model;
using SimpleEdi.Models;

namespace SimpleEdi
{
    /// <summary>
    /// Interaction logic for SimpleIRView.xaml
    /// </summary>
    public partial class SimpleIRView
    {
        /// <summary>
        /// Commune names and codes read from the embedded communes XML in the constructor, which
        /// replaces this empty initial list. Town names typed in the workbook are matched against
        /// Name by substring to pick a Code, so the order of this list decides which commune wins
        /// when several names contain the typed text.
        /// </summary>
        private readonly List<Communedb> Communedbs = new List<Communedb>();
        /// <summary>
        /// Problems gathered during an import, one entry per bad or missing cell, holding the
        /// sheet, the field label and a message. It is cleared at the start of each import and
        /// bound to the error grid. Its count decides whether the XML button is enabled, and the
        /// export handler checks it again. Because it is an ObservableCollection, each Add appears
        /// in the bound grid without resetting the source.
        /// </summary>
        private readonly ObservableCollection<Erreur> Erreurs = new ObservableCollection<Erreur>();

        /// <summary>
        /// Maps the family-situation text in column 9 of the Permanents sheet to the code written
        /// into the XML. It is filled from AppHelper in the constructor. Text that is not a key
        /// makes the indexer throw KeyNotFoundException, and the import turns that into an error
        /// for the row.
        /// </summary>
        private readonly Dictionary<string, string> Situation_familiales = new Dictionary<string, string>();
        /// <summary>
        /// Maps the nature text of each exempt-element column pair on the Permanents sheet to its
        /// code. It is used the same way: a key that is not found becomes a row error rather than
        /// stopping the import.
        /// </summary>
        private readonly Dictionary<string, string> ElementsExoneres = new Dictionary<string, string>();
        /// <summary>
        /// Maps the payment-mode text in column 6 of the Quitances sheet to the code stored in
        /// RefMoyenPaiement. Unknown text is reported as a Mode de Paiement error for that row.
        /// </summary>
        private readonly Dictionary<string, string> Moyen_de_paiements = new Dictionary<string, string>();
        /// <summary>
        /// The single declaration object that every import fills and the XML export serializes. It
        /// lives as long as the window and is not recreated per import. The lists are replaced on
        /// each import, but a header field whose cell fails validation keeps the value from an
        /// earlier import. That failure also adds an error, and errors block export.
        /// </summary>
        private readonly TraitementEtSalaire traitement = new TraitementEtSalaire();


        /// <summary>
        /// Builds the window, loads the three code dictionaries and the commune list, and points
        /// the error grid at Erreurs. There is no try/catch here, so a missing communes resource or
        /// XML that does not fit List&lt;Communedb&gt; makes the constructor itself throw.
        /// </summary>
        public SimpleIRView()
        {
            InitializeComponent();
            Situation_familiales = AppHelper.GetListSituationFamiliales();
            ElementsExoneres = AppHelper.GetListElementsExoneres();
            Moyen_de_paiements = AppHelper.GetListMoyenDePaiements();
            // Setting DataContext lets bindings inside the grid resolve against the error
            // collection; the import also sets ItemsSource directly once it has finished.
            DGIR_Erreus.DataContext = Erreurs;

            // The root type must match the resource: for List<Communedb>, XmlSerializer expects a
            // root element named ArrayOfCommunedb with one Communedb element per commune.
            XmlSerializer serializer = new XmlSerializer(typeof(List<Communedb>));

            // The communes XML ships inside the assembly, so the lookup table is the same on every
            // machine and needs no file next to the program.
            Stream stream = FileHelper.GetFileFormRessoureces("Gabarit.communes.xml");
            var reader = new StreamReader(stream);
            Communedbs = (List<Communedb>)serializer.Deserialize(reader);
            // Closing the StreamReader also disposes the resource stream it wraps.
            reader.Close();
        }

        /// <summary>
        /// Copies the blank .xlsm template from the assembly resources to a path the user chooses,
        /// then opens the copy so the user can fill it in. Any exception from the copy or the
        /// launch is caught and shown in a warning box instead of leaving the handler.
        /// </summary>
        private void btnCanvas_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog { Filter = "Excel files (*.xlsm)|*.xlsm" };
                // The dialog result is not used; cancelling leaves FileName empty, and the test
                // below catches that, so nothing is written.
                saveFileDialog.ShowDialog();

                if (!string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    // The using disposes the resource stream as soon as the copy is done, before
                    // the success message and the launch.
                    using (Stream file = FileHelper.GetFileFormRessoureces(@"Gabarit.MiteNia_IR_Gabarit.xlsm"))
                        FileHelper.SaveFile(file, saveFileDialog.FileName);
                    MessageBox.Show(this, "Votre Gabarit est bien enregistré ", @"Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Launches the saved workbook by its path so the user goes straight to filling
                    // in the template.
                    Process.Start(saveFileDialog.FileName);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(this, exp.Message, "Attention", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Reads the chosen workbook into a DataSet and fills traitement sheet by sheet: header
        /// fields from PagePrincipale first, then one list per data sheet, then totals computed
        /// from those lists. Cell problems do not stop the import; each one adds an Erreur and
        /// parsing goes on. Structural problems, such as a wrong version cell, a missing sheet or
        /// too few rows or columns, throw into the outer catch, which shows the message and leaves
        /// the import unfinished. The XML button is enabled only if the pass ends with zero errors.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing the errors and disabling the XML button first means every new attempt
                // invalidates the previous result, even if the user then cancels the dialog.
                // Export stays off until an import finishes with no errors.
                Erreurs.Clear();
                btnXmlEdi.IsEnabled = false;
                OpenFileDialog openFileDialog = new OpenFileDialog { Filter = "Fichiers Excel (*.xlsx,*.xlsm)|*.xlsx;*.xlsm" };
                // As in the template handler, a cancel is detected through an empty FileName, not
                // through the dialog result.
                openFileDialog.ShowDialog();

                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    // The loading indicator is collapsed again after the try/catch at the end of
                    // this method, so it is hidden whether the import succeeds or throws.
                    LoadingControl.Visibility = Visibility.Visible;
                    // Each sheet becomes a DataTable named after its tab. Looking up a name that
                    // is not in the DataSet returns null, so a missing sheet shows up as a
                    // NullReferenceException at its first Rows access, which ends the import in
                    // the outer catch.
                    DataSet result = FileHelper.ReadWorkbook(openFileDialog.FileName);

                    // Every fixed cell position read below assumes the v1.3 layout of this sheet.
                    DataTable PagePrincipale = result.Tables["PagePrincipale"];

                    // Version gate: row 4, column 13 of PagePrincipale must read exactly v1.3. Any
                    // other text, an empty cell, or a template with a different layout aborts the
                    // import through ArgumentException before any field is read. Every cell index
                    // below depends on this layout, so a change to the template layout needs a
                    // change to this check as well.
                    if (PagePrincipale.Rows[4][13]?.ToString() != "v1.3")
                        throw new ArgumentException("La version de votre fichier n'est pas bonne, il faut utiliser le fichier de la version v1.3");

                    // Data sheets are fetched up front. A missing one only fails when its loop
                    // starts, so header errors may already have been recorded by then.
                    DataTable Permanents = result.Tables["Permanents"];
                    DataTable Occasionnels = result.Tables["Occasionnels"];
                    DataTable Stagiaires = result.Tables["Stagiaires"];
                    DataTable StockOptions = result.Tables["StockOptions"];
                    DataTable Epargnes = result.Tables["Epargnes"];

                    // The receipts sheet name is used as spelled in the template tab; the lookup
                    // has to match the tab name exactly.
                    DataTable Quitances = result.Tables["Quitances"];
                    DataTable Doctorants = result.Tables["Doctorants"];

                    // Both exemption sheets are looked up by their full tab titles, spaces
                    // included, so renaming a tab in the template makes the lookup return null.
                    DataTable Personnel_exonere_57 = result.Tables["PERSONNEL EXONERE ARTICLE 57-2"];
                    DataTable Personnel_exonere_247 = result.Tables["PERSONNEL EXONERE ARTICLE 247"];


                    // Header values sit in column 5 on every second row from 8 to 40, with spacer
                    // rows between fields. DBNull cells give an empty string through ToString, so
                    // optional fields like the name and first name end up empty rather than null.
                    traitement.nom = PagePrincipale.Rows[8][5].ToString() ?? string.Empty;
                    traitement.prenom = PagePrincipale.Rows[10][5].ToString() ?? string.Empty;
                    // Required header field. When the company name is present it is also shown in
                    // lbCompany, so the user sees which company was loaded; when it is empty an
                    // error is recorded and the previous value is kept.
                    if (!string.IsNullOrEmpty(PagePrincipale.Rows[12][5].ToString()))
                        lbCompany.Text = traitement.raisonSociale = PagePrincipale.Rows[12][5].ToString();
                    else
                        Erreurs.Add(new Erreur { Page = @"Page Principale", Champs = "Raison Sociale", Message = "Ce champ est oblégatoire" });

                    // The tax identifier is required like the company name; the professional-tax
                    // identifier below is optional and copied as it is.
                    if (!string.IsNullOrEmpty(PagePrincipale.Rows[14][5].ToString()))
                        traitement.identifiantFiscal = PagePrincipale.Rows[14][5].ToString();
                    else
                        Erreurs.Add(new Erreur { Page = @"Page Principale", Champs = "Identifiant fiscale", Message = "Ce champ est oblégatoire" });
                    traitement.identifiantTP = PagePrincipale.Rows[16][5].ToString();

                    try
                    {
                        // Convert.ToDateTime parses the text with the current culture. A day and
                        // month order that differs from the machine's culture either fails or is
                        // read with day and month swapped, and an empty cell throws
                        // FormatException. The year stored in annee comes from the start date, so
                        // it is set only when the start date parses.
                        traitement.exerciceFiscalDu = Convert.ToDateTime(PagePrincipale.Rows[20][5].ToString());
                        traitement.annee = traitement.exerciceFiscalDu.Year;
                    }
                    catch (Exception)
                    {
                        Erreurs.Add(new Erreur { Page = @"Page Principale", Champs = "Exercice Date Début", Message = "renseigner le champ svp au verifier le format de la date " });
                    }

                    try
                    {
                        // The end date is parsed on its own, so a bad end date is reported even
                        // when the start date was fine, and the other way round.
                        traitement.exerciceFiscalAu = Convert.ToDateTime(PagePrincipale.Rows[22][5].ToString());
                    }
                    catch (Exception)
                    {
                        Erreurs.Add(new Erreur { Page = @"Page Principale", Champs = "Exercice Date Fin", Message = "renseigner le champ svp au verifier le format de la date " });
                    }

                    // The company address is required; an empty cell records an error and leaves
                    // adresse as it was before.
                    if (!string.IsNullOrEmpty(PagePrincipale.Rows[24][5].ToString()))
                        traitement.adresse = PagePrincipale.Rows[24][5].ToString();
                    else
                        Erreurs.Add(new Erreur { Page = @"Page Principale", Champs = "Adresse", Message = "Ce champ est oblégatoire" });


                    try
                    {
                        // Picks the first commune whose name contains the cell text, lowering both
                        // sides so case is ignored. An exact name is not required, so a short
                        // fragment matches whichever commune comes first in the list. An empty
                        // cell makes the predicate reject every entry; FirstOrDefault then returns
                        // null, reading Code throws NullReferenceException, and that is reported
                        // as the Ville error. Unmatched text ends the same way.
                        traitement.commune = new Commune
                        {
                            code = Communedbs.FirstOrDefault(a => !string.IsNullOrEmpty(PagePrincipale.Rows[26][5].ToString()) && a.Name.ToLower().Contains(PagePrincipale.Rows[26][5].ToString().ToLower())).Code,
                        };
                    }
                    catch (Exception)
                    {
                        Erreurs.Add(new Erreur { Page = @"Page Principale", Champs = "Ville", Message = "renseigner le champ svp" });
                    }
                    // The remaining identifiers and contact details are optional and copied
                    // without checks; empty cells give empty strings.
                    traitement.numeroCIN = PagePrincipale.Rows[28][5].ToString() ?? string.Empty;
                    traitement.numeroCE = PagePrincipale.Rows[30][5].ToString() ?? string.Empty;
                    traitement.numeroCNSS = PagePrincipale.Rows[32][5].ToString() ?? string.Empty;
                    traitement.numeroRC = PagePrincipale.Rows[34][5].ToString() ?? string.Empty;
                    traitement.numeroTelephone = PagePrincipale.Rows[36][5].ToString() ?? string.Empty;
                    traitement.numeroFax = PagePrincipale.Rows[38][5].ToString() ?? string.Empty;
                    traitement.email = PagePrincipale.Rows[40][5].ToString() ?? string.Empty;


                    // Builds one PersonnelPermanent per data row. Indexes 0 to 3 are skipped, and
                    // index 3 holds the column headings used by the exempt-element scan below. A
                    // row is taken only when matricule, last name and first name are all
                    // non-blank. Any other row, including one that is partly filled but lacks one
                    // of these, is skipped without an error, which is also how trailing empty rows
                    // are ignored.
                    traitement.listPersonnelPermanent = new List<PersonnelPermanent>();
                    foreach (DataRow row in Permanents.Rows)
                    {
                            // The same IndexOf value also builds the line number quoted in error
                            // messages, as position plus one: index 4 is reported as ligne 5.
                            if (Permanents.Rows.IndexOf(row) > 3 && !string.IsNullOrWhiteSpace(row[0].ToString()) && !string.IsNullOrWhiteSpace(row[1].ToString()) && !string.IsNullOrWhiteSpace(row[2].ToString()))
                            {
                                // Each employee starts from a new object, so an optional field
                                // that fails to parse keeps the value a new PersonnelPermanent
                                // has.
                                var PersonnelPermanent = new PersonnelPermanent();
                                if (!string.IsNullOrWhiteSpace(row[0].ToString()))
                                    PersonnelPermanent.numMatricule = row[0].ToString() ?? string.Empty;
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Matricule Salarié",
                                        Message = "Ce champ est oblégatoire la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrWhiteSpace(row[1].ToString()))
                                    PersonnelPermanent.nom = row[1].ToString() ?? string.Empty;
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Nom Salarié",
                                        Message = "Ce champ est oblégatoire la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrWhiteSpace(row[2].ToString()))
                                    PersonnelPermanent.prenom = row[2].ToString() ?? string.Empty;
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Prénom Salarié",
                                        Message = "Ce champ est oblégatoire la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });

                                // The personal address in column 3 is required. An empty cell adds
                                // an error, but the employee is still added to the list, as with
                                // every other per-field error in this loop.
                                if (!string.IsNullOrWhiteSpace(row[3].ToString()))
                                    PersonnelPermanent.adressePersonnelle = row[3].ToString() ?? string.Empty;
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "adresse Salarié",
                                        Message = "Ce champ est oblégatoire la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });

                                PersonnelPermanent.numCNI = row[4].ToString() ?? string.Empty;
                                PersonnelPermanent.numCE = row[5].ToString() ?? string.Empty;

                                // The CNSS number in column 6 is required for permanent staff,
                                // unlike the optional CIN and CE columns before it.
                                if (!string.IsNullOrEmpty(row[6].ToString()))
                                    PersonnelPermanent.numCNSS = row[6].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "numéro CNSS",
                                        Message = "Ce champ est oblégatoire la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });

                                // The PPR number and IFU are optional and taken as they are.
                                PersonnelPermanent.numPPR = row[7].ToString() ?? string.Empty;
                                PersonnelPermanent.ifu = row[8].ToString() ?? string.Empty;

                                try
                                {
                                    // Family-situation text is translated through
                                    // Situation_familiales. A missing or unknown label throws
                                    // KeyNotFoundException inside the initializer, so
                                    // refSituationFamiliale is not assigned and the row gets an
                                    // error.
                                    PersonnelPermanent.refSituationFamiliale = new RefSituationFamiliale
                                    {
                                        code = Situation_familiales[row[9].ToString()]
                                    };
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Situation Familiale",
                                        Message = "renseigner le champ svp " + (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                // Only the exact text Oui sets the sports flag; any other value,
                                // including oui or an empty cell, gives false.
                                PersonnelPermanent.casSportif = row[10].ToString() == "Oui";

                                try
                                {
                                    // Convert.ToInt32 on the text accepts whole numbers only: 2
                                    // gives 2, while 2.5 or an empty cell throws FormatException
                                    // and is reported for this row.
                                    PersonnelPermanent.nbrReductions = Convert.ToInt32(row[11].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Nombre de réductions pour charges de famille",
                                        Message = "renseigner le champ svp ou verifier le format de champs La ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The period in days follows the same whole-number rule as the
                                    // reduction count.
                                    PersonnelPermanent.periode = Convert.ToInt32(row[12].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Periode en jours",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // Amounts are parsed with the current culture's decimal
                                    // separator and rounded to two places; a cell holding
                                    // 12500.456 becomes 12500.46. An empty or non-numeric cell is
                                    // reported because base salary is required.
                                    PersonnelPermanent.salaireBaseAnnuel = Math.Round(Convert.ToDouble(row[13].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Salaire de base annuel",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // Gross salary is required and also feeds montantPermanent,
                                    // together with the indemnities read two columns later.
                                    PersonnelPermanent.mtBrutTraitementSalaire = Math.Round(Convert.ToDouble(row[14].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Montant brut des traitements, salaires et émoluments",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // Benefits, indemnities and exempt totals in columns 15 to 17
                                    // are optional. A failed parse is swallowed and the field
                                    // keeps the value it had on the new object.
                                    PersonnelPermanent.mtAvantages = Math.Round(Convert.ToDouble(row[15].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }

                                try
                                {
                                    PersonnelPermanent.mtIndemnite = Math.Round(Convert.ToDouble(row[16].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }

                                try
                                {
                                    PersonnelPermanent.mtExonere = Math.Round(Convert.ToDouble(row[17].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }
                                // The exempt-element columns from index 18 up to the gross taxable
                                // income column vary in number, so their end is found while
                                // reading each row. Each pass reads one pair of columns, nature
                                // then amount, and moves two columns on. The loop stops at the
                                // first column reached whose heading in row 3 contains Montant du
                                // revenu brut imposable, ignoring case, or when index reaches 100.
                                var index = 18;
                                PersonnelPermanent.listElementsExonere = new List<ElementExonerePP>();
                                var entete = "Montant du revenu brut imposable";
                                var headers = Permanents.Rows[3];

                                // headers[index] is read before the index < 100 test, so if the
                                // heading is never found and the table has fewer columns than the
                                // scan reaches, the column lookup throws and the outer catch ends
                                // the whole import. Because index only takes even values from 18,
                                // the marker heading has to sit an even number of columns after
                                // column 18 to be seen.
                                while (headers[index].ToString().IndexOf(entete, StringComparison.InvariantCultureIgnoreCase) < 0 && index < 100)
                                {
                                    // A pair is recorded only when both its nature and its amount
                                    // are filled; a half-filled pair is skipped without an error.
                                    // Example: with pairs at 18-19 and 20-21 and the marker
                                    // heading at 22, a row with 18-19 filled and 20-21 empty adds
                                    // one element, and index goes 18, 20, 22, where the loop
                                    // stops.
                                    if (!string.IsNullOrEmpty(row[index].ToString()) && !string.IsNullOrEmpty(row[index + 1].ToString()))
                                    {
                                        var el = new ElementExonerePP();
                                        try
                                        {
                                            el.refNatureElementExonere = new RefNatureElementExonere
                                            {
                                                code = ElementsExoneres[row[index].ToString()]
                                            };
                                        }
                                        catch (Exception)
                                        {
                                            Erreurs.Add(new Erreur
                                            {
                                                Page = @"Permanents",
                                                Champs = "élément Exo nature",
                                                Message =
                                                    "renseigner le champ svp " + (Permanents.Rows.IndexOf(row) + 1)
                                            });
                                        }
                                        // The pre-increment moves index onto the amount column, so
                                        // after the shared increment below the loop lands on the
                                        // next pair. The else branch makes the same one-column
                                        // step when the pair is not read.
                                        var content = row[++index].ToString();

                                        try
                                        {
                                            el.montantExonere = Math.Round(Convert.ToDouble(content), 2);
                                        }
                                        catch (Exception)
                                        {
                                            Erreurs.Add(new Erreur
                                            {
                                                Page = @"Permanents",
                                                Champs = "élément Exo montant",
                                                Message = "renseigner le champ svp ou verifier le format de champs la ligne " + (Permanents.Rows.IndexOf(row) + 1)
                                            });
                                        }

                                        // The element is added even when its nature or amount
                                        // failed, since those failures only record errors.
                                        PersonnelPermanent.listElementsExonere.Add(el);
                                    }

                                    else
                                        index++;

                                    index++;
                                }
                                // The column found above is written into the shared Constant
                                // member on every row, so it follows the layout of the row being
                                // read and stays set after the import; the gross taxable income is
                                // then read from that column. The columns after it are read
                                // through other Constant members, which this method does not
                                // change.
                                Constant.IR_Permanents_MtRevenuBrutImposable = index;
                                try
                                {
                                    PersonnelPermanent.mtRevenuBrutImposable = Math.Round(Convert.ToDouble(row[Constant.IR_Permanents_MtRevenuBrutImposable].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Montant du revenu brut imposable",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The professional-expense rate cell is read as a number and
                                    // passed to AppHelper.GetProfestionalRate, whose return value
                                    // becomes the rate code. A non-numeric cell, or any exception
                                    // from that helper, is reported as the rate error.
                                    PersonnelPermanent.refTaux = new RefTaux
                                    {
                                        code = AppHelper.GetProfestionalRate(Convert.ToDouble(row[Constant.IR_Permanents_TauxFraisPros].ToString()))
                                    };
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Taux des frais professionnels ou d'abattement en %",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The professional expense amount is required, like the rate
                                    // before it.
                                    PersonnelPermanent.mtFraisProfess = Math.Round(Convert.ToDouble(row[Constant.IR_Permanents_MtFraisPros].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Montant des frais professionnels ou d’abattement",
                                        Message = "renseigner le champ svp au verifier le format de champs la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // Retirement insurance contributions, other deductions and
                                    // instalments are optional and are left unset when they fail
                                    // to parse; all three feed mtTotalDeduction below.
                                    PersonnelPermanent.mtCotisationAssur = Math.Round(Convert.ToDouble(row[Constant.IR_Permanents_MtCotisationAssuranceRetraite].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }

                                try
                                {
                                    PersonnelPermanent.mtAutresRetenues = Math.Round(Convert.ToDouble(row[Constant.IR_Permanents_MtAutresRetenues].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }

                                try
                                {
                                    PersonnelPermanent.mtEcheances = Math.Round(Convert.ToDouble(row[Constant.IR_Permanents_MtEcheancesPreleves].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }

                                try
                                {
                                    // The two authorization dates are optional. A parse failure,
                                    // including an empty cell, stores null instead of adding an
                                    // error, so these properties must accept null.
                                    PersonnelPermanent.dateAutorisationedit = Convert.ToDateTime(row[Constant.IR_Permanents_Date_AC].ToString());
                                }
                                catch (Exception)
                                {
                                    PersonnelPermanent.dateAutorisationedit = null;
                                }

                                try
                                {
                                    PersonnelPermanent.datePermisEdit = Convert.ToDateTime(row[Constant.IR_Permanents_Date_PH].ToString());
                                }
                                catch (Exception)
                                {
                                    PersonnelPermanent.datePermisEdit = null;
                                }

                                try
                                {
                                    // Net taxable income and IR withheld are required for each
                                    // employee; both are summed into the declaration totals after
                                    // all sheets have been read.
                                    PersonnelPermanent.mtRevenuNetImposable = Math.Round(Convert.ToDouble(row[Constant.IR_Permanents_MtRevenuNetImposable].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Montant du revenu net imposable",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelPermanent.irPreleve = Math.Round(Convert.ToDouble(row[Constant.IR_Permanents_MtIrPreleve].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Permanents",
                                        Champs = "Montant de l'IR prélevé",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne " +
                                                  (Permanents.Rows.IndexOf(row) + 1)
                                    });
                                }

                                // The total deduction is computed from the three optional amounts,
                                // not read from the sheet: 1200.5 in contributions, 300 in other
                                // deductions and no instalments give 1500.5. An amount that failed
                                // to parse contributes the value the new object started with.
                                PersonnelPermanent.mtTotalDeduction = Math.Round(PersonnelPermanent.mtCotisationAssur + PersonnelPermanent.mtAutresRetenues + PersonnelPermanent.mtEcheances, 2);

                                // Rows with field errors are still added, so nbrPersoPermanent
                                // counts every accepted row, not only the valid ones.
                                traitement.listPersonnelPermanent.Add(PersonnelPermanent);
                            }
                    }
                    traitement.nbrPersoPermanent = traitement.listPersonnelPermanent.Count();


                    // Occasional staff rows use the same rule of skipping indexes 0 to 3. The
                    // guard uses IsNullOrEmpty, so a cell holding only spaces counts as filled
                    // here, unlike on the Permanents sheet. Columns 0 to 2 are last name, first
                    // name and address.
                    traitement.listPersonnelOccasionnel = new List<PersonnelOccasionnel>();
                    foreach (DataRow row in Occasionnels.Rows)
                    {
                            if (Occasionnels.Rows.IndexOf(row) > 3 && !string.IsNullOrEmpty(row[0].ToString()) && !string.IsNullOrEmpty(row[1].ToString()) && !string.IsNullOrEmpty(row[2].ToString()))
                            {
                                // The row reached this point only because columns 0 to 2 are
                                // non-empty, so the three required-field checks below see filled
                                // cells.
                                PersonnelOccasionnel PersonnelOccasionnel = new PersonnelOccasionnel();
                                if (!string.IsNullOrEmpty(row[0].ToString()))
                                    PersonnelOccasionnel.nom = row[0].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"occasionels",
                                        Champs = "Nom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Occasionnels.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrEmpty(row[1].ToString()))
                                    PersonnelOccasionnel.prenom = row[1].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"occasionels",
                                        Champs = "Prénom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Occasionnels.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrEmpty(row[2].ToString()))
                                    PersonnelOccasionnel.adressePersonnelle = row[2].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"occasionels",
                                        Champs = "Adresse",
                                        Message = "Ce champ est oblégatoire la ligne " + (Occasionnels.Rows.IndexOf(row) + 1)
                                    });

                                // Identity and profession columns are copied without checks; empty
                                // cells give empty strings.
                                PersonnelOccasionnel.numCNI = row[3].ToString() ?? string.Empty;
                                PersonnelOccasionnel.numCE = row[4].ToString() ?? string.Empty;
                                PersonnelOccasionnel.ifu = row[5].ToString() ?? string.Empty;
                                PersonnelOccasionnel.profession = row[6].ToString() ?? string.Empty;

                                try
                                {
                                    // The gross amount paid is required; it feeds both
                                    // totalMtBrutSommesPO and montantOccasionnel.
                                    PersonnelOccasionnel.mtBrutSommes = Math.Round(Convert.ToDouble(row[7].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"occasionels",
                                        Champs = "Montant brut des sommes payées",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne  " +
                                                  (Occasionnels.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // IR withheld for occasional staff is required and summed into
                                    // totalIrPrelevePO.
                                    PersonnelOccasionnel.irPreleve = Math.Round(Convert.ToDouble(row[8].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"occasionels",
                                        Champs = "Montant de l'IR prélevé",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne  " +
                                                  (Occasionnels.Rows.IndexOf(row) + 1)
                                    });
                                }

                                traitement.listPersonnelOccasionnel.Add(PersonnelOccasionnel);
                            }
                    }

                    traitement.nbrPersoOccasionnel = traitement.listPersonnelOccasionnel.Count();

                    // Trainee rows follow the same pattern. Gross salary, net taxable income and
                    // period are required, while indemnities and withholdings are optional and
                    // ignored when unreadable.
                    traitement.listStagiaires = new List<Stagiaire>();
                    foreach (DataRow row in Stagiaires.Rows)
                    {
                            if (Stagiaires.Rows.IndexOf(row) > 3 && !string.IsNullOrEmpty(row[0].ToString()) && !string.IsNullOrEmpty(row[1].ToString()) && !string.IsNullOrEmpty(row[2].ToString()))
                            {
                                Stagiaire Stagiaire = new Stagiaire();
                                if (!string.IsNullOrEmpty(row[0].ToString()))
                                    Stagiaire.nom = row[0].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"stagaires",
                                        Champs = "Nom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Stagiaires.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrEmpty(row[1].ToString()))
                                    Stagiaire.prenom = row[1].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"stagaires",
                                        Champs = "Prénom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Stagiaires.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrEmpty(row[1].ToString()))
                                    Stagiaire.adressePersonnelle = row[2].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"stagaires",
                                        Champs = "Adresse personnelle",
                                        Message = "Ce champ est oblégatoire la ligne " + (Stagiaires.Rows.IndexOf(row) + 1)
                                    });

                                Stagiaire.numCNI = row[3].ToString() ?? string.Empty;
                                Stagiaire.numCE = row[4].ToString() ?? string.Empty;
                                // The trainee CNSS number is copied as text with no required-field
                                // check.
                                Stagiaire.numCNSS = row[5].ToString();
                                Stagiaire.ifu = row[6].ToString() ?? string.Empty;

                                try
                                {
                                    // Gross salary feeds totalMtBrutTraitSalaireSTG but not
                                    // montantStagiaire, which uses net taxable income instead.
                                    Stagiaire.mtBrutTraitementSalaire = Math.Round(Convert.ToDouble(row[7].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"stagaires",
                                        Champs = "Montant brut des traitements, salaires et émoluments",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Stagiaires.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    Stagiaire.mtBrutIndemnites = Math.Round(Convert.ToDouble(row[8].ToString()), 2);
                                }
                                catch (Exception) { }

                                try
                                {
                                    Stagiaire.mtRetenues = Math.Round(Convert.ToDouble(row[9].ToString()), 2);
                                }
                                catch (Exception) { }

                                try
                                {
                                    // Net taxable income is read from the sheet, not worked out
                                    // from the gross and withholding columns; montantStagiaire
                                    // later adds it to the indemnities.
                                    Stagiaire.mtRevenuNetImposable = Math.Round(Convert.ToDouble(row[10].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"stagaires",
                                        Champs = "Montant du revenu net imposable ",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Stagiaires.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The period must be a whole number of days; a decimal or
                                    // empty cell is reported for the row.
                                    Stagiaire.periode = Convert.ToInt32(row[11].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"stagaires",
                                        Champs = "Période en Jours",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Stagiaires.Rows.IndexOf(row) + 1)
                                    });
                                }

                                traitement.listStagiaires.Add(Stagiaire);
                            }
                    }

                    traitement.nbrStagiaires = traitement.listStagiaires.Count();

                    // Stock-option beneficiaries are read without producing any errors: every
                    // numeric and date conversion failure is swallowed, so a bad cell leaves that
                    // property as the new object had it. No count is stored for this list here,
                    // and it is not part of effectifTotal.
                    traitement.listBeneficiaires = new List<Beneficiaire>();
                    foreach (DataRow row in StockOptions.Rows)
                    {
                            if (StockOptions.Rows.IndexOf(row) > 3 && !string.IsNullOrEmpty(row[0].ToString()) &&
                                !string.IsNullOrEmpty(row[1].ToString()) && !string.IsNullOrEmpty(row[2].ToString()))
                            {
                                // Rows still need last name, first name and address, as on the
                                // other sheets, to be taken at all.
                                var Beneficiaire = new Beneficiaire();
                                Beneficiaire.nom = row[0].ToString() ?? string.Empty;
                                Beneficiaire.prenom = row[1].ToString() ?? string.Empty;
                                if (!string.IsNullOrEmpty(row[2].ToString()))
                                    Beneficiaire.adressePersonnelle = row[2].ToString() ?? string.Empty;

                                Beneficiaire.numCNI = row[3].ToString() ?? string.Empty;
                                Beneficiaire.numCE = row[4].ToString() ?? string.Empty;
                                Beneficiaire.numCNSS = row[5].ToString() ?? string.Empty;
                                Beneficiaire.ifu = row[6].ToString() ?? string.Empty;
                                Beneficiaire.organisme = row[7].ToString() ?? string.Empty;

                                try
                                {
                                    // Share counts use the integer conversion, so a decimal count
                                    // is dropped without any notice.
                                    Beneficiaire.nbrActionsAcquises = Convert.ToInt32(row[8].ToString());
                                }
                                catch (Exception) { }

                                try
                                {
                                    Beneficiaire.nbrActionsDistribuees = Convert.ToInt32(row[9].ToString());
                                }
                                catch (Exception) { }

                                try
                                {
                                    Beneficiaire.prixAcquisition = Math.Round(Convert.ToDouble(row[10].ToString()), 2);
                                }
                                catch (Exception) { }

                                try
                                {
                                    // Attribution, option-exercise and sale dates use the current
                                    // culture; an unreadable date keeps its default value.
                                    Beneficiaire.dateAttribution = Convert.ToDateTime(row[11].ToString());
                                }
                                catch (Exception) { }

                                try
                                {
                                    Beneficiaire.valeurActionAttribution = Math.Round(Convert.ToDouble(row[12].ToString()), 2);
                                }
                                catch (Exception) { }

                                try
                                {
                                    Beneficiaire.dateLeveOption = Convert.ToDateTime(row[13].ToString());
                                }
                                catch (Exception) { }

                                try
                                {
                                    Beneficiaire.valeurActionLeveeOption = Math.Round(Convert.ToDouble(row[14].ToString()), 2);
                                }
                                catch (Exception) { }

                                try
                                {
                                    // Employer top-up and salary supplement are rounded to two
                                    // places like the other amounts on this sheet.
                                    Beneficiaire.mtAbondement = Math.Round(Convert.ToDouble(row[15].ToString()), 2);
                                }
                                catch (Exception) { }

                                try
                                {
                                    Beneficiaire.dateCession = Convert.ToDateTime(row[16].ToString());
                                }
                                catch (Exception) { }

                                try
                                {
                                    Beneficiaire.nbrActionsCedees = Convert.ToInt32(row[17].ToString());
                                }
                                catch (Exception) { }


                                try
                                {
                                    Beneficiaire.complementSalaire = Math.Round(Convert.ToDouble(row[18].ToString()), 2);
                                }
                                catch (Exception) { }

                                traitement.listBeneficiaires.Add(Beneficiaire);
                            }

                    }

                    // Savings-plan beneficiaries: a row is taken when last name, first name and
                    // address are filled. Duration, opening date, employer contribution and annual
                    // taxable salary are all required.
                    traitement.listBeneficiairesPlanEpargne = new List<BeneficiairePlanEpargne>();
                    foreach (DataRow row in Epargnes.Rows)
                    {
                            if (Epargnes.Rows.IndexOf(row) > 3 && !string.IsNullOrEmpty(row[0].ToString()) &&
                                !string.IsNullOrEmpty(row[1].ToString()) && !string.IsNullOrEmpty(row[2].ToString()))
                            {
                                var BeneficiairePlanEpargne = new BeneficiairePlanEpargne();
                                if (!string.IsNullOrEmpty(row[0].ToString()))
                                    BeneficiairePlanEpargne.nom = row[0].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Epargnes",
                                        Champs = "Nom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Epargnes.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrEmpty(row[1].ToString()))
                                    BeneficiairePlanEpargne.prenom = row[1].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Epargnes",
                                        Champs = "Prénom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Epargnes.Rows.IndexOf(row) + 1)
                                    });

                                // The address is copied as text; column 3 after it holds a town
                                // name that is resolved to a commune code.
                                BeneficiairePlanEpargne.adressePersonnelle = row[2].ToString() ?? string.Empty;

                                try
                                {
                                    // Unlike the header commune lookup, this match keeps case
                                    // because neither side is lowered. A town typed in a different
                                    // case from the list's names finds nothing; FirstOrDefault
                                    // returns null and reading Code throws, which is reported as a
                                    // Ville error for the row.
                                    BeneficiairePlanEpargne.commune = new Commune
                                    {
                                        code = Communedbs.Where(a=> !string.IsNullOrEmpty(row[3].ToString()) && a.Name.Contains(row[3].ToString())).FirstOrDefault().Code
                                    };
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Epargnes",
                                        Champs = "Ville",
                                        Message = "renseigner le champ svp la ligne   " + (Epargnes.Rows.IndexOf(row) + 1)
                                    });
                                }

                                BeneficiairePlanEpargne.numCNI = row[4].ToString() ?? string.Empty;
                                BeneficiairePlanEpargne.numCE = row[5].ToString() ?? string.Empty;
                                BeneficiairePlanEpargne.numPlan = row[6].ToString() ?? string.Empty;

                                try
                                {
                                    // The duration in years must be a whole number.
                                    BeneficiairePlanEpargne.duree = Convert.ToInt32(row[7].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Epargnes",
                                        Champs = "Durée (en années)",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Epargnes.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The opening date is parsed with the current culture, as all
                                    // dates in this method are.
                                    BeneficiairePlanEpargne.dateOuverture = Convert.ToDateTime(row[8].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Epargnes",
                                        Champs = "Date d’ouverture",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Epargnes.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    BeneficiairePlanEpargne.mtAbondement = Math.Round(Convert.ToDouble(row[9].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Epargnes",
                                        Champs = "Montant de l’abondement versé",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Epargnes.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The annual taxable salary and the employer contribution are
                                    // summed into totalmtAnuuelRevenuSalarial and
                                    // totalmtAbondement after all sheets are read.
                                    BeneficiairePlanEpargne.mtAnuuelRevenuSalarial = Math.Round(Convert.ToDouble(row[10].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Epargnes",
                                        Champs = "Montant annuel du revenu salarial imposable",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Epargnes.Rows.IndexOf(row) + 1)
                                    });
                                }

                                traitement.listBeneficiairesPlanEpargne.Add(BeneficiairePlanEpargne);
                            }

                    }

                    // Doctoral candidate rows need only last and first name to be taken. Their one
                    // amount, gross indemnities, is required and stored without rounding, unlike
                    // most amounts read above.
                    traitement.listDoctorants = new List<Doctorant>();
                    foreach (DataRow row in Doctorants.Rows)
                    {
                            if (Doctorants.Rows.IndexOf(row) > 3 && !string.IsNullOrEmpty(row[0].ToString()) && !string.IsNullOrEmpty(row[1].ToString()))
                            {
                                var Doctorant = new Doctorant();

                                if (!string.IsNullOrEmpty(row[0].ToString()))
                                    Doctorant.nom = row[0].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Doctorants",
                                        Champs = "Nom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Doctorants.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrEmpty(row[1].ToString()))
                                    Doctorant.prenom = row[1].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Doctorants",
                                        Champs = "Pénom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Doctorants.Rows.IndexOf(row) + 1)
                                    });

                                Doctorant.adressePersonnelle = row[2]?.ToString() ?? string.Empty;
                                Doctorant.numCNI = row[3]?.ToString() ?? string.Empty;
                                Doctorant.numCE = row[4]?.ToString() ?? string.Empty;

                                try
                                {
                                    Doctorant.mtBrutIndemnites = Convert.ToDouble(row[5].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Doctorants",
                                        Champs = "Montant brut des rémunérations et indemnités",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Doctorants.Rows.IndexOf(row) + 1)
                                    });
                                }

                                traitement.listDoctorants.Add(Doctorant);
                            }

                    }

                    // Rows of the PERSONNEL EXONERE ARTICLE 57-2 sheet go to listPersonnelExonere.
                    // Every date and amount on this sheet is required, and amounts are stored as
                    // parsed, without rounding.
                    traitement.listPersonnelExonere = new List<PersonnelExonere>();
                    foreach (DataRow row in Personnel_exonere_57.Rows)
                    {
                            if (Personnel_exonere_57.Rows.IndexOf(row) > 3 && !string.IsNullOrEmpty(row[0].ToString()) &&
                                !string.IsNullOrEmpty(row[1].ToString()))
                            {
                                var PersonnelExonere = new PersonnelExonere();

                                if (!string.IsNullOrEmpty(row[0].ToString()))
                                    PersonnelExonere.nom = row[0].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Nom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrEmpty(row[1].ToString()))
                                    PersonnelExonere.prenom = row[1].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Prénom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });

                                PersonnelExonere.adressePersonnelle = row[2]?.ToString() ?? string.Empty;
                                PersonnelExonere.numCNI = row[3]?.ToString() ?? string.Empty;
                                PersonnelExonere.numCE = row[4]?.ToString() ?? string.Empty;
                                PersonnelExonere.numCNSS = row[5]?.ToString() ?? string.Empty;
                                PersonnelExonere.ifu = row[6]?.ToString() ?? string.Empty;

                                try
                                {
                                    // The hiring date is required; a parse failure adds an error,
                                    // and the row is still kept.
                                    PersonnelExonere.dateRecrutement = Convert.ToDateTime(row[7].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Date recrutement",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // Gross salary, indemnities paid in cash or in kind, and
                                    // professional-expense indemnities are read one after another
                                    // from columns 8 to 10.
                                    PersonnelExonere.mtBrutTraitementSalaire = Convert.ToDouble(row[8].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Montant brut des traitements, salaires et émoluments",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtIndemniteArgentNature = Convert.ToDouble(row[9].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Montant brut des indemnités payées en argent ou en nature",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtIndemniteFraisPro = Convert.ToDouble(row[10].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Montant des indemnités versées à titre de frais professionnels",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtRevenuBrutImposable = Convert.ToDouble(row[11].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Montant du revenu brut imposable ",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtRetenuesOperees = Convert.ToDouble(row[12].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Montant des retenues opérées",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtRevenuNetImposable = Convert.ToDouble(row[13].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Montant du revenu net imposable",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The period in days is the last column of this sheet and must
                                    // be a whole number.
                                    PersonnelExonere.periode = Convert.ToInt32(row[14].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 57-2",
                                        Champs = "Période en Jours",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_57.Rows.IndexOf(row) + 1)
                                    });
                                }

                                traitement.listPersonnelExonere.Add(PersonnelExonere);
                            }

                    }

                    // Rows of the PERSONNEL EXONERE ARTICLE 247 sheet go to
                    // listPersonnelExonere5725. Compared with the 57-2 sheet it has two extra date
                    // columns, birth and job loss, so every amount column sits two places further
                    // right.
                    traitement.listPersonnelExonere5725 = new List<PersonnelExonere5725>();
                    foreach (DataRow row in Personnel_exonere_247.Rows)
                    {
                            if (Personnel_exonere_247.Rows.IndexOf(row) > 3 && !string.IsNullOrEmpty(row[0].ToString()) && !string.IsNullOrEmpty(row[1].ToString()))
                            {
                                var PersonnelExonere = new PersonnelExonere5725();

                                if (!string.IsNullOrEmpty(row[0].ToString()))
                                    PersonnelExonere.nom = row[0].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Nom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });

                                if (!string.IsNullOrEmpty(row[1].ToString()))
                                    PersonnelExonere.prenom = row[1].ToString();
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Prénom",
                                        Message = "Ce champ est oblégatoire la ligne " + (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });

                                PersonnelExonere.adressePersonnelle = row[2]?.ToString() ?? string.Empty;
                                PersonnelExonere.numCNI = row[3]?.ToString() ?? string.Empty;
                                PersonnelExonere.numCE = row[4]?.ToString() ?? string.Empty;
                                PersonnelExonere.numCNSS = row[5]?.ToString() ?? string.Empty;
                                PersonnelExonere.ifu = row[6]?.ToString() ?? string.Empty;

                                try
                                {
                                    PersonnelExonere.dateRecrutement = Convert.ToDateTime(row[7].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Date recrutement",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The birth date and the job-loss date are required like the
                                    // hiring date, and each is reported separately when it does
                                    // not parse.
                                    PersonnelExonere.dateNaissance = Convert.ToDateTime(row[8].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Date Naissance",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.datePerteEmploi = Convert.ToDateTime(row[9].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Date Perte d'emploi",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtBrutTraitementSalaire = Convert.ToDouble(row[10].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Montant brut des traitements, salaires et émoluments",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtIndemniteArgentNature = Convert.ToDouble(row[11].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Montant brut des indemnités payées en argent ou en nature",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtIndemniteFraisPro = Convert.ToDouble(row[12].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Montant des indemnités versées à titre de frais professionnels",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtRevenuBrutImposable = Convert.ToDouble(row[13].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Montant du revenu brut imposable ",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.mtRetenuesOperees = Convert.ToDouble(row[14].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Montant des retenues opérées",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The net taxable income and the period that follows are the
                                    // last required fields of this sheet.
                                    PersonnelExonere.mtRevenuNetImposable = Convert.ToDouble(row[15].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Montant du revenu net imposable",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    PersonnelExonere.periode = Convert.ToInt32(row[16].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"PERSONNEL EXONERE ARTICLE 247",
                                        Champs = "Période en Jours",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " +
                                                  (Personnel_exonere_247.Rows.IndexOf(row) + 1)
                                    });
                                }

                                traitement.listPersonnelExonere5725.Add(PersonnelExonere);
                            }

                    }


                    // Payment receipts: only indexes 4 to 15 are read, which is twelve rows, so
                    // anything below them on the sheet is ignored. A row needs month, date,
                    // principal and total to be taken.
                    traitement.listVersements = new List<VersementTraitementSalaire>();
                    foreach (DataRow row in Quitances.Rows)
                    {
                            if (Quitances.Rows.IndexOf(row) > 3 && Quitances.Rows.IndexOf(row) < 16 && !string.IsNullOrEmpty(row[0].ToString()) &&
                                !string.IsNullOrEmpty(row[1].ToString()) && !string.IsNullOrEmpty(row[2].ToString()) && !string.IsNullOrEmpty(row[5].ToString()))
                            {
                                // Each accepted row becomes one VersementTraitementSalaire holding
                                // exactly one DetailPaiementTraitementSalaire.
                                var VersementTraitementSalaire = new VersementTraitementSalaire
                                {
                                    listDetailPaiement = new List<DetailPaiementTraitementSalaire>()
                                };

                                var DetailPaiementTraitementSalaire = new DetailPaiementTraitementSalaire();

                                // The month text is translated by AppHelper.GetMounthByName and
                                // its result is stored as mois.
                                if (!string.IsNullOrEmpty(row[0].ToString()))
                                    VersementTraitementSalaire.mois = AppHelper.GetMounthByName(row[0].ToString());
                                else
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Quitances",
                                        Champs = "Mois",
                                        Message = "Ce champ est oblégatoire la ligne " + (Quitances.Rows.IndexOf(row) + 1)
                                    });
                                try
                                {
                                    // One parsed date fills both the detail's payment date and the
                                    // receipt's last-payment date, since each receipt carries a
                                    // single payment.
                                    DetailPaiementTraitementSalaire.dateVersement = VersementTraitementSalaire.dateDerniereVersment = Convert.ToDateTime(row[1].ToString());
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Quitances",
                                        Champs = "Date",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " + (Quitances.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // The principal is required and rounded to two places.
                                    DetailPaiementTraitementSalaire.principal = Math.Round(Convert.ToDouble(row[2].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Quitances",
                                        Champs = "Principal",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " + (Quitances.Rows.IndexOf(row) + 1)
                                    });
                                }
                                try
                                {
                                    // Surcharges and penalties are optional and skipped without
                                    // notice when unreadable.
                                    DetailPaiementTraitementSalaire.majorations = Math.Round(Convert.ToDouble(row[3].ToString()), 2);
                                }
                                catch (Exception) { }
                                try
                                {
                                    DetailPaiementTraitementSalaire.penalite = Math.Round(Convert.ToDouble(row[4].ToString()), 2);
                                }
                                catch (Exception) { }

                                try
                                {
                                    // The total is read from the sheet, not summed from principal,
                                    // surcharges and penalty, and the same value is stored on both
                                    // the detail and the receipt.
                                    DetailPaiementTraitementSalaire.totalVerse = VersementTraitementSalaire.totalVersement = Math.Round(Convert.ToDouble(row[5].ToString()), 2);
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Quitances",
                                        Champs = "Total",
                                        Message = "renseigner le champ svp ou verifier le format de champs la ligne   " + (Quitances.Rows.IndexOf(row) + 1)
                                    });
                                }

                                try
                                {
                                    // Payment-mode text must be a key of Moyen_de_paiements; any
                                    // other text, or an empty cell, gives the row a Mode de
                                    // Paiement error.
                                    DetailPaiementTraitementSalaire.refMoyenPaiement = new RefMoyenPaiement
                                    {
                                        code = Moyen_de_paiements[row[6].ToString()]
                                    };
                                }
                                catch (Exception)
                                {
                                    Erreurs.Add(new Erreur
                                    {
                                        Page = @"Quitances",
                                        Champs = "Mode de Paiement",
                                        Message = "renseigner le champ svp " + (Quitances.Rows.IndexOf(row) + 1)
                                    });
                                }
                                // Column 7 supplies both the payment reference and the receipt
                                // number.
                                DetailPaiementTraitementSalaire.reference = DetailPaiementTraitementSalaire.numQuittance = row[7].ToString();
                                VersementTraitementSalaire.listDetailPaiement.Add(DetailPaiementTraitementSalaire);
                                traitement.listVersements.Add(VersementTraitementSalaire);
                            }

                    }

                    // Totals are computed only after every sheet has been read, from whatever the
                    // lists hold, including rows that reported errors. Each sum is rounded to two
                    // places. They are computed even when errors exist, but export is still
                    // refused in that case.
                    traitement.totalIrPrelevePO = Math.Round(traitement.listPersonnelOccasionnel.Sum(a => a.irPreleve), 2);
                    traitement.totalMtIrPrelevePP = Math.Round(traitement.listPersonnelPermanent.Sum(a => a.irPreleve), 2);
                    // Gross and net taxable income totals for permanent staff come from the
                    // per-employee values read from the sheet, not from the exempt elements.
                    traitement.totalMtRevenuBrutImposablePP = Math.Round(traitement.listPersonnelPermanent.Sum(a => a.mtRevenuBrutImposable), 2);
                    traitement.totalMtRevenuNetImposablePP = Math.Round(traitement.listPersonnelPermanent.Sum(a => a.mtRevenuNetImposable), 2);
                    traitement.totalMtTotalDeductionPP = Math.Round(traitement.listPersonnelPermanent.Sum(a => a.mtTotalDeduction), 2);
                    // The occasional-staff gross total is the same sum as montantOccasionnel
                    // below; both are stored.
                    traitement.totalMtBrutSommesPO = Math.Round(traitement.listPersonnelOccasionnel.Sum(a => a.mtBrutSommes), 2);
                    traitement.totalMtBrutTraitSalaireSTG = Math.Round(traitement.listStagiaires.Sum(a => a.mtBrutTraitementSalaire), 2);
                    traitement.totalMtBrutIndemnitesSTG = Math.Round(traitement.listStagiaires.Sum(a => a.mtBrutIndemnites), 2);
                    traitement.totalMtRetenuesSTG = Math.Round(traitement.listStagiaires.Sum(a => a.mtRetenues), 2);
                    traitement.totalMtRevenuNetImpSTG = Math.Round(traitement.listStagiaires.Sum(a => a.mtRevenuNetImposable), 2);

                    // The amount paid to permanent staff adds gross salary and indemnities for
                    // each person: employees with 100000 + 5000 and 80000 + 0 give 185000.
                    traitement.montantPermanent = Math.Round(traitement.listPersonnelPermanent.Sum(a => (a.mtBrutTraitementSalaire + a.mtIndemnite)), 2);
                    traitement.montantOccasionnel =Math.Round(traitement.listPersonnelOccasionnel.Sum(a => a.mtBrutSommes), 2);
                    // Trainees count with net taxable income plus gross indemnities, not with
                    // their gross salary.
                    traitement.montantStagiaire = Math.Round(traitement.listStagiaires.Sum(a => (a.mtRevenuNetImposable + a.mtBrutIndemnites)), 2);

                    // The savings-plan totals come only from listBeneficiairesPlanEpargne and do
                    // not enter totalSommePayeRTS.
                    traitement.totalmtAnuuelRevenuSalarial = Math.Round(traitement.listBeneficiairesPlanEpargne.Sum(a => a.mtAnuuelRevenuSalarial), 2);
                    traitement.totalmtAbondement = Math.Round(traitement.listBeneficiairesPlanEpargne.Sum(a => a.mtAbondement), 2);
                    // totalSommePayeRTS adds the three amounts above: 185000 for permanent staff,
                    // 20000 for occasional staff and 15000 for trainees give 220000.
                    traitement.totalSommePayeRTS = Math.Round(traitement.montantPermanent + traitement.montantOccasionnel + traitement.montantStagiaire, 2);
                    // Headcount covers only the permanent, occasional and trainee lists; the
                    // stock-option, savings-plan, doctoral and exempt lists are not counted.
                    traitement.effectifTotal =
                        traitement.nbrPersoOccasionnel + traitement.nbrPersoPermanent + traitement.nbrStagiaires;

                    // Pointing ItemsSource at Erreurs makes the grid list the collected errors,
                    // and UpdateLayout runs a layout pass so they are displayed before any message
                    // box blocks the window.
                    DGIR_Erreus.ItemsSource = Erreurs;
                    DGIR_Erreus.UpdateLayout();
                    // With no errors, the user is told the import succeeded and the XML button is
                    // turned on. With errors, nothing is shown beyond the grid, and the button
                    // stays disabled from the start of this method.
                    if (Erreurs.Count() == 0)
                    {
                        MessageBox.Show(this, "Vos paramètres sont bien Importés ", @"Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        btnXmlEdi.Background = new SolidColorBrush(Colors.Transparent);
                        btnXmlEdi.IsEnabled = true;
                    }
                }

                }
            catch (Exception exp)
            {
                // Aborted imports, such as a wrong version or a missing sheet, end here.
                // traitement may then hold a mix of new and earlier values, but the XML button
                // stays disabled.
                MessageBox.Show(this, exp.Message, @"Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // Reached in every outcome, since both the normal path and the catch lead to it.
            LoadingControl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Serializes traitement to an XML file the user chooses, passes that file to
        /// AppHelper.CompressFile, then opens it. It refuses to run while Erreurs holds any entry,
        /// matching the import's rule for enabling this button.
        /// </summary>
        private void btnXmlEdi_Click(object sender, RoutedEventArgs e)
        {
            if (traitement == null)
            {
                MessageBox.Show(this, "Importer un fichier Excel pour charger les élément à déclarés", @"Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Export is blocked while any import error remains, even if the button was enabled
            // some other way.
            if (Erreurs.Count() > 0)
            {
                MessageBox.Show(this, @"Attention corriger les erreurs avant de transformer en xml", @"Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "XML files (*.xml)|*.xml";
                // ShowDialog returns a nullable bool; any result other than true, including
                // cancel, returns without touching the file or the loading indicator.
                if (saveFileDialog.ShowDialog() != true)
                    return;

                LoadingControl.Visibility = Visibility.Visible;
                // Element names in the output come from TraitementEtSalaire's public members and
                // any XML attributes on them, so renaming a model property changes the XML that is
                // produced.
                XmlSerializer Serializer = new XmlSerializer(typeof(TraitementEtSalaire));
                using (StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName))
                {
                    Serializer.Serialize(streamWriter, traitement);
                    // The writer is closed inside the using so the XML is flushed and the file
                    // released before CompressFile runs and before the file is opened; the dispose
                    // at the end of the using would come too late for both.
                    streamWriter.Close();
                    AppHelper.CompressFile(saveFileDialog.FileName);
                    MessageBox.Show(this, "Votre fichiers XML est bien construit ", @"Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Opens the finished file by its path so the user can inspect it.
                    Process.Start(saveFileDialog.FileName);
                }

                // Hidden only on success here; an exception skips this line, so the catch hides
                // the indicator itself.
                LoadingControl.Visibility = Visibility.Collapsed;
            }
            catch (Exception exp)
            {
                // The indicator is hidden here too, because an exception skips the collapse at the
                // end of the try block.
                LoadingControl.Visibility = Visibility.Collapsed;
                MessageBox.Show(this, exp.Message, @"Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
