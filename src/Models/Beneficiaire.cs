/*
 * Holds one beneficiary record as plain get/set pairs over private fields: identity and address
 * strings, share counts, prices and amounts, and three dates. No property checks, converts or
 * links its value to another, so any consistency between counts, prices and dates rests with the
 * caller. The three dates carry XmlElement with DataType date, so XML serialization writes them
 * without a time part.
 */
namespace SimpleEdi.Models
{
    using System;
    using System.Xml.Serialization;

    public class Beneficiaire
    {
        /// <summary>
        /// String fields stay null until set. With XmlSerializer a null string produces no element
        /// at all, while the number and date properties always produce one.
        /// </summary>
        private string nomField;
        private string prenomField;
        private string adressePersonnelleField;
        private string numCNIField;
        private string numCEField;
        private string numCNSSField;
        private string ifuField;
        private string organismeField;
        /// <summary>
        /// Share counts are int, so they hold whole shares only and default to 0 when never set.
        /// </summary>
        private int nbrActionsAcquisesField;
        private int nbrActionsDistribueesField;
        /// <summary>
        /// Prices and amounts are double, held in binary floating point, so decimal figures such as
        /// 0.1 are not stored exactly. Each defaults to 0.
        /// </summary>
        private double prixAcquisitionField;
        private double valeurActionAttributionField;
        private double valeurActionLeveeOptionField;
        private double mtAbondementField;
        private int nbrActionsCedeesField;
        private double complementSalaireField;
        /// <summary>
        /// Date fields are non-nullable DateTime, so a date never set holds DateTime.MinValue and
        /// is still written out like any other date.
        /// </summary>
        private DateTime dateAttributionField;
        private DateTime dateLeveOptionField;
        private DateTime dateCessionField;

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

        public string organisme
        {
            get
            {
                return organismeField;
            }
            set
            {
                organismeField = value;
            }
        }

        /// <summary>
        /// Count of shares acquired, kept apart from the distributed and ceded counts. No property
        /// ties the three counts together.
        /// </summary>
        public int nbrActionsAcquises
        {
            get
            {
                return nbrActionsAcquisesField;
            }
            set
            {
                nbrActionsAcquisesField = value;
            }
        }

        public int nbrActionsDistribuees
        {
            get
            {
                return nbrActionsDistribueesField;
            }
            set
            {
                nbrActionsDistribueesField = value;
            }
        }

        public double prixAcquisition
        {
            get
            {
                return prixAcquisitionField;
            }
            set
            {
                prixAcquisitionField = value;
            }
        }

        public double valeurActionAttribution
        {
            get
            {
                return valeurActionAttributionField;
            }
            set
            {
                valeurActionAttributionField = value;
            }
        }

        public double valeurActionLeveeOption
        {
            get
            {
                return valeurActionLeveeOptionField;
            }
            set
            {
                valeurActionLeveeOptionField = value;
            }
        }

        public double mtAbondement
        {
            get
            {
                return mtAbondementField;
            }
            set
            {
                mtAbondementField = value;
            }
        }

        public int nbrActionsCedees
        {
            get
            {
                return nbrActionsCedeesField;
            }
            set
            {
                nbrActionsCedeesField = value;
            }
        }

        public double complementSalaire
        {
            get
            {
                return complementSalaireField;
            }
            set
            {
                complementSalaireField = value;
            }
        }

        /// <summary>
        /// DataType date makes XmlSerializer write only the calendar date as yyyy-MM-dd and drop
        /// the time of day.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime dateAttribution
        {
            get
            {
                return dateAttributionField;
            }
            set
            {
                dateAttributionField = value;
            }
        }

        /// <summary>
        /// Same date-only output as dateAttribution. An unset value is written as the minimum
        /// DateTime date.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime dateLeveOption
        {
            get
            {
                return dateLeveOptionField;
            }
            set
            {
                dateLeveOptionField = value;
            }
        }

        /// <summary>
        /// Same date-only output as dateAttribution. An unset value is written as the minimum
        /// DateTime date.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime dateCession
        {
            get
            {
                return dateCessionField;
            }
            set
            {
                dateCessionField = value;
            }
        }
    }
}
