/*
 * Fills a withholding statement model from an Excel workbook and writes it as XML, behind three
 * commands bound to the view. ImportCommand reads fixed cells of the main sheet and each
 * qualifying row of the "RAS TVA" sheet into the single model instance, mapping label cells to
 * numeric codes and rates to enum members. Errors collect in AppContext.ListErreurs, a collection
 * shared through that context. EdiXmlCommand is usable only after an import that left that
 * collection empty, and then serializes the same model to a chosen file. GabaritCommand is
 * independent and saves the embedded blank workbook for the user to fill in.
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
    public class RasTavClientsViewModel : ViewModelBase
    {
        #region Constructors

        public RasTavClientsViewModel()
        {
            // Goes through the ListErreurs setter, so each construction replaces the shared
            // AppContext.ListErreurs with a new empty collection.
            ListErreurs = new ObservableCollection<Erreur>();

            GabaritCommand = new RelayCommand(DoGabarit);
            ImportCommand = new RelayCommand(DoImport);
            // The predicate reads _btnXmlEnabled, which DoImport sets to true only at the end of
            // an import that recorded no errors, so a successful import has to come before any
            // export.
            EdiXmlCommand = new RelayCommand(DoEditXml, op => _btnXmlEnabled);
        }

        #endregion Constructors

        #region Public Properties

        public RelayCommand GabaritCommand { get; set; }
        public RelayCommand ImportCommand { get; set; }
        public RelayCommand EdiXmlCommand { get; set; }

        private bool _btnXmlEnabled { get; set; }

        /// <summary>
        /// RaisonSociale and ICE are kept in view-model fields, not in model, so they are shown
        /// after import but are not part of what DoEditXml serializes.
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
        /// IdentifiantFiscale and Annee write straight into model, so their values end up in the
        /// XML.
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
        /// No backing field: reads and writes go to AppContext.ListErreurs, so what this view model
        /// shows is the same collection any other code using AppContext sees.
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
        /// The one instance that DoImport fills and DoEditXml serializes. It is never replaced;
        /// each import overwrites its fields and gives it a new row list.
        /// </summary>
        private DeclarationReleveRetenueSource model = new DeclarationReleveRetenueSource();

        private string _raisonSociale;
        private string _ice;

        #endregion Private Fields

        #region Private Methods

        /// <summary>
        /// Brackets the whole export in StartLoading/EndLoading. When errors are listed it only
        /// shows a message; otherwise it asks for a path, serializes model there, passes the path
        /// to AppHelper.CompressFile and then to Process.Start.
        /// </summary>
        private void DoEditXml(object obj)
        {
            StartLoading();
            // Checked even though the command is already disabled after a failed import, because
            // the collection is shared and can gain entries after the import ended.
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
                        FileName = $"EDI-Gabarit-Ras-Tva-clients-{DateTime.Now:yy_MM_dd_HH_mm}"
                    };
                    // The default name survives a cancel, so only the dialog's result tells it.
                    if (dialog.ShowDialog() != true)
                    {
                        // The cancel path returns before the final EndLoading, so it must end the
                        // loading state itself.
                        EndLoading();
                        return;
                    }
                    var xsSubmit = new XmlSerializer(typeof(DeclarationReleveRetenueSource));

                    using (var sww = new StreamWriter(dialog.FileName))
                    {
                        xsSubmit.Serialize(sww, model);
                        // Closing before AppHelper.CompressFile flushes the serialized XML to
                        // disk, so the helper works on the complete file rather than on whatever
                        // the writer had buffered.
                        sww.Close();
                        AppHelper.CompressFile(dialog.FileName);
                        MessageBox.Show(Application.Current.MainWindow, "Votre fichiers XML est bien construit ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        Process.Start(dialog.FileName);
                    }
                }
                catch (Exception e)
                {
                    // Any failure in serializing, compressing or starting the process lands here,
                    // after which EndLoading still runs.
                    MessageBox.Show(Application.Current.MainWindow, e.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            EndLoading();
        }

        /// <summary>
        /// Resets the state, lets the user pick a workbook, reads the main-sheet header cells and
        /// then each data row into model, and enables export only if nothing was added to
        /// ListErreurs along the way.
        /// </summary>
        private void DoImport(object obj)
        {
            try
            {
                // Reset before the dialog, so a cancelled or failed import leaves export disabled
                // and stale errors gone.
                _btnXmlEnabled = false;
                ListErreurs.Clear();
                var dialog = new OpenFileDialog
                {
                    Filter = "Fichiers Excel (*.xlsx)|*.xlsx"
                };
                // The dialog result is ignored. On cancel FileName stays empty, and the check
                // below skips the whole read.
                dialog.ShowDialog();
                // Started only after the dialog closes, so the loading state is not shown while
                // the user is choosing a file.
                StartLoading();

                if (!string.IsNullOrEmpty(dialog.FileName))
                {
                    var result = FileHelper.ReadWorkbook(dialog.FileName);
                    var Pagetable = result.Tables["PagePrincipale"];
                    var RasTvaTable = result.Tables["RAS TVA"];
                    // This is the text handed to the helper calls below with a field label; the
                    // table itself is looked up by the key "PagePrincipale".
                    string sheetName = "Page Principale";
                    // All header values sit in column 5, at rows 8, 10, 12, 14, 16 and 18 as
                    // passed to the helper.
                    RaisonSociale = AppHelper.GetStringValue(Pagetable, 8, 5);
                    IdentifiantFiscale = AppHelper.GetStringValue(Pagetable, 10, 5, true, sheetName, "Identifian fiscale");
                    ICE = AppHelper.GetStringValue(Pagetable, 12, 5);
                    Annee = AppHelper.GetIntValue(Pagetable, 18, 5, true, sheetName, "Année");
                    model.Regime = GetRegime(AppHelper.GetStringValue(Pagetable, 14, 5, true, sheetName, "Régime"));
                    model.Periode = AppHelper.GetIntValue(Pagetable, 16, 5, true, sheetName, "Période");
                    // A new list on each import, so importing twice replaces the rows instead of
                    // adding to them.
                    model.ReleveRetenuSources = new List<ReleveRetenuSourcesRrs>();
                    sheetName = "RAS TVA";
                    // Data starts at row index 5. Rows before it are not read, and the loop runs
                    // to the table's last row.
                    for (int i = 5; i < RasTvaTable.Rows.Count; i++)
                    {
                        // A row is imported only if columns 1, 2 and 3 all hold text; a row with
                        // any of them blank, such as an unused template line, is skipped without
                        // an error.
                        if (!string.IsNullOrWhiteSpace(AppHelper.GetStringValue(RasTvaTable, i, 1))
                            && !string.IsNullOrWhiteSpace(AppHelper.GetStringValue(RasTvaTable, i, 2))
                            && !string.IsNullOrWhiteSpace(AppHelper.GetStringValue(RasTvaTable, i, 3)))
                        {
                            // Columns 1 to 9, 12 and 13 are read; columns 10 and 11 are not used.
                            // Type of client and nature of operation go through the label mappers
                            // below, and the VAT and withholding rates through GetRefTva and
                            // GetRefRetenu.
                            var row = new ReleveRetenuSourcesRrs()
                            {
                                NumFacture = AppHelper.GetStringValue(RasTvaTable, i, 1, true, sheetName, " N° Facture", true),
                                DateOperation = AppHelper.GetDateValue(RasTvaTable, i, 2, true, sheetName, "Date de l’opération", true),
                                RefTypClt = GetRefTypeOperation(AppHelper.GetStringValue(RasTvaTable, i, 3, false, sheetName, "Type de client", true)),
                                RefF = new RefF()
                                {
                                    IF = AppHelper.GetStringValue(RasTvaTable, i, 4, false, sheetName, "IF Client", true),
                                    Ice = AppHelper.GetStringValue(RasTvaTable, i, 5, false, sheetName, "ICE Client", true),
                                    Nom = AppHelper.GetStringValue(RasTvaTable, i, 6, false, sheetName, "Client 3", true),
                                },
                                RefNatOpt = GetRefNatureOperation(AppHelper.GetStringValue(RasTvaTable, i, 7, false, sheetName, "Nature de l'opération", true)),
                                MontantHt = AppHelper.GetDoubleValue(RasTvaTable, i, 8, true, sheetName, "Montant HT", true),
                                TauxTva = GetRefTva(AppHelper.GetDoubleValue(RasTvaTable, i, 9, true, sheetName, "Taux TVA", true)),
                                DatePaiement = AppHelper.GetDateValue(RasTvaTable, i, 12, true, sheetName, "Date de paiement", true),
                                TauxRetenu = GetRefRetenu(AppHelper.GetIntValue(RasTvaTable, i, 13, true, sheetName, "Taux de la retenue", true))
                            };
                            model.ReleveRetenuSources.Add(row);
                        }
                    }
                    // Checked once all rows are read, so any error recorded during this import,
                    // such as an unlisted rate from GetRefTva, keeps export disabled.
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
                // A failure part way through the rows leaves model partly filled, but export stays
                // disabled because the flag was cleared at the start.
                System.Windows.MessageBox.Show(System.Windows.Application.Current.MainWindow, e.Message, "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            EndLoading();
        }

        private CTauxRetenuType GetRefRetenu(int refRetenu)
        {
            // Only exactly 75 maps to Item75; any other value, for example 50 or 0, gives Item100.
            return refRetenu == 75 ? CTauxRetenuType.Item75 : CTauxRetenuType.Item100;
        }

        private CTauxTvaType GetRefTva(double refTva)
        {
            // The cell holds a fraction: 0.2 * 100 gives 20. The cast truncates, so a floating
            // error such as 0.07 * 100 = 7.000000000000001 is harmless, but a value just below,
            // such as 13.999, becomes 13. Unlisted rates, 14 among them, are reported as errors.
            switch ((int)(refTva * 100))
            {
                case 8: return CTauxTvaType.Item8;
                case 9: return CTauxTvaType.Item9;
                case 10: return CTauxTvaType.Item10;
                case 11: return CTauxTvaType.Item11;
                case 12: return CTauxTvaType.Item12;
                case 13: return CTauxTvaType.Item13;
                case 15: return CTauxTvaType.Item15;
                case 16: return CTauxTvaType.Item16;
                case 18: return CTauxTvaType.Item18;
                case 20: return CTauxTvaType.Item20;
                // Records an error and still returns Item20, so the row is built. The recorded
                // error keeps export disabled after the import.
                default:
                    ListErreurs.Add(new Erreur { Page = "RAS TVA", Champs = "Taux TVA", Message = $"Taux non prévu : {(int)(refTva * 100)} %" });
                    return CTauxTvaType.Item20;
            }
        }

        /// <summary>
        /// Matching is exact after trimming, down to the typographic apostrophe in the first label,
        /// so a cell typed with a plain apostrophe gives 6. Null also gives 6, because the trim is
        /// skipped and no case matches.
        /// </summary>
        private int GetRefNatureOperation(string refNature)
        {
            refNature = refNature?.Trim();
            switch (refNature)
            {
                case "1 : Vente de biens d’équipement": return 4;
                case "2 : Vente de travaux": return 5;
                default: return 6;
            }
        }

        /// <summary>
        /// Same rules as GetRefNatureOperation: the four listed labels give 1 to 4, and anything
        /// else, null included, gives 5.
        /// </summary>
        private int GetRefTypeOperation(string refNature)
        {
            refNature = refNature?.Trim();
            switch (refNature)
            {
                case "1 : Etat": return 1;
                case "2 : Collectivités territoriales": return 2;
                case "3 : Entreprise publique": return 3;
                case "4 : Autre organisme public": return 4;
                default: return 5;
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison with no trimming, so "mensuel" or " Mensuel" gives 2.
        /// </summary>
        private int GetRegime(string str) => str == "Mensuel" ? 1 : 2;

        /// <summary>
        /// Copies the embedded template workbook to a path the user picks, then passes that path to
        /// Process.Start. A cancelled dialog does nothing.
        /// </summary>
        private void DoGabarit(object obj)
        {
            try
            {
                var dialog = new SaveFileDialog
                {
                    Filter = "Excel files (*.xlsx)|*.xlsx",
                    FileName = $"Gabarit-EDI-Gabarit-Ras-Tva-clients-{DateTime.Now:yy_MM_dd_HH_mm}"
                };
                if (dialog.ShowDialog() == true)
                {
                    // The using disposes the resource stream once FileHelper.SaveFile returns or
                    // throws.
                    using (var fileStream = FileHelper.GetFileFormRessoureces("Gabarit.Gabarit_Ras_Tva_clients.xlsx"))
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
