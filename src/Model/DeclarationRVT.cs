/*
 * XML shapes of the declaration of fees paid to third parties, for XmlSerializer. The root holds
 * the taxpayer's identifier, the fiscal year and a list of allocated sums, each with its amounts
 * and its beneficiary. Property names are written as element names.
 */
namespace SimpleEdi.Model {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Root of the declaration of fees paid to third parties, written without a namespace.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DeclarationRVT {
        
        public string identifiantFiscal { get; set; }
        
        /// <summary>
        /// Written as an xs:date with no time part. An unset value gives 0001-01-01 because the
        /// property cannot be null.
        /// </summary>
        [XmlElementAttribute(DataType="date")]
        public System.DateTime exerciceFiscalDu { get; set; }
        
        [XmlElementAttribute(DataType="date")]
        public System.DateTime exerciceFiscalAu { get; set; }
        
        /// <summary>
        /// Written as a sommesAllouees element that wraps one SommeAllouee per item; null items are
        /// skipped.
        /// </summary>
        [XmlArrayItemAttribute("SommeAllouee", IsNullable=false)]
        public List<SommeAllouee> sommesAllouees { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class SommeAllouee {
        
        public double honoraires { get; set; }
        
        public double commissions { get; set; }
        
        public double rabais { get; set; }
        
        /// <summary>
        /// Uses the same element name as the non-resident beneficiary, but with this class's
        /// children: nationalite, profession, numeroTP and numCNSS in place of pays and
        /// adresseMaroc.
        /// </summary>
        public beneficiaire beneficiaire { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class beneficiaire {
        
        public string raisonSociale { get; set; }
        
        public string adresse { get; set; }
        
        public string ville { get; set; }
        
        public string nationalite { get; set; }
        
        public string profession { get; set; }
        
        public string identifiantFiscal { get; set; }
        
        public string numeroTP { get; set; }
        
        public string numCNSS { get; set; }
    }
}
