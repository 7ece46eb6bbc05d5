/*
 * Maps a deduction statement to XML. A header with an identifier and optional year, period and
 * regime is followed by a list of rd entries, and each entry nests a party reference, a payment
 * mode and two dates written as text.
 */
namespace SimpleEdi.Model {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System;
    using System.Globalization;

    public class DeclarationReleveDeduction
    {
        [XmlElement("identifiantFiscal")]
        public string IdentifiantFiscal { get; set; }

        [XmlElement("annee")]
        public int? Annee { get; set; }

        [XmlElement("periode")]
        public int? Periode { get; set; }

        [XmlElement("regime")]
        public int? Regime { get; set; }

        /// <summary>
        /// It starts as an empty list, so entries can be added without creating the list first.
        /// </summary>
        [XmlArray("releveDeductions")]
        [XmlArrayItem("rd")]
        public List<rd> releveDeductions { get; set; } = new List<rd>();
    }
    public class rd
    {
        /// <summary>
        /// Order fixes the element sequence from ord to dfac; once any member of a type sets Order,
        /// XmlSerializer requires every serialized member to set it, so a new member needs an Order
        /// as well.
        /// </summary>
        [XmlElement("ord", Order = 1)]
        public int Ordre { get; set; }

        [XmlElement("num", Order = 2)]
        public string Numero { get; set; }

        [XmlElement("des", Order = 3)]
        public string Designation { get; set; }

        [XmlElement("mht", Order = 4)]
        public double Montant { get; set; }

        [XmlElement("tva", Order = 5)]
        public double Tva { get; set; }

        [XmlElement("ttc", Order = 6)]
        public double TTC { get; set; }

        [XmlElement("refF", Order = 7)]
        public Fournisseurd Fournisseur { get; set; } = new Fournisseurd();

        [XmlElement("tx", Order = 8)]
        public double Taux_Tva { get; set; }

        /// <summary>
        /// A public field rather than a property, yet still written as prorata, because
        /// XmlSerializer also serializes public fields.
        /// </summary>
        [XmlElement("prorata", Order = 9)]
        public double Prorata;

        [XmlElement("mp", Order = 10)]
        public mode_paiment mode_paiment { get; set; } = new mode_paiment();

        /// <summary>
        /// Writes _Date_Paiment as yyyy-MM-dd in the invariant culture, so month 3 and day 5 print
        /// as 03 and 05 and the time is dropped; the empty setter lets XmlSerializer treat the
        /// property as read/write, and any value read back is discarded.
        /// </summary>
        [XmlElement("dpai", Order = 11)]
        public string date_Paiment
        {
            get
            {
                return _Date_Paiment.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            set { }
        }

        [XmlElement("dfac", Order = 12)]
        public string date
        {
            get
            {
                return _Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            set { }
        }

        /// <summary>
        /// Hidden from XML; the two string properties above are its serialized form, and unset
        /// values print as year 0001.
        /// </summary>
        [XmlIgnore]
        public  DateTime _Date { get; set; }

        [XmlIgnore]
        public  DateTime _Date_Paiment { get; set; }
    }
    public class Fournisseurd
    {
        [XmlElement("if")]
        public string IdentifiantFiscale { get; set; }

        [XmlElement("nom")]
        public string Nom { get; set; }

        [XmlElement("ice")]
        public string ICE { get; set; }
    }
    /// <summary>
    /// ID is a nullable int, so a payment mode can be left without a value.
    /// </summary>
    public class mode_paiment
    {
        [XmlElement("id")]
        public int? ID { get; set; }
    }
}
