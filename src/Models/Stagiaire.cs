/*
 * Holds one trainee record as plain get/set pairs over private fields: identity and address
 * strings, social security and tax identifiers, three amounts, a net taxable figure and a period.
 * Nothing here derives the net figure from the gross amounts and deductions, so it keeps exactly
 * what the caller sets, even if the amounts disagree. No property checks ranges or formats.
 */
namespace SimpleEdi.Models
{

    public class Stagiaire
    {
        /// <summary>
        /// String fields stay null until set. With XmlSerializer a null string produces no element,
        /// so an unset identifier is left out of the output instead of being written empty.
        /// </summary>
        private string nomField;
        private string prenomField;
        private string adressePersonnelleField;
        private string numCNIField;
        private string numCEField;
        private string numCNSSField;
        private string ifuField;
        /// <summary>
        /// Amounts are doubles defaulting to 0, held in binary floating point, so decimal figures
        /// may not be stored exactly. A 0 is still written out.
        /// </summary>
        private double mtBrutTraitementSalaireField;
        private double mtBrutIndemnitesField;
        private double mtRetenuesField;
        /// <summary>
        /// Stored as given, so it need not equal the gross salary plus indemnities minus retenues.
        /// </summary>
        private double mtRevenuNetImposableField;
        /// <summary>
        /// Whole number with no range check, and it defaults to 0.
        /// </summary>
        private int periodeField;

        public string nom
        {
            get
            {
                return nomField;
            }
            set
            {
                nomField = value;
            }
        }

        public string prenom
        {
            get
            {
                return prenomField;
            }
            set
            {
                prenomField = value;
            }
        }

        public string adressePersonnelle
        {
            get
            {
                return adressePersonnelleField;
            }
            set
            {
                adressePersonnelleField = value;
            }
        }

        public string numCNI
        {
            get
            {
                return numCNIField;
            }
            set
            {
                numCNIField = value;
            }
        }

        public string numCE
        {
            get
            {
                return numCEField;
            }
            set
            {
                numCEField = value;
            }
        }

        public string numCNSS
        {
            get
            {
                return numCNSSField;
            }
            set
            {
                numCNSSField = value;
            }
        }

        public string ifu
        {
            get
            {
                return ifuField;
            }
            set
            {
                ifuField = value;
            }
        }

        public double mtBrutTraitementSalaire
        {
            get
            {
                return mtBrutTraitementSalaireField;
            }
            set
            {
                mtBrutTraitementSalaireField = value;
            }
        }

        public double mtBrutIndemnites
        {
            get
            {
                return mtBrutIndemnitesField;
            }
            set
            {
                mtBrutIndemnitesField = value;
            }
        }

        public double mtRetenues
        {
            get
            {
                return mtRetenuesField;
            }
            set
            {
                mtRetenuesField = value;
            }
        }

        public double mtRevenuNetImposable
        {
            get
            {
                return mtRevenuNetImposableField;
            }
            set
            {
                mtRevenuNetImposableField = value;
            }
        }

        public int periode
        {
            get
            {
                return periodeField;
            }
            set
            {
                periodeField = value;
            }
        }
    }
}
