namespace SimpleEdi.Views
{
    #region
    using SimpleEdi.ViewModel;
    using System.Collections.Generic;
    using System.Windows;
    #endregion
    /// <summary>
    /// Edits the company header of the TVA declaration in place.
    /// </summary>
    public partial class SocieteView : Window
    {
        public SocieteView(SocieteVM societe)
        {
            InitializeComponent();
            // The import maps "Mensuel" to 1 and everything else to 2.
            cbRegime.ItemsSource = new Dictionary<int, string> { { 1, "Mensuel" }, { 2, "Trimestriel" } };
            DataContext = societe;
        }
        private void Fermer_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
