/*
 * Turns a filled .xlsm template into an XML declaration of invoices paid past their deadline, one
 * record per row. DoGabarit saves the embedded template. DoImport reads the header page and the
 * FacturesHorsDelai table into model, turning text choices into codes through GetActivity,
 * GetPeriode and GetModePayment. DoEditXml serializes model, compresses the file and opens it. The
 * XML command is gated on a flag that DoImport clears on entry and sets only when the import left
 * AppContext.ListErreurs empty. Constructing this class replaces that shared error list, just as
 * the non-resident view model does.
 */
using Microsoft.Win32;
using SimpleEdi.Helper;
using SimpleEdi.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;


namespace SimpleEdi.ViewModel
{
    /// <summary>
    /// StartLoading, EndLoading and RaisePropertyChanged come from ViewModelBase. Each handler that
    /// starts loading ends it on every path that does not throw.
    /// </summary>
    public class PaymentDeadLineViewModel : ViewModelBase
    {
        #region Public Refs

        public RelayCommand GabaritCommand { get; set; }
        public RelayCommand ImportCommand { get; set; }
        public RelayCommand EdiXmlCommand { get; set; }
        /// <summary>
        /// The can-execute gate for EdiXmlCommand. It is false from the start of each import until
        /// one finishes with no errors.
        /// </summary>
        private bool _btnXmlEnabled { get; set; }
        /// <summary>
        /// RaisonSociale and ICE live only in fields here, not in model, so these setters do not
        /// pass them to the serializer.
        /// </summary>
        private string _raisonSociale;
        public string RaisonSociale
        {
            get
            {
                return _raisonSociale;
            }

            set
            {
                _raisonSociale = value;
                RaisePropertyChanged("RaisonSociale");
            }
        }

        /// <summary>
        /// Unlike the non-resident view model, the identifier is an int here. The import therefore
        /// reads it with GetIntValue, and it writes through to model.identifiantFiscal.
        /// </summary>
        public int IdentifiantFiscale
        {
            get
            {
                return model.identifiantFiscal;
            }

            set
            {
                model.identifiantFiscal = value;
                RaisePropertyChanged("IdentifiantFiscale");
            }
        }

        private string _ice;
        public string ICE
        {
            get
            {
                return _ice;
            }

            set
            {
                _ice = value;
                RaisePropertyChanged("ICE");
            }
        }


        /// <summary>
        /// Writes through to model.annee, so the value read from header row 24 is what gets
        /// serialized.
        /// </summary>
        public int Annee
        {
            get
            {
                return model.annee;
            }

            set
            {
                model.annee = value;
                RaisePropertyChanged("Annee");
            }
        }

        /// <summary>
        /// Stored on AppContext rather than in this instance, so this view model sees the same
        /// collection the holder currently has.
        /// </summary>
        public ObservableCollection<Erreur> ListErreurs
        {
            get
            {
                return AppContext.ListErreurs;
            }

            set
            {
                AppContext.ListErreurs = value;
                RaisePropertyChanged("ListErreurs");
            }
        }

        #endregion Public Refs
        #region private refs

        /// <summary>
        /// The one object filled by the property pass-throughs and DoImport, and written out
        /// unchanged by DoEditXml.
        /// </summary>
        private readonly DeclarationDelaiPaiement model = new DeclarationDelaiPaiement();

        #endregion
        #region ctor
        public PaymentDeadLineViewModel()
        {
            // Replaces the error collection on AppContext, which discards anything left in it.
            ListErreurs = new ObservableCollection<Erreur>();
            GabaritCommand = new RelayCommand(DoGabarit);
            ImportCommand = new RelayCommand(DoImport);
            // The predicate ignores its argument and reads only the import flag.
            EdiXmlCommand = new RelayCommand(DoEditXml, (op) => _btnXmlEnabled);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Writes model to a chosen .xml path, compresses that file and opens it. It refuses to
        /// write while any error is listed.
        /// </summary>
        private void DoEditXml(object obj)
        {
            StartLoading();
            // EndLoading is needed before this return because the final call is outside the path
            // taken here.
            if (ListErreurs.Count() > 0)
            {
                MessageBox.Show(Application.Current.MainWindow, "Attention corriger les erreurs avant de transformer en xml", "Erreur",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                EndLoading();
                return;
            }
            try
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Filter = "XML files (*.xml)|*.xml",
                    FileName = $"EDI-Delais-Paie-{DateTime.Now:yy_MM_dd_HH_mm}"
                };
                // Only an explicit true from ShowDialog continues. Both false and null mean the
                // user cancelled.
                if (saveFileDialog.ShowDialog() != true)
                {
                    EndLoading();
                    return;
                }
                var serializer = new XmlSerializer(typeof(DeclarationDelaiPaiement));
                using (var writer = new StreamWriter(saveFileDialog.FileName))
                {
                    serializer.Serialize(writer, model);
                    // The writer is closed so the file is fully written and unlocked before
                    // AppHelper.CompressFile works on that path.
                    writer.Close();
                    AppHelper.CompressFile(saveFileDialog.FileName);
                    MessageBox.Show(Application.Current.MainWindow, "Votre fichiers XML est bien construit ", "Enregistrés",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    // The shell opens the file with its associated program.
                    Process.Start(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "Erreur",
                        MessageBoxButton.OK, MessageBoxImage.Error);
            }
            EndLoading();
        }

        /// <summary>
        /// Loads the chosen workbook into model. It enables export only if the error list is still
        /// empty after every read.
        /// </summary>
        private void DoImport(object obj)
        {
            try
            {
                // Cleared first, so a cancelled, failed or faulty import leaves export disabled.
                _btnXmlEnabled = false;

                ListErreurs.Clear();
                var openFile = new OpenFileDialog
                {
                    Filter = "Fichiers Excel (*.xlsm)|*.xlsm"
                };
                // The dialog result is ignored. A cancel leaves FileName empty, which skips the
                // import below.
                openFile.ShowDialog();
                // Started after the file dialog closes, so the indicator does not cover the file
                // choice.
                StartLoading();
                if (!string.IsNullOrEmpty(openFile.FileName))
                {
                    var workbook = FileHelper.ReadWorkbook(openFile.FileName);
                    var tableEntete = workbook.Tables["PagePrincipale"];
                    // Only the header page and this one table are read from the workbook.
                    var tableTab1 = workbook.Tables["FacturesHorsDelai"];

                    // Recupération des informations d'entetes
                    string sheetName = "Page Principale";
                    // Header cells are in column 5 on rows 8, 10, 12, 14, 16, 19, 22 and 24. The
                    // year comes last, at row 24.
                    RaisonSociale = AppHelper.GetStringValue(tableEntete, 8, 5);
                    IdentifiantFiscale = AppHelper.GetIntValue(tableEntete, 10, 5, true, sheetName, "Identifian fiscale");
                    ICE = AppHelper.GetStringValue(tableEntete, 12, 5);
                    Annee = AppHelper.GetIntValue(tableEntete, 24, 5, true, sheetName, "Année");

                    model.activite = GetActivity(AppHelper.GetStringValue(tableEntete, 14, 5, true, sheetName, "Activité"));
                    // This read passes no sheet name or label, unlike the other header reads.
                    model.dateJugementOuvrProc = AppHelper.GetNullableDateValue(tableEntete, 16, 5);
                    model.chiffreAffaire = AppHelper.GetIntValue(tableEntete, 19, 5, true, sheetName, "Chiffre d´affaire");
                    // The period text is turned into an enum value by looking it up in
                    // _periodDico.
                    model.periode = GetPeriode(AppHelper.GetStringValue(tableEntete, 22, 5, true, sheetName, "Période"));
                    // Recupération des Factures Hors Delais
                    model.listeFacturesHorsDelai = new System.Collections.Generic.List<FactureHorsDelai>();
                    sheetName = "FacturesHorsDelai";
                    // Data starts at row index 3. A row is dropped if column 0 (IF), column 2 or
                    // column 6 (invoice number) is blank. Column 2 is used only for this test and
                    // is never copied into the record.
                    for (int i = 3; i < tableTab1.Rows.Count; i++)
                    {
                        if (string.IsNullOrWhiteSpace(AppHelper.GetStringValue(tableTab1, i, 0)) ||
                            string.IsNullOrWhiteSpace(AppHelper.GetStringValue(tableTab1, i, 2))||
                            string.IsNullOrWhiteSpace(AppHelper.GetStringValue(tableTab1, i, 6)))
                           continue;

                        // Every read here passes false as its flag. Columns 1, 2, 5, 22 and 25 are
                        // not copied into the record. The payment mode in column 26 goes through
                        // GetModePayment, so its text becomes a numeric code.
                        var record = new FactureHorsDelai
                        {
                            identifiantFiscal = AppHelper.GetStringValue(tableTab1, i, 0, false, sheetName, "N° IF"),
                            adresseSiegeSocial = AppHelper.GetStringValue(tableTab1, i, 3, false, sheetName, "Adresse du siège social"),
                            numRC = AppHelper.GetStringValue(tableTab1, i, 4, false, sheetName, "N° RC"),
                            numFacture = AppHelper.GetStringValue(tableTab1, i, 6, false, sheetName, "N° de facture"),
                            dateEmission = AppHelper.GetDateValue(tableTab1, i, 7, false, sheetName, "Date émission"),
                            natureMarchandise = AppHelper.GetStringValue(tableTab1, i, 8, false, sheetName, "Nature de la marchandise"),
                            dateLivraisonMarchandise = AppHelper.GetNullableDateValue(tableTab1, i, 9, false, sheetName, "Date de livraison"),
                            moisTransaction = AppHelper.GetIntValue(tableTab1, i, 10, false, sheetName, "Mois de la transaction"),
                            anneeTransaction = AppHelper.GetIntValue(tableTab1, i, 11, false, sheetName, "Année de la transaction"),
                            dateConstatation = AppHelper.GetNullableDateValue(tableTab1, i, 12, false, sheetName, "Date de constatation"),
                            datePrevuePaiement = AppHelper.GetNullableDateValue(tableTab1, i, 13, false, sheetName, "Date prévue de paiement"),
                            dateConvenuePaiementFacture= AppHelper.GetDateValue(tableTab1, i, 14, false, sheetName, "Date Convenue de Paiement de la Facture"),
                            delaiPaiementSecteurActivite= AppHelper.GetIntValue(tableTab1, i, 15, false, sheetName, "Délai prévu pour le paiement"),
                            datePrevueSelonDelaiFixeSecteur= AppHelper.GetNullableDateValue(tableTab1, i, 16, false, sheetName, "Date prévue pour le paiement de la facture selon le délai fixé."),
                            montantFactureTtc = AppHelper.GetDoubleValue(tableTab1, i, 17, false, sheetName, "Montant de la facture"),
                            montantObjetDeLitige = AppHelper.GetDoubleValue(tableTab1, i, 18, false, sheetName, "Montant objet de litige soumis à la justice"),
                            dateRecoursJudiciaire = AppHelper.GetNullableDateValue(tableTab1, i, 19, false, sheetName, "Date de recours judicaire"),
                            montantApresJugement = AppHelper.GetDoubleValue(tableTab1, i, 20, false, sheetName, "Montant dû Apres Jugement"),
                            dateJugementDefinitif = AppHelper.GetNullableDateValue(tableTab1, i, 21, false, sheetName, "Date de Jugement Définitif"),
                            montantPayeHorsDelai = AppHelper.GetDoubleValue(tableTab1, i, 23, false, sheetName, "Montant payé totalement ou partiellement hors délai"),
                            datePaiementHorsDelai = AppHelper.GetDateValue(tableTab1, i, 24, false, sheetName, "Date du paiement total ou partiel hors délai"),
                            modePaiement = GetModePayment(AppHelper.GetStringValue(tableTab1, i, 26, false, sheetName, "Mode de paiement")),
                            referencePaiement = AppHelper.GetStringValue(tableTab1, i, 27, false, sheetName, "Reference de Paiement"),
                            montantNonEncorePaye = AppHelper.GetDoubleValue(tableTab1, i, 28, false, sheetName, "Montant non encore payé de la facture"),
                        };
                        model.listeFacturesHorsDelai.Add(record);
                    }
                  
                    // Any errors counted here were added after the Clear above. With errors, the
                    // flag stays false.
                    if (ListErreurs.Count > 0)
                    {
                        MessageBox.Show(Application.Current.MainWindow, "Corriger les erreurs svp !!! ", "Attention",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        MessageBox.Show(Application.Current.MainWindow, "Vos paramètres sont bien Importés ", "Enregistrés",
                                MessageBoxButton.OK, MessageBoxImage.Information);
                        _btnXmlEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the import with only a message. The flag stays false because
                // it was cleared on entry.
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "Enregistrés",
                        MessageBoxButton.OK, MessageBoxImage.Error);
            }
            EndLoading();
        }

        /// <summary>
        /// Looks the exact text up in _modesDico. "Virement" gives 4, while "virement" or any
        /// unlisted text gives 1, the same code as "Espèces".
        /// </summary>
        private int GetModePayment(string str)
        {
            int value;
            if (_modesDico.TryGetValue(str, out value))
                return value;
            else
                return 1;
        }

        /// <summary>
        /// "Annuelle" gives Item5. Unlisted text, such as "Trimestre 5", falls back to Item1, the
        /// same value as "Trimestre 1".
        /// </summary>
        private DeclarationDelaiPaiementPeriode GetPeriode(string str)
        {

            DeclarationDelaiPaiementPeriode value;
            if (_periodDico.TryGetValue(str, out value))
                return value;
            else
                return DeclarationDelaiPaiementPeriode.Item1;
        }

        /// <summary>
        /// Only the exact text "Normale" gives Item1. Every other value, including an empty cell,
        /// gives Item2.
        /// </summary>
        private DeclarationDelaiPaiementActivite GetActivity(string str)
        {
            return str == "Normale" ? DeclarationDelaiPaiementActivite.Item1 : DeclarationDelaiPaiementActivite.Item2;
        }

       

        /// <summary>
        /// Saves the embedded .xlsm template to a chosen path and opens it. This handler uses no
        /// loading indicator.
        /// </summary>
        private void DoGabarit(object obj)
        {
            try
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Filter = "Excel files (*.xlsm)|*.xlsm",
                    FileName = $"Gabarit-Delai-Paiement-{DateTime.Now:yy_MM_dd_HH_mm}"
                };
                if (saveFileDialog.ShowDialog() == true)
                {
                    // The resource stream is disposed once SaveFile returns.
                    using (Stream stream = Helper.FileHelper.GetFileFormRessoureces("Gabarit.Gabarit_Delai_Paiement.xlsm"))
                        FileHelper.SaveFile(stream, saveFileDialog.FileName);
                    MessageBox.Show(Application.Current.MainWindow, "Votre Gabarit est bien enregistré", "Enregistré",MessageBoxButton.OK, MessageBoxImage.Information);
                    Process.Start(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "Attention",
                        MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Shared by all instances. It uses the default case-sensitive comparer, so cell text must
        /// match a key exactly, accents included. The codes run from 1 to 5.
        /// </summary>
        static readonly Dictionary<string, int> _modesDico = new Dictionary<string, int>
            { { "Espèces", 1 },
              { "Chèque", 2 },
              { "Prélèvement", 3 },
              { "Virement", 4 },
              { "Effets", 5 },
        };
        /// <summary>
        /// Maps the four quarters and the annual choice to Item1 through Item5. Keys must match
        /// exactly, as with _modesDico.
        /// </summary>
        static readonly Dictionary<string, DeclarationDelaiPaiementPeriode> _periodDico = new Dictionary<string, DeclarationDelaiPaiementPeriode>
        { { "Trimestre 1", DeclarationDelaiPaiementPeriode.Item1 },
         { "Trimestre 2", DeclarationDelaiPaiementPeriode.Item2 },
         { "Trimestre 3", DeclarationDelaiPaiementPeriode.Item3 },
         { "Trimestre 4", DeclarationDelaiPaiementPeriode.Item4 },
         { "Annuelle", DeclarationDelaiPaiementPeriode.Item5 },
        };
        #endregion
    }
}
