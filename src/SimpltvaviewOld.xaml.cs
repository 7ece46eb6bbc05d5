/*
 * Loads a VAT deduction statement from an Excel workbook into a company header and a list of
 * invoice lines, lets the user add, edit or remove lines, and writes them out as an XML
 * declaration plus a zip copy of it. btnImport_Click fills the shared Societe, items and Erreurs
 * fields; a single error empties the lines, switches to the error tab and keeps the XML button
 * disabled. btnXmlEdi_Click reads the same three fields, refuses to go on while Erreurs is not
 * empty, serializes a DeclarationReleveDeduction and then passes the written file to compressFile.
 * Line edits go through the TvaItemView dialog, and ShowItems has to run after each change because
 * items is a plain list.
 */
namespace SimpleEdi
{
    #region
    using ICSharpCode.SharpZipLib.Core;
    using ICSharpCode.SharpZipLib.Zip;
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using SimpleEdi.Model;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.Windows.Input;
    using SimpleEdi.Helper;
    using SimpleEdi.ViewModel;
    using SimpleEdi.Views;
    #endregion
    /// <summary>
    /// Logique d'interaction pour SimpltvaviewOld.xaml
    /// </summary>
    public partial class SimplTVAViewOld : Window
    {
       
        /// <summary>
        /// Company header filled by import and by the company settings dialog, and read for the XML
        /// header (year, period, regime, tax id); only btnNewFolder_Click replaces it with a new
        /// object.
        /// </summary>
        SocieteVM Societe = new SocieteVM();
        
        /// <summary>
        /// Lines shown in DGTva_Recup. As a plain List it raises no change events, and import and
        /// new-folder replace it with a new instance, so the grid only follows it through ShowItems
        /// or a direct ItemsSource assignment.
        /// </summary>
        List<Tva_Recup_ItemVM> items = new List<Tva_Recup_ItemVM>();
        /// <summary>
        /// Validation messages from the last import. The collection is only ever cleared, never
        /// replaced, so the error grid bound to it keeps seeing later clears.
        /// </summary>
        ObservableCollection<Erreur> Erreurs = new ObservableCollection<Erreur>();
        public SimplTVAViewOld()
        {
            InitializeComponent();
         
        }

        /// <summary>
        /// Opens an empty line editor and adds the line it returns; a null DataContext means the
        /// editor was cancelled.
        /// </summary>
        private void btnAddTvaRecuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            var editor = new TvaItemView();
            editor.ShowDialog();
            if (editor.DataContext is Tva_Recup_ItemVM item)
                items.Add(item);
            ShowItems();
        }
        /// <summary>
        /// Opens the line editor on the selected line, which it edits in place.
        /// </summary>
        private void btnModifyTva_Recup_item_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (DGTva_Recup.SelectedItem is Tva_Recup_ItemVM item)
            {
                // The dialog edits the same object that sits in items, so nothing has to be copied
                // back; ShowItems then redraws the row.
                new TvaItemView(item).ShowDialog();
                ShowItems();
            }
        }

        /// <summary>
        /// Rebinding picks up a list that import or new-folder replaced, and Refresh picks up
        /// in-place edits, adds and removals on the same list, which a List does not announce to
        /// the grid.
        /// </summary>
        private void ShowItems()
        {
            DGTva_Recup.ItemsSource = items;
            DGTva_Recup.Items.Refresh();
        }
       

        private void cbPeriode_Recurpere_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

        }

        private void btnModifyTva_Recup_item_Click_1(object sender, RoutedEventArgs e)
        {

        }

        private void btnDelete_Tva_Recup_Item_Click(object sender, RoutedEventArgs e)
        {
            if (DGTva_Recup.SelectedItem is Tva_Recup_ItemVM item)
            {
                items.Remove(item);
                ShowItems();
            }
        }

        /// <summary>
        /// Every field problem is collected in Erreurs instead of stopping the import, so one pass
        /// reports all bad cells; a missing sheet, or a header cell read outside any try block,
        /// throws to the outer catch instead.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
           
            try
            {
                // These resets run before the file dialog, so cancelling it still leaves the XML
                // button disabled and the errors cleared; only an import without errors or
                // btnNewFolder_Click enables the button again.
                btnXmlEdi.Background = new SolidColorBrush(Colors.Silver);
                btnXmlEdi.IsEnabled = false;

                Erreurs.Clear();
                items = new List<Tva_Recup_ItemVM>();
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Fichiers Excel (*.xlsx)|*.xlsx";
                openFileDialog.ShowDialog();
                if (!string.IsNullOrEmpty(openFileDialog.FileName))
                {
                    // Both sheets are looked up by name; if either is absent the lookup yields
                    // null and the first access to it throws into the outer catch.
                    DataSet dtSheets = FileHelper.ReadWorkbook(openFileDialog.FileName);

                    var dtPrincipal = dtSheets.Tables["PagePrincipale"];
                    var dtTva = dtSheets.Tables["TVA"];
                    #region parse data principal
                    // Header values sit in column 5 of every second row from 8 to 18. A field that
                    // fails keeps whatever Societe held before, since the object is not reset
                    // between imports.
                    if (!string.IsNullOrEmpty(dtPrincipal.Rows[8][5].ToString())) Societe.RS = dtPrincipal.Rows[8][5].ToString();
                    else Erreurs.Add(new Erreur { Page = "Page Principale", Champs = "Raison Sociale", Message = "Ce champ est oblégatoire" });

                    if (!string.IsNullOrEmpty(dtPrincipal.Rows[10][5].ToString())) Societe.IFS = dtPrincipal.Rows[10][5].ToString();
                    else Erreurs.Add(new Erreur { Page = "Page Principale", Champs = "Identifian fiscale", Message = "Ce champ est oblégatoire" });

                    // ICE is optional here: an empty cell is stored as an empty string without any
                    // error.
                    Societe.ICE = dtPrincipal.Rows[12][5].ToString();


                    try
                    {
                        // Any text without "Mensuel", an empty cell included, gives 2; the catch
                        // is reached only if reading the row throws, for example when the sheet
                        // has fewer than 15 rows.
                        Societe.Regime = dtPrincipal.Rows[14][5].ToString().Contains("Mensuel") ? 1 : 2;

                    }
                    catch (Exception)
                    {
                        Erreurs.Add(new Erreur { Page = "Page Principale", Champs = "Régime", Message = "Ce champ est oblégatoire" });
                    }


                    try
                    {
                        // Convert.ToInt32 on a string throws for empty or non-integer text such as
                        // "3.0", which becomes the "Periode" error; the year below follows the
                        // same rule.
                        Societe.periode = Convert.ToInt32(dtPrincipal.Rows[16][5].ToString());

                    }
                    catch (Exception)
                    {
                        Erreurs.Add(new Erreur { Page = "Page Principale", Champs = "Periode", Message = "Ce champ est oblégatoire" });

                    }

                    try
                    {
                        Societe.annee = Convert.ToInt32(dtPrincipal.Rows[18][5].ToString());

                    }
                    catch (Exception)
                    {
                        Erreurs.Add(new Erreur { Page = "Page Principale", Champs = "Année", Message = "Ce champ est oblégatoire" });

                    }
                    #endregion


                    foreach (DataRow row in dtTva.Rows)
                    {
                        // Rows 0 to 4 are the sheet's header. A row is read only when both column
                        // 1 (invoice number) and column 3 (supplier tax id) are filled; other rows
                        // are skipped without any error.
                        if (dtTva.Rows.IndexOf(row) > 4 && !string.IsNullOrEmpty(row[1].ToString()) && !string.IsNullOrEmpty(row[3].ToString()))
                        {
                            Tva_Recup_ItemVM item = new Tva_Recup_ItemVM();

                            if (!string.IsNullOrEmpty(row[0].ToString()))
                            {
                                int value = 0;
                                int.TryParse(row[0].ToString(), out value);
                                item.Order = value;
                            }
                            else
                                Erreurs.Add(new Erreur { Page = "TVA", Champs = "N° d'Order", Message = "Ce champ est oblégatoire la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });

                            if (!string.IsNullOrEmpty(row[1].ToString())) item.Num_Facture = row[1].ToString();
                            else Erreurs.Add(new Erreur { Page = "TVA", Champs = "N° Facture", Message = "Ce champ est oblégatoire la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });

                            // The supplier's name and ICE are taken as they are, even when empty.
                            item.FournisseurIdentifiantFiscale = row[3].ToString();
                            item.NomFournisseur = row[4].ToString();
                            item.ICE = row[5].ToString();

                            try
                            {
                                // Convert.ToDateTime reads the text with the current culture, so
                                // "10/01/2016" is 10 January under French settings and 1 October
                                // under US settings; an empty cell throws and becomes an error.
                                item.Date = Convert.ToDateTime(row[2].ToString());
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur { Page = "TVA", Champs = "Date de la facture", Message = "renseigner le champ svp au verifier le format de la date ex : 10/01/2016 la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });
                            }

                            if (!string.IsNullOrEmpty(row[6].ToString())) item.Designation = row[6].ToString();
                            else Erreurs.Add(new Erreur { Page = "TVA", Champs = "Désignation", Message = "Ce champ est oblégatoire la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });


                            try
                            {
                                // double.Parse also uses the current culture, so the decimal
                                // separator must match it ("100,00" under French settings).
                                item.HT = double.Parse(row[7].ToString());
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur { Page = "TVA", Champs = "Montant HT", Message = "renseigner le champ svp ou verifier le format valeur la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });

                            }

                            try
                            {
                                // Each amount is parsed on its own; no relation between HT, rate,
                                // VAT, TTC and prorata is computed or checked here.
                                item.Taux = double.Parse(row[8].ToString());
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur { Page = "TVA", Champs = "Taux", Message = "renseigner le champ svp ou verifier le format valeur la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });

                            }

                            try
                            {
                                item.TVA = double.Parse(row[9].ToString());
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur { Page = "TVA", Champs = "Montant de TVA", Message = "renseigner le champ svp au verifier le format de la valeur ex : 100,00 la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });

                            }
                            try
                            {
                                item.TTC = double.Parse(row[10].ToString());
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur { Page = "TVA", Champs = "Montant TTC", Message = "renseigner le champ svp ou verifier le format de la valeur ex : 100,00 la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });

                            }
                            try
                            {
                                item.Prorata = double.Parse(row[11].ToString());
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur { Page = "TVA", Champs = "Prorata", Message = "renseigner le champ svp ou verifier le format de la valeur ex : 100,00 la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });

                            }

                            // The lookup receives the raw cell text while the stored code is
                            // trimmed; when the lookup returns null the cell is reported and
                            // ModePaiement stays unset.
                            if (TvaHelper.GetModePaiementByCode(row[12].ToString()) != null) item.ModePaiement = row[12].ToString().Trim();
                            else Erreurs.Add(new Erreur { Page = "TVA", Champs = "Mode de paiement", Message = "renseigner le champ svp ou verifier le code (1 à 7) la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });

                            try
                            {
                                item.DatePaiement = Convert.ToDateTime(row[13].ToString());
                            }
                            catch (Exception)
                            {
                                Erreurs.Add(new Erreur { Page = "TVA", Champs = "Date de paiement", Message = "renseigner le champ svp au verifier le format de la date ex : 10/01/2016 la ligne " + (dtTva.Rows.IndexOf(row) + 1).ToString() });
                            }

                            // The line is added even when some of its fields failed; such lines
                            // are dropped afterwards along with all the others.
                            items.Add(item);
                        }

                    }

                    if (Erreurs.Count > 0)
                    {
                        // One error anywhere discards every line, so generation can only work from
                        // a sheet with no errors; the header in Societe is still bound below.
                        items.Clear();

                        DGIR_Erreus.ItemsSource = Erreurs;
                        Tab.SelectedItem = ErreurItem;
                        MessageBox.Show(this, "Corriger les erreurs svp !!! ", "Attention", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    else
                    {
                        MessageBox.Show(this, "Vos paramètres sont bien Importés ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        btnXmlEdi.Background = new SolidColorBrush(Colors.Transparent);
                        btnXmlEdi.IsEnabled = true;
                    }




                    // Bound in both outcomes; after errors the grid shows the emptied list.
                    this.DataContext = Societe;
                    DGTva_Recup.ItemsSource = items;



                }

            }
            catch (Exception ex)
            {
                // The XML button stays disabled here, since only the success path enables it.
                MessageBox.Show(this, ex.Message, "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Hand);

            }
        }

        /// <summary>
        /// Lines entered by hand are enough: with no import, Erreurs is empty and any non-empty
        /// items list passes both checks.
        /// </summary>
        private void btnXmlEdi_Click(object sender, RoutedEventArgs e)
        {
            if (items.Count < 1 && Erreurs.Count == 0)
            {
                MessageBox.Show(this, "Importer un fichier Excel valide pour charger les élément à déclarés", "Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                if (Erreurs.Count > 0)
                {
                    Tab.SelectedItem = ErreurItem;
                    MessageBox.Show(this, "Corriger les erreurs svp  avant de générer le fichier XML !!! ", "Attention", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                //Xml part \\
                try
                {
                    SaveFileDialog savefile = new SaveFileDialog();
                    savefile.Filter = "XML files (*.xml)|*.xml";
                    // Cancelling the save dialog ends here without writing anything.
                    if (savefile.ShowDialog() != true)
                        return;

                    XmlSerializer xs = new XmlSerializer(typeof(DeclarationReleveDeduction));
                    using (StreamWriter wr = new StreamWriter(savefile.FileName))
                    {
                        DeclarationReleveDeduction declarationDeduction = new DeclarationReleveDeduction();
                        declarationDeduction.Annee = Societe.annee;
                        declarationDeduction.Periode = Societe.periode;
                        declarationDeduction.Regime = Societe.Regime;
                        declarationDeduction.IdentifiantFiscal = Societe.IFS;

                        foreach (var item in items)
                        {
                            // Lines are written in list order; nothing here sorts them by Order.
                            declarationDeduction.releveDeductions.Add(item.ToReleveDeduction());
                        }

                        xs.Serialize(wr, declarationDeduction);

                        // Closing flushes the writer before compressFile reopens the file for
                        // reading, so the zip gets the complete XML; disposing the closed writer
                        // at the end of the using block has no further effect.
                        wr.Close();

                        compressFile(savefile.FileName);

                        MessageBox.Show(this, "Votre fichiers XML est bien construit ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        // Opens the XML itself, not the zip.
                        Process.Start(savefile.FileName);
                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
          
        }

        /// <summary>
        /// Writes a zip next to the given file with that file as its single entry: for
        /// C:\Decl\mars.xml the archive is C:\Decl\mars.zip, and File.Create overwrites an existing
        /// one.
        /// </summary>
        public void compressFile(string filename)
        {
            string zipFilename = Path.GetDirectoryName(filename) + @"\" + Path.GetFileNameWithoutExtension(filename) + ".zip";
            using (ZipOutputStream s = new ZipOutputStream(File.Create(zipFilename)))
            {
                FileInfo fi = new FileInfo(filename);


                s.SetLevel(3); // 0 - store only to 9 - means best compression

                string entryName = Path.GetFileName(filename);

                // Removing Folder name from the file.
                entryName = ZipEntry.CleanName(entryName);

                ZipEntry theEntry = new ZipEntry(entryName);
                // Entry date and size come from the file on disk and are set before any data is
                // copied.
                theEntry.DateTime = fi.LastWriteTime;
                theEntry.Size = fi.Length;

                s.PutNextEntry(theEntry);

                // The file is streamed in 4096-byte chunks rather than read whole.
                byte[] buffer = new byte[4096];

                using (FileStream streamReader = File.OpenRead(filename))
                {
                    StreamUtils.Copy(streamReader, s, buffer);
                }

                s.CloseEntry();

                s.IsStreamOwner = true; // Makes the Close also Close the underlying stream.
                s.Close();
            }
        }
        private void SettingsCompany_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives the same SocieteVM that import fills and XML generation reads,
            // so whatever it changes on that object goes into the next declaration.
            new SocieteView(Societe).ShowDialog();
            this.DataContext = Societe;
        }

        private void btnOpenFolder_Click(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// Empties the lines, the errors and the company header, as when the window opened.
        /// </summary>
        private void btnNewFolder_Click(object sender, RoutedEventArgs e)
        {
            Societe = new SocieteVM();
            items = new List<Tva_Recup_ItemVM>();
            Erreurs.Clear();
            this.DataContext = Societe;
            // ClearValue restores the background from style or default, instead of the Transparent
            // brush that a successful import sets.
            btnXmlEdi.ClearValue(BackgroundProperty);
            // Unlike import, a new folder enables generation at once, so lines can be entered by
            // hand.
            btnXmlEdi.IsEnabled = true;
            ShowItems();
        }

        private void Quitter_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void DGTva_Recup_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Reuses the modify handler, which ignores its arguments and acts on the selected row.
            btnModifyTva_Recup_item_Click(sender, e);
        }
 
        /// <summary>
        /// Cancelling the dialog leaves FileName empty, which skips the copy.
        /// </summary>
        private void btnCanvas_Click(object sender, RoutedEventArgs e)
        {
            try
            {
              
                SaveFileDialog savefile = new SaveFileDialog();
                savefile.Filter = "Excel files (*.xlsx)|*.xlsx";
                savefile.ShowDialog();

                if (!string.IsNullOrEmpty(savefile.FileName))
                {
                   
                    // Copies the embedded template to the chosen path; the resource stream is
                    // disposed once SaveFile returns.
                    using (Stream stream = FileHelper.GetFileFormRessoureces("Gabarit.Declaration_TVA_IDE.xlsx"))
                        FileHelper.SaveFile(stream, savefile.FileName);
                    MessageBox.Show(this, "Votre Gabarit est bien enregistré ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk); 
                    Process.Start(savefile.FileName);
                }

                
                

            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Attention", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {

        }
    }
}
