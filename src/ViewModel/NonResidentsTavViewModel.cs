/*
 * Turns a filled Excel template into an XML declaration of payees with tax base, rate and VAT due.
 * DoGabarit saves the embedded template for the user to fill in. DoImport reads the header page
 * and two tables into model, and the identifier and year properties write straight through to that
 * model. DoEditXml serializes model to a chosen file, compresses it and opens it. The XML command
 * runs only after an import that ended with an empty error list, because DoImport clears its flag
 * on entry and sets it only on success. Errors live in AppContext.ListErreurs, which the import
 * clears before reading.
 */
using Microsoft.Win32;
using SimpleEdi.Helper;
using SimpleEdi.Model;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;


namespace SimpleEdi.ViewModel
{
    /// <summary>
    /// StartLoading, EndLoading and RaisePropertyChanged are not declared here, so they come from
    /// ViewModelBase. Each handler that calls StartLoading reaches EndLoading on every path that
    /// does not throw out of it.
    /// </summary>
    public class NonResidentsTavViewModel : ViewModelBase
    {
        #region Public Refs

        public RelayCommand GabaritCommand { get; set; }
        public RelayCommand ImportCommand { get; set; }
        public RelayCommand EdiXmlCommand { get; set; }
        /// <summary>
        /// Backs the can-execute check of EdiXmlCommand. It is false from the start of each import
        /// until an import finishes with no errors.
        /// </summary>
        private bool _btnXmlEnabled { get; set; }
        /// <summary>
        /// RaisonSociale and ICE are kept in fields of this view model rather than in model, so the
        /// serializer in DoEditXml does not get them from these setters.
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
        /// Passes straight through to model.IdentifiantFiscal, so the value the import reads here
        /// is the value that gets serialized.
        /// </summary>
        public string IdentifiantFiscale
        {
            get
            {
                return model.IdentifiantFiscal;
            }

            set
            {
                model.IdentifiantFiscal = value;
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
        /// Stored on model like the identifier, so it too reaches the XML.
        /// </summary>
        public int Annee
        {
            get
            {
                return model.Annee;
            }

            set
            {
                model.Annee = value;
                RaisePropertyChanged("Annee");
            }
        }

        /// <summary>
        /// The collection is stored on AppContext rather than in this instance, so this view model
        /// reads whatever that holder currently has.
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
        /// This is the single object that the property pass-throughs and DoImport fill, and that
        /// DoEditXml serializes as it stands.
        /// </summary>
        private readonly DeclarationNonResidents model = new DeclarationNonResidents();

        #endregion
        #region ctor
        public NonResidentsTavViewModel()
        {
            // Assigning a new collection replaces the one on AppContext, which drops any errors
            // left in it by earlier work.
            ListErreurs = new ObservableCollection<Erreur>();
            GabaritCommand = new RelayCommand(DoGabarit);
            ImportCommand = new RelayCommand(DoImport);
            // The predicate ignores its argument and only reads the import flag.
            EdiXmlCommand = new RelayCommand(DoEditXml, (op) => _btnXmlEnabled);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Writes model as XML to a user-chosen path, compresses that file and opens it. With any
        /// error listed, nothing is written.
        /// </summary>
        private void DoEditXml(object obj)
        {
            StartLoading();
            // EndLoading must run before this early return because the call at the end of the
            // method is not reached from here.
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
                    FileName = $"EDI-Tva-Non-Residents-{DateTime.Now:yy_MM_dd_HH_mm}"
                };
                // The default name survives a cancel, so only the dialog's result tells it.
                if (saveFileDialog.ShowDialog() != true)
                {
                    EndLoading();
                    return;
                }
                var serializer = new XmlSerializer(typeof(DeclarationNonResidents));
                using (var writer = new StreamWriter(saveFileDialog.FileName))
                {
                    serializer.Serialize(writer, model);
                    // Closing flushes the XML and releases the file before AppHelper works on the
                    // same path. The later Dispose from the using block then has nothing left to
                    // do.
                    writer.Close();
                    AppHelper.CompressFile(saveFileDialog.FileName);
                    MessageBox.Show(Application.Current.MainWindow, "Votre fichiers XML est bien construit ", "Enregistrés",
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    // Hands the saved path to the shell, so the file opens in whatever program is
                    // associated with .xml.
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
        /// Reads the chosen workbook into model and the bound properties. It enables XML export
        /// only when no errors were recorded during the read.
        /// </summary>
        private void DoImport(object obj)
        {
            try
            {
                // Reset first, so an import that is cancelled, throws or ends with errors leaves
                // export disabled.
                _btnXmlEnabled = false;

                ListErreurs.Clear();
                var openFile = new OpenFileDialog
                {
                    Filter = "Fichiers Excel (*.xlsx)|*.xlsx"
                };
                // The dialog result is ignored. A cancelled dialog leaves FileName empty, and the
                // check below skips the whole import in that case.
                openFile.ShowDialog();
                // Started after the dialog closes, so the indicator does not show while the user
                // is picking a file.
                StartLoading();
                if (!string.IsNullOrEmpty(openFile.FileName))
                {
                    var workbook = FileHelper.ReadWorkbook(openFile.FileName);
                    var tableEntete = workbook.Tables["PagePrincipale"];
                    var tableTab1 = workbook.Tables["TAB1"];
                    var tableTab2 = workbook.Tables["TAB2"];

                    // Recupération des informations d'entetes
                    string sheetName = "Page Principale";
                    // Header values sit in column 5 on rows 8, 10, 12, 14, 16 and 18. The labelled
                    // reads pass sheetName so that each one names "Page Principale".
                    RaisonSociale = AppHelper.GetStringValue(tableEntete, 8, 5);
                    IdentifiantFiscale = AppHelper.GetStringValue(tableEntete, 10, 5, true, sheetName, "Identifian fiscale");
                    ICE = AppHelper.GetStringValue(tableEntete, 12, 5);
                    Annee = AppHelper.GetIntValue(tableEntete, 18, 5, true, sheetName, "Année");
                    // The régime text from row 14 becomes a number through GetRegime.
                    model.Regime = GetRegime(AppHelper.GetStringValue(tableEntete, 14, 5, true, sheetName, "Régime"));
                    model.Periode = AppHelper.GetIntValue(tableEntete, 16, 5, true, sheetName, "Période");

                    // Recupération des Non residents
                    model.NonResidents = new System.Collections.Generic.List<NonResident>();
                    sheetName = "TAB1";
                    // Data starts at row index 5 and runs to the end of the table. A row with a
                    // blank name (column 1), rate (column 7) or VAT due (column 8) is dropped, and
                    // none of its cells is then read with a label.
                    for (int i = 5; i < tableTab1.Rows.Count; i++)
                    {
                        if (string.IsNullOrWhiteSpace(AppHelper.GetStringValue(tableTab1, i, 1)) ||
                            string.IsNullOrWhiteSpace(AppHelper.GetStringValue(tableTab1, i, 7)) ||
                            string.IsNullOrWhiteSpace(AppHelper.GetStringValue(tableTab1, i, 8)))
                            continue;

                        // Columns 1 to 8 map in order. For example, row 7 with a name in column 1,
                        // 20 in column 7 and an amount in column 8 becomes one record.
                        var record = new NonResident
                        {
                            NomPrenomOuRaisonSociale = AppHelper.GetStringValue(tableTab1, i, 1, true, sheetName, "Nom et Prénom ou raison sciale"),
                            AdresseEtranger = AppHelper.GetStringValue(tableTab1, i, 2, false, sheetName, "Adresse à l'étranger"),
                            NIdentificationFiscale = AppHelper.GetStringValue(tableTab1, i, 3, false, sheetName, "N° IF"),
                            NatureOperation = AppHelper.GetStringValue(tableTab1, i, 4, false, sheetName, "Nature de l'opération"),
                            DatePaiement = AppHelper.GetDateValue(tableTab1, i, 5, true, sheetName, "Date de paiement"),
                            BaseImposableHT = AppHelper.GetDoubleValue(tableTab1, i, 6, true, sheetName, "Base imposable (HT)"),
                            Taux = AppHelper.GetDoubleValue(tableTab1, i, 7, true, sheetName, "Taux de la taxe"),
                            TvaExigible = AppHelper.GetDoubleValue(tableTab1, i, 8, false, sheetName, "Tva exigible"),
                        };
                        model.NonResidents.Add(record);
                    }

                    // Recupération des Redevances
                    model.NonResidentsRedevances = new System.Collections.Generic.List<NonResidentsRedevance>();
                    sheetName = "TAB2";


                    // Same layout as TAB1 but with the VAT amount in place of the operation
                    // nature, so the rate and VAT due sit in columns 7 and 8 for the skip test.
                    for (int i = 5; i < tableTab2.Rows.Count; i++)
                    {
                        if (string.IsNullOrWhiteSpace(AppHelper.GetStringValue(tableTab2, i, 1)) ||
                            string.IsNullOrWhiteSpace(AppHelper.GetStringValue(tableTab2, i, 7)) ||
                            string.IsNullOrWhiteSpace(AppHelper.GetStringValue(tableTab2, i, 8)))
                            continue;

                        var record = new NonResidentsRedevance
                        {
                            NomPrenomOuRaisonSociale = AppHelper.GetStringValue(tableTab2, i, 1, true, sheetName, "Nom et Prénom ou raison sciale"),
                            AdresseEtranger = AppHelper.GetStringValue(tableTab2, i, 2, false, sheetName, "Adresse à l'étranger"),
                            NIdentificationFiscale = AppHelper.GetStringValue(tableTab2, i, 3, false, sheetName, "N° IF"),
                            DatePaiement = AppHelper.GetDateValue(tableTab2, i, 4, true, sheetName, "Date de paiement"),
                            MontantTva = AppHelper.GetDoubleValue(tableTab2, i, 5, true, sheetName, "Montant TVA"),
                            BaseImposableHT = AppHelper.GetDoubleValue(tableTab2, i, 6, true, sheetName, "Base imposable (HT)"),
                            Taux = AppHelper.GetDoubleValue(tableTab2, i, 7, true, sheetName, "Taux de la taxe"),
                            TvaExigible = AppHelper.GetDoubleValue(tableTab2, i, 8, false, sheetName, "Tva exigible"),
                        };
                        model.NonResidentsRedevances.Add(record);
                    }

                    // Any entry present here arrived after the Clear above. In that case the flag
                    // stays false and export remains blocked.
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
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "Enregistrés",
                        MessageBoxButton.OK, MessageBoxImage.Error);
            }
            EndLoading();
        }

        /// <summary>
        /// Only the exact text "Mensuel" gives 1. Anything else, including "mensuel" or an empty
        /// cell, gives 2.
        /// </summary>
        private int GetRegime(string str)
        {
            return str == "Mensuel" ? 1 : 2;
        }

        /// <summary>
        /// Copies the embedded xlsx template to a chosen path and opens it. Unlike the other
        /// handlers, it shows no loading indicator.
        /// </summary>
        private void DoGabarit(object obj)
        {
            try
            {
                var saveFileDialog = new SaveFileDialog
                {
                    Filter = "Excel files (*.xlsx)|*.xlsx",
                    FileName = $"Gabarit-EDI-Tva-Non-Residents-{DateTime.Now:yy_MM_dd_HH_mm}"
                };
                if (saveFileDialog.ShowDialog() == true)
                {
                    // The resource stream is disposed as soon as SaveFile returns, before the
                    // message box and the launch.
                    using (Stream stream = Helper.FileHelper.GetFileFormRessoureces("Gabarit.Gabarit_Tva_Non_Residents.xlsx"))
                        FileHelper.SaveFile(stream, saveFileDialog.FileName);
                    MessageBox.Show(Application.Current.MainWindow, "Votre Gabarit est bien enregistré ", "Enregistrés",
              MessageBoxButton.OK, MessageBoxImage.Information);
                    Process.Start(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "Attention",
                        MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion
    }
}
