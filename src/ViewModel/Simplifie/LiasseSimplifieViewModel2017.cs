/*
 * Drives the simplified tax return module. The template command saves the embedded workbook where
 * the user chooses and then opens it. The import command reads a filled workbook into one Liasse.
 * The XML command serializes that Liasse and zips it. The export becomes enabled only after an
 * import that lists no error. Each new import first disables the export and clears the shared
 * error list, which the AppHelper cell readers fill and this view model exposes.
 */
using Microsoft.Win32;
using SimpleEdi.Helper;
using SimpleEdi.Model;
using SimpleEdi.Model.Simplifie2017;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

namespace SimpleEdi.ViewModel.Simplifie
{
    /// <summary>
    /// View model of the simplified tax return: hands out its template, reads the header and one
    /// ValeursTableau per table sheet into the model, and writes that model as XML and zip.
    /// </summary>
    public class LiasseSimplifieViewModel2017 : ViewModelBase
    {
        /// <summary>
        /// The single model that every import overwrites and the export writes. An import that
        /// throws midway leaves it partly updated, but the export stays disabled in that case.
        /// </summary>
        private readonly Liasse model = new Liasse();

        private string _raisonSociale;

        /// <summary>
        /// Read by EdiXmlCommand's predicate and set only by DoImport. It raises no change event,
        /// so the button picks up its value through WPF's command requery.
        /// </summary>
        private bool _btnXmlEnabled { get; set; }

        public LiasseSimplifieViewModel2017()
        {
            // Goes through the setter, so each new instance replaces AppContext's shared list with
            // a new, empty one.
            ListErreurs = new ObservableCollection<Erreur>();
            GabaritCommand = new RelayCommand(DoGabarit);
            ImportCommand = new RelayCommand(DoImport);
            EdiXmlCommand = new RelayCommand(DoEditXml, op => _btnXmlEnabled);
        }

        public RelayCommand GabaritCommand { get; set; }

        public RelayCommand ImportCommand { get; set; }

        public RelayCommand EdiXmlCommand { get; set; }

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
        /// There is no backing field: both the getter and the setter go to AppContext, so errors
        /// recorded by the cell readers appear in this list.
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

        private void DoGabarit(object obj)
        {
            try
            {
                var dialog = new SaveFileDialog
                {
                    Filter = "Excel files (*.xlsx)|*.xlsx",
                    FileName = $"Gabarit-Liasse-Simplifiee-{DateTime.Now:yy_MM_dd_HH_mm}"
                };
                // ShowDialog returns a nullable bool; the template is saved only on an explicit
                // true.
                if (dialog.ShowDialog() == true)
                {
                    using (var stream = FileHelper.GetFileFormRessoureces("Gabarit.Liasse_Fiscale_Simplifiee.xlsx"))
                        FileHelper.SaveFile(stream, dialog.FileName);
                    MessageBox.Show(Application.Current.MainWindow, "Votre Gabarit est bien enregistré ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Opens the saved workbook with the program the shell associates with .xlsx.
                    Process.Start(dialog.FileName);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Application.Current.MainWindow, e.Message, "Attention", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void DoImport(object obj)
        {
            try
            {
                // Cleared before anything else, so a cancelled or failed import cannot leave the
                // export working on an earlier model.
                _btnXmlEnabled = false;
                ListErreurs.Clear();
                var dialog = new OpenFileDialog { Filter = "Fichiers Excel (*.xlsx)|*.xlsx" };
                // The dialog's result is ignored. On cancel, FileName stays empty and the check
                // below skips the reading, while the loading flag is still set and then cleared.
                dialog.ShowDialog();
                StartLoading();
                if (!string.IsNullOrEmpty(dialog.FileName))
                {
                    // The tables have no header row, so indexes are zero-based rows and columns
                    // counted from A1: row 8, column 5 is cell F9.
                    DataSet result = FileHelper.ReadWorkbook(dialog.FileName);
                    var pageTable = result.Tables["PagePrincipale"];
                    string sheetName = "Page Principale";
                    // The company name is only displayed; it is optional and not part of the
                    // model.
                    RaisonSociale = AppHelper.GetStringValue(pageTable, 8, 5);
                    // For a required cell, a blank value adds an error naming Page Principale and
                    // the field instead of throwing.
                    model.identifiantFiscal = AppHelper.GetStringValue(pageTable, 10, 5, true, sheetName, "Identifiant fiscal");
                    model.exerciceFiscalDu = AppHelper.GetDateValue(pageTable, 12, 5, true, sheetName, "Exercice du");
                    model.exerciceFiscalAu = AppHelper.GetDateValue(pageTable, 14, 5, true, sheetName, "Exercice au");
                    // Every sheet except PagePrincipale becomes one ValeursTableau, in workbook
                    // order.
                    model.groupeValeursTableau = result.Tables.Cast<DataTable>().Where(table => table != pageTable).Select(LiasseHelper.GetValeursTableau2017).ToList();
                    // Errors from the header and from every sheet are checked only after all the
                    // reading is done, so a single import reports all of them.
                    if (ListErreurs.Count > 0)
                        MessageBox.Show(Application.Current.MainWindow, "Corriger les erreurs svp !!! ", "Attention", MessageBoxButton.OK, MessageBoxImage.Error);
                    else
                    {
                        MessageBox.Show(Application.Current.MainWindow, "Vos paramètres sont bien Importés ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        _btnXmlEnabled = true;
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Application.Current.MainWindow, e.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            EndLoading();
        }

        private void DoEditXml(object obj)
        {
            StartLoading();
            try
            {
                var dialog = new SaveFileDialog
                {
                    Filter = "XML files (*.xml)|*.xml",
                    FileName = $"EDI-Liasse-Simplifiee-{DateTime.Now:yy_MM_dd_HH_mm}"
                };
                if (dialog.ShowDialog() == true)
                {
                    // Overwrites any file at the chosen path. The writer is closed before
                    // CompressFile zips the file.
                    using (var writer = new StreamWriter(dialog.FileName))
                        new XmlSerializer(typeof(Liasse)).Serialize(writer, model);
                    // Writes a zip with the same base name beside the XML, replacing any zip
                    // already there.
                    AppHelper.CompressFile(dialog.FileName);
                    MessageBox.Show(Application.Current.MainWindow, "Votre fichiers XML est bien construit ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                    // Opens the XML file, not the zip.
                    Process.Start(dialog.FileName);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(Application.Current.MainWindow, e.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            // Reached both after success and after a caught error, so the loading flag is cleared
            // in either case.
            EndLoading();
        }
    }
}
