using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SimpleEdi.Helper;
using SimpleEdi.Model.Normal;

namespace SimpleEdi {
    
    
    public partial class SimplISView : Window {

        /// <summary>
        /// The full return read by the last import; btnXmlEdi_Click writes it.
        /// </summary>
        private Liasse Liasse = new Liasse();

        public SimplISView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The alert for installs without HasISPlus, which read only the first 19 tables.
        /// </summary>
        private void ShowMessage()
        {
            MessageBox.Show(this, "Attentions la version actuelle que vous utilisé ne support que les 19 premiers tableux de la lisasse, vous devez demander à l'équipe Nordelis l'activation de la nouvelle version pour supporter les autres 6 tableaux", "Alerte", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void btnCanvas_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var saveFileDialog = new Microsoft.Win32.SaveFileDialog { Filter = "Excel files (*.xlsx)|*.xlsx" };
                saveFileDialog.ShowDialog();
                if (!String.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    using (Stream stream = FileHelper.GetFileFormRessoureces("Gabarit.Liasse_Fiscale.xlsx"))
                        FileHelper.SaveFile(stream, saveFileDialog.FileName);
                    MessageBox.Show(this, "Votre Gabarit est bien enregistré ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Attention", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reads the header of PagePrincipale and one ValeursTableau per table sheet, lists the
        /// errors and enables the XML button only when there is none.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                btnXmlEdi.IsEnabled = false;
                AppContext.ListErreurs.Clear();
                var openFileDialog = new Microsoft.Win32.OpenFileDialog { Filter = "Fichiers Excel (*.xlsx)|*.xlsx" };
                openFileDialog.ShowDialog();
                if (!String.IsNullOrEmpty(openFileDialog.FileName))
                {
                    LoadingControl.Visibility = Visibility.Visible;
                    DataSet result = FileHelper.ReadWorkbook(openFileDialog.FileName);
                    DataTable PagePrincipale = result.Tables["PagePrincipale"];
                    string sheetName = "Page Principale";
                    lbCompany.Text = PagePrincipale.GetStringValue(8, 5);
                    Liasse = new Liasse
                    {
                        identifiantFiscal = PagePrincipale.GetStringValue(10, 5, true, sheetName, "Identifiant fiscal"),
                        exerciceFiscalDu = PagePrincipale.GetDateValue(12, 5, true, sheetName, "Exercice du"),
                        exerciceFiscalAu = PagePrincipale.GetDateValue(14, 5, true, sheetName, "Exercice au"),
                    };
                    var tables = result.Tables.Cast<DataTable>().Where(table => table != PagePrincipale);
                    if (!APPGlobal.DataSerial.HasISPlus)
                        tables = tables.Take(19);
                    Liasse.groupeValeursTableau = new groupeValeursTableau { ValeursTableau = tables.Select(LiasseHelper.GetValeursTableau).ToArray() };

                    LoadingControl.Visibility = Visibility.Collapsed;
                    DGIR_Erreus.ItemsSource = AppContext.ListErreurs;
                    if (AppContext.ListErreurs.Count == 0)
                    {
                        MessageBox.Show(this, "Vos paramètres sont bien Importés ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        btnXmlEdi.Background = new SolidColorBrush(Colors.Transparent);
                        btnXmlEdi.IsEnabled = true;
                    }
                    else
                        MessageBox.Show(this, "Attention le fichier importé contient des erreurs", "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
                LoadingControl.Visibility = Visibility.Collapsed;
            }
        }

        private void btnXmlEdi_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (APPGlobal.DataSerial != null && !APPGlobal.DataSerial.HasISPlus)
            {
                ShowMessage();
            }
            try
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "XML files (*.xml)|*.xml";
                saveFileDialog.ShowDialog();
                LoadingControl.Visibility = Visibility.Visible;
                if (!String.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    var serializer = new System.Xml.Serialization.XmlSerializer(typeof(SimpleEdi.Model.Normal.Liasse));
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(saveFileDialog.FileName))
                    {
                        serializer.Serialize(writer, this.Liasse);
                        writer.Close();
                        AppHelper.CompressFile(saveFileDialog.FileName);
                        MessageBox.Show(this, "Votre fichiers XML est bien construit ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        System.Diagnostics.Process.Start(saveFileDialog.FileName);
                    }
                }
                LoadingControl.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Erruer", MessageBoxButton.OK, MessageBoxImage.Error);
                LoadingControl.Visibility = Visibility.Collapsed;
            }
        }
        
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (APPGlobal.DataSerial !=null && !APPGlobal.DataSerial.HasISPlus)
            {
                ShowMessage();
            }
        }
    }
}
