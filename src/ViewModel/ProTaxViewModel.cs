/*
 * Runs a screen for a tax declaration in three steps: save a blank Excel template, import the
 * filled workbook, then export the data as XML. Import reads four named sheets into the single
 * DecElementImposable held in model. Labels picked from the sheet's lists become codes through
 * RefCodes, and problems are gathered in the shared AppContext error list. The XML command is
 * enabled only after an import that ends with no errors. Export checks that list again, serializes
 * model, passes the file to AppHelper.CompressFile and opens it, so it always writes whatever the
 * last import left in model.
 */
using Microsoft.Win32;
using SimpleEdi.Helper;
using SimpleEdi.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace SimpleEdi.ViewModel
{
    public class ProTaxViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept in this view model rather than in model, so the XML serializer never receives this
        /// value.
        /// </summary>
        private string _raisonSociale;

        /// <summary>
        /// Like the company name, held only here and never copied into model, so it does not reach
        /// the export.
        /// </summary>
        private string _ice;

        /// <summary>
        /// One instance lives as long as the view model: each import overwrites its fields and each
        /// export serializes it. The lists are rebuilt on every import, but scalar fields keep
        /// their last imported value.
        /// </summary>
        private readonly DecElementImposable model = new DecElementImposable();

        public string RaisonSociale
        {
            get => _raisonSociale; set
            {
                _raisonSociale = value;
                RaisePropertyChanged("RaisonSociale");
            }
        }

        /// <summary>
        /// Reads and writes straight through to model, unlike RaisonSociale and ICE, so the value
        /// is serialized.
        /// </summary>
        public string IdentifiantFiscale
        {
            get => model.identifiantFiscal; set
            {
                model.identifiantFiscal = value;
                RaisePropertyChanged("IdentifiantFiscale");
            }
        }

        public string ICE
        {
            get => _ice; set
            {
                _ice = value;
                RaisePropertyChanged("ICE");
            }
        }

        public DateTime ExerciceFiscalDu
        {
            get => model.exerciceFiscalDu; set
            {
                model.exerciceFiscalDu = value;
                RaisePropertyChanged("ExerciceFiscalDu");
            }
        }

        public DateTime ExerciceFiscalAu
        {
            get => model.exerciceFiscalAu; set
            {
                model.exerciceFiscalAu = value;
                RaisePropertyChanged("ExerciceFiscalAu");
            }
        }

        public int Annee
        {
            get => model.annee; set
            {
                model.annee = value;
                RaisePropertyChanged("Annee");
            }
        }

        /// <summary>
        /// Wraps the collection on AppContext, so every reader of that shared list sees the errors
        /// this screen adds and clears.
        /// </summary>
        public ObservableCollection<Erreur> ListErreurs
        {
            get => AppContext.ListErreurs; set
            {
                AppContext.ListErreurs = value;
                RaisePropertyChanged("ListErreurs");
            }
        }

        public RelayCommand GabaritCommand { get; set; }

        public RelayCommand ImportCommand { get; set; }

        public RelayCommand EdiXmlCommand { get; set; }

        /// <summary>
        /// Read only by the EdiXmlCommand predicate. Import sets it to false at the start and back
        /// to true only when it finishes with no errors.
        /// </summary>
        private bool _btnXmlEnabled { get; set; }

        public ProTaxViewModel()
        {
            // Replaces the shared error collection, so this screen starts with an empty list
            // whatever was in it before.
            ListErreurs = new ObservableCollection<Erreur>();
            GabaritCommand = new RelayCommand(DoGabarit);
            ImportCommand = new RelayCommand(DoImport);
            // The predicate ties the command's availability to _btnXmlEnabled instead of checking
            // the error list each time.
            EdiXmlCommand = new RelayCommand(DoEditXml, op => _btnXmlEnabled);
        }
        private void DoEditXml(object obj)
        {
            StartLoading();
            // The command can be enabled while this list is not empty, so the list is checked
            // again here before anything is written.
            if (ListErreurs.Count() > 0)
            {
                MessageBox.Show(Application.Current.MainWindow, "Attention corriger les erreurs avant de transformer en xml", "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                try
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog()
                    {
                        Filter = "XML files (*.xml)|*.xml",
                        FileName = $"EDI-Tax-Pro-{DateTime.Now:yy_MM_dd_HH_mm}"
                    };
                    // Cancelling the dialog still calls EndLoading, since StartLoading has already
                    // run.
                    if (saveFileDialog.ShowDialog() != true)
                    {
                        EndLoading();
                        return;
                    }
                    XmlSerializer serializerXml = new XmlSerializer(typeof(DecElementImposable));
                    using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                    {

                        serializerXml.Serialize(sw, model);
                        // Closing the writer inside the using block flushes the XML to disk, so
                        // CompressFile gets a complete, closed file at that path.
                        sw.Close();
                        AppHelper.CompressFile(saveFileDialog.FileName);
                        MessageBox.Show(Application.Current.MainWindow, "Votre fichiers XML est bien construit ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        // If launching the saved file throws, the catch below shows the message,
                        // but the file has already been saved.
                        Process.Start(saveFileDialog.FileName);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the dialog, serialization, compression or launch ends up
                    // here, and EndLoading below still runs afterwards.
                    MessageBox.Show(Application.Current.MainWindow, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                EndLoading();
            }
        }
        private void DoImport(object obj)
        {
            try
            {
                // Disabled first so a failed or partial import can never be exported from a model
                // filled earlier.
                _btnXmlEnabled = false;
                // Cleared so errors from a previous workbook do not block this one. Everything
                // added afterwards comes from this import.
                ListErreurs.Clear();
                OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    Filter = "Fichiers Excel (*.xlsx)|*.xlsx"
                };
                // The dialog result is ignored. A cancel leaves FileName empty, and the check
                // below then skips the whole import.
                openFileDialog.ShowDialog();
                StartLoading();
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    // The name indexer of DataTableCollection returns null for a sheet that does
                    // not exist. Using such a table throws, at the latest on Rows in the loops,
                    // and the exception is caught below.
                    var data = FileHelper.ReadWorkbook(openFileDialog.FileName);
                    DataTable dataTablePrincipal = data.Tables["PagePrincipale"];
                    DataTable dataTableTAB001 = data.Tables["TAB01"];
                    DataTable dataTableTAB002 = data.Tables["TAB02"];
                    DataTable dataTableTAB003 = data.Tables["TAB03"];
                    // This label is passed with each checked field to name the sheet being read.
                    // It changes to the table name before each loop.
                    var progression = "Page Principale";
                    // Row and column indices start at zero. The trailing cell comments show the
                    // match, for example row index 8 is sheet row 9. Fields read with verifieNull
                    // false are optional.
                    RaisonSociale = AppHelper.GetStringValue(dataTablePrincipal, 8, 5, verifieNull: false); //I9
                    IdentifiantFiscale = AppHelper.GetStringValue(dataTablePrincipal, 10, 5, verifieNull: true, progress: progression, nomrubrique: "Identifian fiscale"); // I11
                    ICE = AppHelper.GetStringValue(dataTablePrincipal, 12, 5, verifieNull: false); //I13
                    ExerciceFiscalDu = AppHelper.GetDateValue(dataTablePrincipal, 18, 5, verifieNull: true, progress: progression, nomrubrique: "Exercice du"); // I19
                    ExerciceFiscalAu = AppHelper.GetDateValue(dataTablePrincipal, 20, 5, verifieNull: true, progress: progression, nomrubrique: "Exercice au"); // I21
                    Annee = AppHelper.GetIntValue(dataTablePrincipal, 22, 5, verifieNull: true, progress: progression, nomrubrique: "Année"); // I23
                    // These write to model directly, so unlike the properties above they raise no
                    // change notification.
                    this.model.numTPLocaleDec = AppHelper.GetStringValue(dataTablePrincipal, 14, 5, verifieNull: true, progress: progression, nomrubrique: "N° d'identification à la Taxe professionnelle"); // I15
                    this.model.numTSCLocaleDec = AppHelper.GetStringValue(dataTablePrincipal, 16, 5, verifieNull: false); // I17
                    this.model.adressLocaleDec = AppHelper.GetStringValue(dataTablePrincipal, 24, 5, verifieNull: true, progress: progression, nomrubrique: "Adresse du local ou établissement concerné"); // I25

                    // A new list on each import keeps rows from piling up when the same or another
                    // workbook is imported again.
                    this.model.listAcquisitionOuLocationTerrain = new List<AcquisitionOuLocationTerrain>();
                    progression = "TAB001";
                    // Data starts at row index 6, and the i + 1 in each field label gives the
                    // sheet row. For example, i = 6 is reported as row 7.
                    for (int i = 6; i < dataTableTAB001.Rows.Count; i++)
                    {
                        // A row is kept only when its nature, patrimonial status and date cells
                        // (columns 0, 6 and 8) are all non-blank. Any other row, including a
                        // partly filled one, is skipped without an error.
                        if (!string.IsNullOrWhiteSpace(AppHelper.GetStringValue(dataTableTAB001, i, 0, verifieNull: false)) && !string.IsNullOrWhiteSpace(AppHelper.GetStringValue(dataTableTAB001, i, 6, verifieNull: false)) && !string.IsNullOrWhiteSpace(AppHelper.GetStringValue(dataTableTAB001, i, 8, verifieNull: false)))
                        {
                            // estImmatricule is 1 only when the text is exactly "Oui", so "oui" or
                            // "Non" both give 0. The two coded fields go through GetRefCode, which
                            // records an unknown label as an error.
                            this.model.listAcquisitionOuLocationTerrain.Add(new AcquisitionOuLocationTerrain()
                            {
                                refNatureAcquision = new refNatureAcquision { Code = GetRefCode(AppHelper.GetStringValue(dataTableTAB001, i, 0, verifieNull: true , progress: progression , nomrubrique: "Nature des éléments" + $" la ligne {i+1}")) },
                                estImmatricule = AppHelper.GetStringValue(dataTableTAB001, i, 1, verifieNull: true, progress: progression, nomrubrique: "Le bien est-il immatriculé" + $" la ligne {i + 1}") == "Oui" ? 1 : 0,
                                numTSC = AppHelper.GetStringValue(dataTableTAB001, i, 2, verifieNull: false, progress: progression, nomrubrique: "N° d'identification à la T.S.C" + $" la ligne {i + 1}"),
                                numTF = AppHelper.GetStringValue(dataTableTAB001, i, 3, verifieNull: false, progress: progression, nomrubrique: "N° du titre foncier" + $" la ligne {i + 1}"),
                                consistance = AppHelper.GetStringValue(dataTableTAB001, i, 4, verifieNull: false, progress: progression, nomrubrique: "Consistance ,Description" + $" la ligne {i + 1}"),
                                superficie = AppHelper.GetDoubleValue(dataTableTAB001, i, 5, verifieNull: false, progress: progression, nomrubrique: "Superficie en mètres carrés" + $" la ligne {i + 1}"),
                                refStatutPatrimonial = new refStatutPatrimonial { Code = GetRefCode(AppHelper.GetStringValue(dataTableTAB001, i, 6, verifieNull: true, progress: progression, nomrubrique: "Statut patrimonial" + $" la ligne {i + 1}")) },
                                prixAcquision = AppHelper.GetDoubleValue(dataTableTAB001, i, 7, verifieNull: false, progress: progression, nomrubrique: "Prix d'acquisition ou coût de revient" + $" la ligne {i + 1}"),
                                dateAcquisition = AppHelper.GetDateValue(dataTableTAB001, i, 8 , verifieNull: false, progress: progression, nomrubrique: "Date d'acquisition" + $" la ligne {i + 1}")
                            });
                        }
                    }

                    this.model.listAcquisitionOuLocationMateriel = new List<AcquisitionOuLocationMateriel>();
                    progression = "TAB002";
                    for (int i = 6; i < dataTableTAB002.Rows.Count; i++)
                    {
                        // Designation, state and patrimonial status (columns 0 to 2) must all be
                        // filled for a row to be read. Dates and price stay optional.
                        if (!string.IsNullOrWhiteSpace(AppHelper.GetStringValue(dataTableTAB002, i, 0, verifieNull: false)) && !string.IsNullOrWhiteSpace(AppHelper.GetStringValue(dataTableTAB002, i, 1, verifieNull: false)) && !string.IsNullOrWhiteSpace(AppHelper.GetStringValue(dataTableTAB002, i, 2, verifieNull: false)))
                        {
                            // All three coded fields come from the one RefCodes map. An
                            // unrecognised label leaves an empty Code and adds an error.
                            this.model.listAcquisitionOuLocationMateriel.Add(new AcquisitionOuLocationMateriel()
                            {
                                refDesignationMat = new refDesignationMat { Code = GetRefCode(AppHelper.GetStringValue(dataTableTAB002, i, 0, verifieNull: true, progress: progression, nomrubrique: "Désignation" + $" la ligne {i+1}")) },
                                refEtatAcquision = new refEtatAcquision { Code = GetRefCode(AppHelper.GetStringValue(dataTableTAB002, i, 1, verifieNull: true, progress: progression, nomrubrique: "Etat" + $" la ligne {i + 1}")) },
                                refStatutPatrimonial = new refStatutPatrimonial { Code = GetRefCode(AppHelper.GetStringValue(dataTableTAB002, i, 2, verifieNull: true, progress: progression, nomrubrique: "Statut patrimonial" + $" la ligne {i + 1}")) },
                                dateAcquisition = AppHelper.GetDateValue(dataTableTAB002, i, 3, verifieNull: false, progress: progression, nomrubrique: "Date d'acquisition" + $" la ligne {i+1}"),
                                dateMiseEnService = AppHelper.GetDateValue(dataTableTAB002, i, 4, verifieNull: false, progress: progression, nomrubrique: "Date de mise en service ou d'installation" + $" la ligne {i + 1}"),
                                prixAcquisition = AppHelper.GetDoubleValue(dataTableTAB002, i, 5, verifieNull: false, progress: progression, nomrubrique: "Prix d'acquisition ou coût de revient" + $" la ligne {i + 1}")
                            });
                        }
                    }

                    this.model.listRetraits = new List<Retraits>();
                    progression = "TAB003";
                    for (int i = 6; i < dataTableTAB003.Rows.Count; i++)
                    {
                        // Only the designation and operation-type cells (columns 0 and 1) decide
                        // whether a row counts.
                        if (!string.IsNullOrWhiteSpace(AppHelper.GetStringValue(dataTableTAB003, i, 0, verifieNull: false)) && !string.IsNullOrWhiteSpace(AppHelper.GetStringValue(dataTableTAB003, i, 1, verifieNull: false)))
                        {
                            this.model.listRetraits.Add(new Retraits()
                            {
                                designationRetrait = new designationRetrait { Code = GetRefCode(AppHelper.GetStringValue(dataTableTAB003, i, 0, verifieNull: true, progress: progression, nomrubrique: "Désignation")) },
                                natureOperationRetrait = new natureOperationRetrait { Code = GetRefCode(AppHelper.GetStringValue(dataTableTAB003, i, 1, verifieNull: true, progress: progression, nomrubrique: "Etat")) },
                                numTSC = AppHelper.GetStringValue(dataTableTAB003, i, 2, verifieNull: false, progress: progression, nomrubrique: "N° d'identification à la T.S.C" + $" la ligne {i+1}"),
                                numTF = AppHelper.GetStringValue(dataTableTAB003, i, 3, verifieNull: false, progress: progression, nomrubrique: "N° du titre foncier ou de la réquisition" + $" la ligne {i + 1}"),
                                prixAcquisition = AppHelper.GetDoubleValue(dataTableTAB003, i, 4, verifieNull: false, progress: progression, nomrubrique: "Prix d'acquisition ou coût de revient" + $" la ligne {i + 1}"),
                                prixCession = AppHelper.GetDoubleValue(dataTableTAB003, i, 5, verifieNull: false, progress: progression, nomrubrique: "Prix de cession ou valeur au moment du retrait" + $" la ligne {i + 1}"),
                                dateAcquisition = AppHelper.GetDateValue(dataTableTAB003, i, 6, verifieNull: false, progress: progression, nomrubrique: "Date d'acquisition, d'achèvement ou de bail" + $" la ligne {i + 1}"),
                                dateRetrait = AppHelper.GetDateValue(dataTableTAB003, i, 7, verifieNull: false, progress: progression, nomrubrique: "Date de retrait , de cession ou de résiliation de bail" + $" la ligne {i + 1}")
                            });
                        }

                    }
                    // The list now holds every GetRefCode failure from all three tables, plus
                    // whatever the helper readers added for this workbook.
                    if (this.ListErreurs.Count > 0)
                        MessageBox.Show(Application.Current.MainWindow, "Corriger les erreurs svp !!! ", "Attention", MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                    {
                        MessageBox.Show(Application.Current.MainWindow, "Vos paramètres sont bien Importés ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        // This is the only place that enables the XML command.
                        _btnXmlEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the XML command disabled. The model may be partly refilled,
                // but it cannot be exported until a later import succeeds.
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Runs on every path, including a cancelled dialog and an exception.
            EndLoading();
        }

        private void DoGabarit(object obj)
        {
            try
            {
                // The suggested name ends with a timestamp made of two-digit year, month, day,
                // hour and minute, so templates saved at different minutes get different default
                // names.
                SaveFileDialog saveFileDialog = new SaveFileDialog()
                {
                    Filter = "Excel files (*.xlsx)|*.xlsx",
                    FileName = $"Gabarit-Tax-Pro-{DateTime.Now:yy_MM_dd_HH_mm}"
                };
                // The template is written only when a path was chosen. The default name stays
                // set after a cancel, so only the dialog's result tells it.
                if (saveFileDialog.ShowDialog() == true)
                {
                    // Copies the template embedded in the assembly under this resource name to the
                    // chosen path. The using block disposes the resource stream once the copy is
                    // done.
                    using (Stream stream = FileHelper.GetFileFormRessoureces("Gabarit.Gabarit_TP.xlsx"))
                        Helper.FileHelper.SaveFile(stream, saveFileDialog.FileName);
                    MessageBox.Show(Application.Current.MainWindow, "Votre Gabarit est bien enregistré ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Opens the saved template so it can be filled in right away. A failure here
                    // is reported by the catch below after the file is already written.
                    Process.Start(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                // Failures in the dialog, the resource read, the copy or the launch are all shown
                // here, and nothing is retried.
                MessageBox.Show(Application.Current.MainWindow, ex.Message, "Attention", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Keys must match the cell text exactly, including case, accents and punctuation, or the
        /// lookup returns an empty code and records an error. The land, equipment and disposal
        /// tables all share this one map.
        /// </summary>
        private static readonly Dictionary<string, string> RefCodes = new Dictionary<string, string>
        {
            { "Terrains", "TERRAIN_1" },
            { "Constructions", "CONSTRUCT_2" },
            { "Agencements", "AGENCEMENT_3" },
            { "Aménagements", "AMENAGEMENT_4" },
            { "Propriété", "PROPRIETE_1" },
            { "Location", "LOCATION_2" },
            { "Leasing", "LEASING_3" },
            { "Neuf", "NEUF_1" },
            { "Occasion", "OCCASION_2" },
            { "Matériel et outillage", "MAT_OUTIL_5" },
            { "Matériel roulant autre que matériel de transport", "TRANSPORT_6" },
            { "Mobilier, matériel de bureau et aménagement divers", "MOBILIER_7" },
            { "Retrait", "RETRAIT_1" },
            { "Cession", "CESSION_2" },
            { "Résiliation de bail", "RESIL_BAIL_2" }
        };

        private string GetRefCode(string key)
        {
            // A label that is not in RefCodes yields an empty code and an error, which blocks the
            // export.
            if (RefCodes.TryGetValue(key, out var code))
                return code;
            // For example, "Terrains" returns "TERRAIN_1", but "terrains" or "Terrain" returns an
            // empty string and adds an error whose Champs is the label as typed.
            ListErreurs.Add(new Erreur { Champs = key, Message = "Valeur non reconnue, choisir une valeur de la liste" });
            return string.Empty;
        }
    }
}
