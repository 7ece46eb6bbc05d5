/*
 * Fills a withholding payment model with one entry per invoice row of an Excel workbook and writes
 * it as XML, through three commands bound to the view. ImportCommand reads fixed header cells and
 * each qualifying "RAS TVA" row into the single model instance, turning labels into codes and
 * rates into enum members. Errors go to AppContext.ListErreurs, a collection shared through that
 * context. EdiXmlCommand can run only after an import that ended with no errors, and then
 * serializes that same model. GabaritCommand separately saves the embedded blank workbook.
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
    public class RasTavViewModel : ViewModelBase
    {
        #region Constructors

        public RasTavViewModel()
        {
            // The ListErreurs setter replaces the shared AppContext.ListErreurs with a new empty
            // collection on every construction.
            ListErreurs = new ObservableCollection<Erreur>();

            GabaritCommand = new RelayCommand(DoGabarit);
            ImportCommand = new RelayCommand(DoImport);
            // Export depends on _btnXmlEnabled, which only an error-free DoImport sets to true, so
            // an import must succeed before the XML can be written.
            EdiXmlCommand = new RelayCommand(DoEditXml, op => _btnXmlEnabled);
        }

        #endregion Constructors

        #region Public Properties

        public RelayCommand GabaritCommand { get; set; }
        public RelayCommand ImportCommand { get; set; }
        public RelayCommand EdiXmlCommand { get; set; }

        private bool _btnXmlEnabled { get; set; }

        /// <summary>
        /// Kept in view-model fields rather than in model, so RaisonSociale and ICE are not written
        /// by the serializer.
        /// </summary>
        public string RaisonSociale
        {
            get => _raisonSociale;
            set
            {
                _raisonSociale = value;
                RaisePropertyChanged(nameof(RaisonSociale));
            }
        }

        /// <summary>
        /// Writes through to model.IdentifiantFiscal, so the value becomes part of the XML; Annee
        /// below does the same.
        /// </summary>
        public string IdentifiantFiscale
        {
            get => model.IdentifiantFiscal;
            set
            {
                model.IdentifiantFiscal = value;
                RaisePropertyChanged(nameof(IdentifiantFiscale));
            }
        }

        public string ICE
        {
            get => _ice;
            set
            {
                _ice = value;
                RaisePropertyChanged(nameof(ICE));
            }
        }

        public int Annee
        {
            get => model.Annee;
            set
            {
                model.Annee = value;
                RaisePropertyChanged(nameof(Annee));
            }
        }

        /// <summary>
        /// Backed by AppContext.ListErreurs, so the collection is shared with any other code that
        /// uses AppContext.
        /// </summary>
        public ObservableCollection<Erreur> ListErreurs
        {
            get => AppContext.ListErreurs;
            set
            {
                AppContext.ListErreurs = value;
                RaisePropertyChanged(nameof(ListErreurs));
            }
        }

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// The instance that DoImport fills and DoEditXml serializes; only its fields and its
        /// Fournisseurs list are replaced between imports.
        /// </summary>
        private VersementRetenueSources model = new VersementRetenueSources();

        private string _raisonSociale;
        private string _ice;

        #endregion Private Fields

        #region Private Methods

        /// <summary>
        /// Runs inside StartLoading/EndLoading. It refuses to export while errors are listed;
        /// otherwise it serializes model to the chosen path, passes that path to
        /// AppHelper.CompressFile and then to Process.Start.
        /// </summary>
        private void DoEditXml(object obj)
        {
            StartLoading();
            // The shared error collection can gain entries after an import, so it is checked again
            // here and not only through the command predicate.
            if (ListErreurs.Count() > 0)
            {
                MessageBox.Show(Application.Current.MainWindow, "Attention corriger les erreurs avant de transformer en xml", "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
                try
                {
                    var dialog = new SaveFileDialog
                    {
                        Filter = "XML files (*.xml)|*.xml",
                        FileName = $"EDI-Gabarit-Ras-Tva-fournisseurs-{DateTime.Now:yy_MM_dd_HH_mm}"
                    };
                    // The default name survives a cancel, so only the dialog's result tells it.
                    if (dialog.ShowDialog() != true)
                    {
                        // Needed because the cancel path returns before the EndLoading at the end
                        // of the method.
                        EndLoading();
                        return;
                    }
                    var xsSubmit = new XmlSerializer(typeof(VersementRetenueSources));

                    using (var sww = new StreamWriter(dialog.FileName))
                    {
                        xsSubmit.Serialize(sww, model);
                        // Closes the writer so the file is fully on disk before
                        // AppHelper.CompressFile receives its path.
                        sww.Close();
                        AppHelper.CompressFile(dialog.FileName);
                        MessageBox.Show(Application.Current.MainWindow, "Votre fichiers XML est bien construit ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        Process.Start(dialog.FileName);
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(Application.Current.MainWindow, e.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            // Runs after the error message, after a successful export, and after a caught
            // exception.
            EndLoading();
        }

        /// <summary>
        /// Resets state, reads the chosen workbook's header cells and data rows into model, and
        /// turns export on only if ListErreurs is still empty afterwards.
        /// </summary>
        private void DoImport(object obj)
        {
            try
            {
                // Done before the dialog, so a cancelled or failed import leaves export off and
                // the earlier errors cleared.
                _btnXmlEnabled = false;
                ListErreurs.Clear();
                var dialog = new OpenFileDialog
                {
                    Filter = "Fichiers Excel (*.xlsx)|*.xlsx"
                };
                // The result is not checked; a cancel leaves FileName empty, and the test below
                // then skips the read.
                dialog.ShowDialog();
                StartLoading();

                if (!string.IsNullOrEmpty(dialog.FileName))
                {
                    var result = FileHelper.ReadWorkbook(dialog.FileName);
                    // Tables are looked up by key; sheetName holds separate text that is passed to
                    // the helper calls together with a field label.
                    var Pagetable = result.Tables["PagePrincipale"];
                    var RasTvaTable = result.Tables["RAS TVA"];
                    string sheetName = "Page Principale";
                    RaisonSociale = AppHelper.GetStringValue(Pagetable, 8, 5);
                    IdentifiantFiscale = AppHelper.GetStringValue(Pagetable, 10, 5, true, sheetName, "Identifian fiscale");
                    ICE = AppHelper.GetStringValue(Pagetable, 12, 5);
                    Annee = AppHelper.GetIntValue(Pagetable, 18, 5, true, sheetName, "Année");
                    // GetRegime ignores its argument, so Regime is 1 whatever this cell holds; the
                    // cell is still passed through the helper.
                    model.Regime = GetRegime(AppHelper.GetStringValue(Pagetable, 14, 5, true, sheetName, "Régime"));
                    model.Periode = AppHelper.GetIntValue(Pagetable, 16, 5, true, sheetName, "Période");
                    // Replaced on each import so rows from an earlier workbook do not remain.
                    model.Fournisseurs = new List<Fournisseur>();
                    sheetName = "RAS TVA";
                    // Reading starts at row index 5 and continues to the last row of the table.
                    for (int i = 5; i < RasTvaTable.Rows.Count; i++)
                    {
                        // Rows with a blank column 1, 2 or 3 are skipped and produce no error.
                        if (!string.IsNullOrWhiteSpace(AppHelper.GetStringValue(RasTvaTable, i, 1))
                            && !string.IsNullOrWhiteSpace(AppHelper.GetStringValue(RasTvaTable, i, 2))
                            && !string.IsNullOrWhiteSpace(AppHelper.GetStringValue(RasTvaTable, i, 3)))
                        {
                            // Reads columns 1, 2, 3, 5, 6, 7, 10 and 11; columns 4, 8 and 9 are
                            // not used. Column 3 here holds the supplier's IF, taken as plain
                            // text.
                            var row = new Fournisseur()
                            {
                                NumFacture = AppHelper.GetStringValue(RasTvaTable, i, 1, true, sheetName, " N° Facture", true),
                                DateOperation = AppHelper.GetDateValue(RasTvaTable, i, 2, true, sheetName, "Date de l’opération", true),
                                IfuFournisseur = AppHelper.GetStringValue(RasTvaTable, i, 3, false, sheetName, "IF Fournisseur", true),
                                RefNatOpt = GetRefNatureOperation(AppHelper.GetStringValue(RasTvaTable, i, 5, false, sheetName, "Nature de l'opération", true)),
                                MontantHT = AppHelper.GetDoubleValue(RasTvaTable, i, 6, true, sheetName, "Montant HT", true),
                                TauxTva = GetRefTva(AppHelper.GetDoubleValue(RasTvaTable, i, 7, true, sheetName, "Taux TVA", true)),
                                DatePaiement = AppHelper.GetDateValue(RasTvaTable, i, 10, true, sheetName, "Date de paiement", true),
                                TauxRetenuSource = GetRefRetenu(AppHelper.GetIntValue(RasTvaTable, i, 11, true, sheetName, "Taux de la retenue", true))
                            };
                            model.Fournisseurs.Add(row);
                        }
                    }
                    // Evaluated after every row, so an error from any of them, for instance an
                    // unlisted VAT rate, keeps export disabled.
                    if (ListErreurs.Count > 0)
                        System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, "Corriger les erreurs svp !!! ", "Attention", MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                    {
                        System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, "Vos paramètres sont bien Importés ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        _btnXmlEnabled = true;
                    }
                }
            }
            catch (Exception e)
            {
                // If a read throws part way through, model keeps the rows read so far, but export
                // stays disabled since the flag was cleared first.
                System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, e.Message, "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            EndLoading();
        }

        private TauxRetenuType GetRefRetenu(int refRetenu)
        {
            // Exactly 75 gives Item75; every other value, such as 100, 50 or 0, gives Item100.
            return refRetenu == 75 ? TauxRetenuType.Item75 : TauxRetenuType.Item100;
        }

        private TauxTvaType GetRefTva(double refTva)
        {
            // The rate is a fraction scaled by 100 and truncated, so 0.1 gives 10; rates outside
            // the list, such as 13 or 14, are reported as errors.
            switch ((int)(refTva * 100))
            {
                case 8: return TauxTvaType.Item8;
                case 9: return TauxTvaType.Item9;
                case 10: return TauxTvaType.Item10;
                case 11: return TauxTvaType.Item11;
                case 12: return TauxTvaType.Item12;
                case 15: return TauxTvaType.Item15;
                case 16: return TauxTvaType.Item16;
                case 18: return TauxTvaType.Item18;
                case 20: return TauxTvaType.Item20;
                // The error is recorded and Item20 returned, so the row is complete while export
                // stays disabled for this import.
                default:
                    ListErreurs.Add(new Erreur { Page = "RAS TVA", Champs = "Taux TVA", Message = $"Taux non prévu : {(int)(refTva * 100)} %" });
                    return TauxTvaType.Item20;
            }
        }

        /// <summary>
        /// Compared exactly after trimming, including the typographic apostrophe; null or any other
        /// text gives 3.
        /// </summary>
        private int GetRefNatureOperation(string refNature)
        {
            refNature = refNature?.Trim();
            switch (refNature)
            {
                case "1 : Achat de biens d’équipement": return 1;
                case "2 : Achat de travaux": return 2;
                default: return 3;
            }
        }

        /// <summary>
        /// Returns 1 for every input, null included.
        /// </summary>
        private int GetRegime(string str) => 1;

        /// <summary>
        /// Saves the embedded template workbook to a user-chosen path and passes that path to
        /// Process.Start; a cancelled dialog leaves nothing done.
        /// </summary>
        private void DoGabarit(object obj)
        {
            try
            {
                var dialog = new SaveFileDialog
                {
                    Filter = "Excel files (*.xlsx)|*.xlsx",
                    FileName = $"Gabarit-EDI-Gabarit-Ras-Tva-fournisseurs-{DateTime.Now:yy_MM_dd_HH_mm}"
                };
                if (dialog.ShowDialog() == true)
                {
                    // The resource stream is disposed when FileHelper.SaveFile finishes, even if
                    // it throws.
                    using (var fileStream = FileHelper.GetFileFormRessoureces("Gabarit.Gabarit_Ras_Tva.xlsx"))
                        FileHelper.SaveFile(fileStream, dialog.FileName);
                    MessageBox.Show(Application.Current.MainWindow, "Votre Gabarit est bien enregistré ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                    Process.Start(dialog.FileName);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Application.Current.MainWindow, e.Message, "Attention", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion Private Methods
    }
}
