using System;
using System.IO;
using System.Net;
using System.Windows;
using SimpleEdi.Model;

namespace SimpleEdi
{
    /// <summary>
    /// Offers the update that the server announced: its version, date and description. The update
    /// downloads each listed file into the program's folder; "Plus tard" leaves it for later.
    /// </summary>
    public partial class AskForUpdate : Window
    {
        private readonly UpdateInfo updateInfo;

        /// <summary>
        /// True when the user chose "Plus tard"; the hub then stays open.
        /// </summary>
        public bool isPlusTard { get; set; }

        public AskForUpdate(UpdateInfo updateInfo)
        {
            InitializeComponent();
            this.updateInfo = updateInfo;
            txtVersion.Text = "Version " + updateInfo.Version;
            txtDate.Text = updateInfo.Date.ToShortDateString();
            txtDescription.Text = updateInfo.Desciption;
        }

        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var client = new WebClient())
                {
                    foreach (FileXInfo file in updateInfo.Files)
                        client.DownloadFile(file.Path, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.Name));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Erreur", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            Close();
        }

        private void btnPlusTard_Click(object sender, RoutedEventArgs e)
        {
            isPlusTard = true;
            Close();
        }
    }
}
