/*
 * Holds one casual-staff record as plain get/set pairs over private fields: identity and address
 * strings, a tax identifier, a profession, and two amounts. No property validates, rounds or
 * derives a value, so a withheld amount larger than the gross sum is kept as given.
 */
namespace SimpleEdi.Models
{

    public class PersonnelOccasionnel
    {
        /// <summary>
        /// String fields stay null until set. With XmlSerializer a null string produces no element.
        /// </summary>
        private string nomField;
        private string prenomField;
        private string adressePersonnelleField;
        private string numCNIField;
        private string numCEField;
        private string ifuField;        
        /// <summary>
        /// Gross sum and withheld tax are doubles defaulting to 0, held in binary floating point,
        /// so decimal amounts may not be stored exactly.
        /// </summary>
        private double mtBrutSommesField;
        private double irPreleveField;
        private string professionField;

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

        /// <summary>
        /// Kept independent of irPreleve, since nothing here computes one from the other.
        /// </summary>
        public double mtBrutSommes
        {
            get
            {
                return mtBrutSommesField;
            }
            set
            {
                mtBrutSommesField = value;
            }
        }

        public double irPreleve
        {
            get
            {
                return irPreleveField;
            }
            set
            {
                irPreleveField = value;
            }
        }

        public string profession
        {
            get
            {
                return professionField;
            }
            set
            {
                professionField = value;
            }
        }
    }
}
