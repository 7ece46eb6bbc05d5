using System;

namespace SimpleEdi.ViewModel
{
    /// <summary>
    /// One line of the TVA deduction statement, as imported or edited in TvaItemView.
    /// </summary>
    public class Tva_Recup_ItemVM
    {
        public string NomFournisseur { get; set; }
        public string FournisseurIdentifiantFiscale { get; set; }
        public string Num_Facture { get; set; }
        public int Order { get; set; }
        public DateTime Date { get; set; }
        public string Designation { get; set; }
        public float HT { get; set; }
        public float TVA { get; set; }
        public float TTC { get; set; }

        /// <summary>
        /// Completes the line when the editor saves it: the amount with tax is the amount without
        /// tax plus the tax.
        /// </summary>
        public void DoSave(object obj)
        {
            TTC = HT + TVA;
        }
    }
}
