/*
 * Dialog that edits one VAT deduction line, either a new Tva_Recup_ItemVM or an existing one
 * passed in and changed in place, and signals cancellation to its caller by leaving DataContext
 * null.
 */
namespace SimpleEdi.Views
{
    #region
    using SimpleEdi.Helper;
    using SimpleEdi.ViewModel;
    using System.Windows;
    
    #endregion
    /// <summary>
    /// Logique d'interaction pour TvaItemView.xaml
    /// </summary>
    public partial class TvaItemView : Window
    {
        Tva_Recup_ItemVM viewmodel;
        public TvaItemView()
        {
            InitializeComponent();
            cbModePaiement.ItemsSource = TvaHelper.GetListModePaiements();
            DataContext = viewmodel = new Tva_Recup_ItemVM();


        }
        public TvaItemView(Tva_Recup_ItemVM item)
        {
            InitializeComponent();
            cbModePaiement.ItemsSource = TvaHelper.GetListModePaiements();
            viewmodel = item;
            DataContext = viewmodel;


        }
        private void Ajouter_Click(object sender, RoutedEventArgs e)
        {


            viewmodel.DoSave(null);
            this.Close();
        }
        private void Anuller_Click(object sender, RoutedEventArgs e)
        {


            // A null DataContext is how the caller tells a cancel from a save.
            this.DataContext = null;
            this.Close();
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {


            // Closing with supplier name, tax id and invoice number all empty also counts as
            // cancelled, so Ajouter cannot add a blank line.
            if (string.IsNullOrEmpty(viewmodel.NomFournisseur) && string.IsNullOrEmpty(viewmodel.FournisseurIdentifiantFiscale) && string.IsNullOrEmpty(viewmodel.Num_Facture)) this.DataContext = null;

        }
    }
}
