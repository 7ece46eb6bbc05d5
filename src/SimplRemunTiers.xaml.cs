using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using SimpleEdi.Model;

namespace SimpleEdi {
    
    
    public partial class SimplRemunTiers : Window {

        ObservableCollection<SimpleEdi.Model.Erreur> Erreurs = new ObservableCollection<SimpleEdi.Model.Erreur>();
        DeclarationRVT declaration = new DeclarationRVT();
        public SimplRemunTiers()
        {
            InitializeComponent();
        }

        private void btnCanvas_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                saveFileDialog.ShowDialog();

                if (!String.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    using (System.IO.Stream s = SimpleEdi.Helper.FileHelper.GetFileFormRessoureces("Gabarit.RemunerationsVerseesTiers.xlsx"))
                        SimpleEdi.Helper.FileHelper.SaveFile(s, saveFileDialog.FileName);
                    MessageBox.Show(this, "Votre Gabarit est bien enregistré ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                }

            }
            catch (Exception ex)
            {

                MessageBox.Show(this, ex.Message, "Attention", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Erreurs.Clear();
                txtFolder.Text = "";
                btnXmlEdi.IsEnabled = false;

                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.Filter = "Fichiers Excel (*.xlsx)|*.xlsx";
                openFileDialog.ShowDialog();

                if (!String.IsNullOrEmpty(openFileDialog.FileName))
                {
                    LoadingControl.Visibility = Visibility.Visible;
                    System.Data.DataSet result = SimpleEdi.Helper.FileHelper.ReadWorkbook(openFileDialog.FileName);
                    DataTable PagePrincipale = result.Tables["PagePrincipale"];
                    DataTable Remunerations = result.Tables["Remunerations"];

                    declaration.sommesAllouees = new List<SommeAllouee>();
                    txtFolder.Text = PagePrincipale.Rows[8][5].ToString();

                    declaration.identifiantFiscal = PagePrincipale.Rows[10][5].ToString();
                  
                    try
                    {
                        declaration.exerciceFiscalDu = Convert.ToDateTime(PagePrincipale.Rows[16][5].ToString());
                    }
                    catch (Exception )
                    {

                        Erreurs.Add(new Model.Erreur { Page = "Page Principale", Champs = "Exercice Date Début de l'exercice", Message = "renseigner le champ svp au verifier le format de la date ex: 01/12/2019" });
                    }
                    try
                    {
                        declaration.exerciceFiscalAu = Convert.ToDateTime(PagePrincipale.Rows[18][5].ToString());
                    }
                    catch (Exception )
                    {

                        Erreurs.Add(new Model.Erreur { Page = "Page Principale", Champs = "Exercice Date Fin de l'exercice", Message = "renseigner le champ svp au verifier le format de la date ex: 01/12/2019" });
                    }

                    foreach (DataRow row in Remunerations.Rows)
                    {
                        if (Remunerations.Rows.IndexOf(row) > 3 && !row[0].ToString().Contains("Total") && !String.IsNullOrEmpty(row[0].ToString()) && !String.IsNullOrEmpty(row[1].ToString()))
                        {
                            SommeAllouee sommeAllouee = new SommeAllouee();
                            beneficiaire ben = new beneficiaire { raisonSociale = row[0].ToString(), adresse = row[1].ToString(), ville = row[2].ToString(), nationalite = row[3].ToString(), profession = row[4].ToString(), identifiantFiscal = row[5].ToString(), numeroTP = row[6].ToString(), numCNSS = row[7].ToString() };

                            try
                            {
                                sommeAllouee.honoraires = Convert.ToDouble(row[9].ToString());
                            }
                            catch (Exception )
                            {

                                Erreurs.Add(new Model.Erreur { Page = "Rémunerations", Champs = "Honoraires ligne " + (Remunerations.Rows.IndexOf(row) + 1).ToString(), Message = "renseigner le champ svp au verifier le format ex: 123.0 " });

                            }

                            try
                            {
                                sommeAllouee.commissions = Convert.ToDouble(row[10].ToString());
                            }
                            catch (Exception )
                            {
                                Erreurs.Add(new Model.Erreur { Page = "Rémunerations", Champs = "Commissions ligne " + (Remunerations.Rows.IndexOf(row) + 1).ToString(), Message = "renseigner le champ svp au verifier le format ex: 123.0  " });
                            }
                            try
                            {

                                sommeAllouee.rabais = Convert.ToDouble(row[11].ToString());
                            }
                            catch (Exception )
                            {
                                Erreurs.Add(new Model.Erreur { Page = "Rémunerations", Champs = "Rabais ligne " + (Remunerations.Rows.IndexOf(row) + 1).ToString(), Message = "renseigner le champ svp au verifier le format ex: 123.0  " });

                            }
                            sommeAllouee.beneficiaire = ben;
                            declaration.sommesAllouees.Add(sommeAllouee);

                        }
                    }

                    LoadingControl.Visibility = Visibility.Collapsed;
                    DGIR_Erreus.ItemsSource = Erreurs;
                    if (Erreurs.Count() == 0)
                    {
                        MessageBox.Show(this, "Vos paramètres sont bien Importés ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                        btnXmlEdi.Background = new SolidColorBrush(Colors.Transparent);
                        btnXmlEdi.IsEnabled = true;
                    }
                    else
                    {
                        MessageBox.Show(this, "Attention le fichier importé contient des erreurs", "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                LoadingControl.Visibility = Visibility.Collapsed;
                MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void btnXmlEdi_Click(object sender, RoutedEventArgs e)
        {
            if (declaration == null)
            {
                MessageBox.Show(this, "Importer un fichier Excel pour charger les élément à déclarés", "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else if (Erreurs.Count() > 0)
            {
                MessageBox.Show(this, "Attention corriger les erreurs avant de transformer en xml", "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            try
            {
                Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                saveFileDialog.Filter = "XML files (*.xml)|*.xml";
                if (saveFileDialog.ShowDialog() != true)
                    return;
                LoadingControl.Visibility = Visibility.Visible;

                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(DeclarationRVT));
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(saveFileDialog.FileName))
                {
                    serializer.Serialize(writer, this.declaration);
                    writer.Close();
                    AppHelper.CompressFile(saveFileDialog.FileName);
                    MessageBox.Show(this, "Votre fichiers XML est bien construit ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Information);
                    System.Diagnostics.Process.Start(saveFileDialog.FileName);
                }
                LoadingControl.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {

                LoadingControl.Visibility = Visibility.Collapsed;
                MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
