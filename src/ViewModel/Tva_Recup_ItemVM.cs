using SimpleEdi.Model;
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
        public double HT { get; set; }
        public double TVA { get; set; }
        public double TTC { get; set; }
        public string ICE { get; set; }
        public double Taux { get; set; }
        public double Prorata { get; set; }
        /// <summary>
        /// The payment mode's code, "1" to "7", as TvaHelper.GetListModePaiements lists them.
        /// </summary>
        public string ModePaiement { get; set; }
        public DateTime DatePaiement { get; set; }

        /// <summary>
        /// Completes the line when the editor saves it: the amount with tax is the amount without
        /// tax plus the tax.
        /// </summary>
        public void DoSave(object obj)
        {
            TTC = HT + TVA;
        }

        /// <summary>
        /// The line as the declaration's XML writes it; a line with no payment mode gets a nil id.
        /// </summary>
        public rd ToReleveDeduction()
        {
            return new rd
            {
                Ordre = Order,
                Numero = Num_Facture,
                Fournisseur = new Fournisseurd { Nom = NomFournisseur, IdentifiantFiscale = FournisseurIdentifiantFiscale, ICE = ICE },
                Designation = Designation,
                _Date = Date,
                Taux_Tva = Taux,
                Prorata = Prorata,
                mode_paiment = new mode_paiment { ID = string.IsNullOrEmpty(ModePaiement) ? null : int.Parse(ModePaiement) },
                _Date_Paiment = DatePaiement,
                Tva = TVA,
                TTC = TTC,
                Montant = HT
            };
        }
    }
}
