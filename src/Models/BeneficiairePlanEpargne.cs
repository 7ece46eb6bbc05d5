/*
 * Holds one savings-plan beneficiary as plain get/set pairs over private fields: identity strings,
 * a Commune reference, the plan number, a duration, an opening date and two amounts. No property
 * validates or converts its value. Only the opening date is marked date-only for XML output.
 */
namespace SimpleEdi.Models
{
    using System;
    using System.Xml.Serialization;

    public class BeneficiairePlanEpargne
    {
        private string nomField;
        private string prenomField;
        private string adressePersonnelleField;
        private string numCNIField;
        private string numCEField;
        /// <summary>
        /// Reference to a Commune object, null until set. With XmlSerializer a null here produces
        /// no element.
        /// </summary>
        private Commune communeField;
        private string numPlanField;
        /// <summary>
        /// Whole number with no range check, and it defaults to 0.
        /// </summary>
        private int dureeField;
        /// <summary>
        /// Non-nullable DateTime, so a date never set is DateTime.MinValue rather than absent.
        /// </summary>
        private DateTime dateOuvertureField;
        private double mtAbondementField;
        private double mtAnuuelRevenuSalarialField;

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

        public Commune commune
        {
            get
            {
                return communeField;
            }
            set
            {
                communeField = value;
            }
        }

        public string numPlan
        {
            get
            {
                return numPlanField;
            }
            set
            {
                numPlanField = value;
            }
        }

        public int duree
        {
            get
            {
                return dureeField;
            }
            set
            {
                dureeField = value;
            }
        }

        /// <summary>
        /// DataType date makes XmlSerializer write only yyyy-MM-dd and drop the time of day.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime dateOuverture
        {
            get
            {
                return dateOuvertureField;
            }
            set
            {
                dateOuvertureField = value;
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

        /// <summary>
        /// Amount kept as a double under the property name as it stands, defaulting to 0.
        /// </summary>
        public double mtAnuuelRevenuSalarial
        {
            get
            {
                return mtAnuuelRevenuSalarialField;
            }
            set
            {
                mtAnuuelRevenuSalarialField = value;
            }
        }
    }
}
