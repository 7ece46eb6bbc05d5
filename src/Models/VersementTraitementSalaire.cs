/*
 * Describes one monthly salary-tax remittance: the month, the total paid, the date of the last
 * payment and a list of payment details. Each detail holds a reference, amounts, a payment date, a
 * payment-method code and a receipt number. No member checks that totalVersement matches the
 * details' totals.
 */
namespace SimpleEdi.Models
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class VersementTraitementSalaire
    {
        /// <summary>
        /// Whole number with no range check, so nothing limits it to the months of a year.
        /// </summary>
        private int moisField;
        private double totalVersementField;
        /// <summary>
        /// Non-nullable DateTime, so a date never set is DateTime.MinValue.
        /// </summary>
        private DateTime dateDerniereVersmentField;
        private List<DetailPaiementTraitementSalaire> listDetailPaiementField;

        public int mois
        {
            get
            {
                return moisField;
            }
            set
            {
                moisField = value;
            }
        }

        public double totalVersement
        {
            get
            {
                return totalVersementField;
            }
            set
            {
                totalVersementField = value;
            }
        }

        /// <summary>
        /// DataType date makes XmlSerializer write only yyyy-MM-dd and drop the time of day.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime dateDerniereVersment
        {
            get
            {
                return dateDerniereVersmentField;
            }
            set
            {
                dateDerniereVersmentField = value;
            }
        }

        /// <summary>
        /// Null until the caller assigns a list. XmlSerializer omits a null list and writes one
        /// child element per detail otherwise.
        /// </summary>
        public List<DetailPaiementTraitementSalaire> listDetailPaiement
        {
            get
            {
                return listDetailPaiementField;
            }
            set
            {
                listDetailPaiementField = value;
            }
        }
    }

    public class DetailPaiementTraitementSalaire
    {
        public string reference { get; set; }
        /// <summary>
        /// Stored independently of principal, penalite and majorations, since nothing here sums
        /// them.
        /// </summary>
        public double totalVerse { get; set; }
        public double principal { get; set; }
        public double penalite { get; set; }
        public double majorations { get; set; }
        /// <summary>
        /// Date-only output, like dateDerniereVersment.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime dateVersement { get; set; }
        /// <summary>
        /// Payment method wrapped as an object with a code, written as a nested element and omitted
        /// when null.
        /// </summary>
        public RefMoyenPaiement refMoyenPaiement { get; set; }
        public string numQuittance { get; set; }
    }

    public class RefMoyenPaiement
    {
        public string code { get; set; }
    }
}
