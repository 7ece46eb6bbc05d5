/*
 * Maps a declaration about non-residents to XML. The root carries an identifier, a year, a period
 * and a regime, then two lists, each written as a wrapper element with one child per entry. Every
 * element name is given explicitly in camelCase, so C# property names can change without altering
 * the XML, while editing an attribute string changes the document format. The two item classes
 * share most fields, and the second one adds montantTva.
 */
namespace SimpleEdi.Model {

    /// <summary>
    /// The root name is set explicitly because it differs in case from the class name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute("declarationNonResidents", Namespace="", IsNullable=false)]
    public class DeclarationNonResidents {
        
        [System.Xml.Serialization.XmlElementAttribute("identifiantFiscal")]
        public string IdentifiantFiscal { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("annee")]
        public int Annee { get; set; }
        
        /// <summary>
        /// Period and regime are ints and are always written, so unset values appear as 0.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("periode")]
        public int Periode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("regime")]
        public int Regime { get; set; }
        
        /// <summary>
        /// A null list omits the wrapper; each entry becomes a nonResident element, and null
        /// entries are skipped instead of being written as nil.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute("nonResidents")]
        [System.Xml.Serialization.XmlArrayItemAttribute("nonResident", IsNullable=false)]
        public System.Collections.Generic.List<NonResident> NonResidents { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("nonResidentsRedevances")]
        [System.Xml.Serialization.XmlArrayItemAttribute("nonResidentsRedevance", IsNullable=false)]
        public System.Collections.Generic.List<NonResidentsRedevance> NonResidentsRedevances { get; set; }
    }

    /// <summary>
    /// It has no XmlRoot, so its element name comes only from the array item attribute that refers
    /// to it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class NonResident {
        
        [System.Xml.Serialization.XmlElementAttribute("nomPrenomOuRaisonSociale")]
        public string NomPrenomOuRaisonSociale { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("adresseEtranger")]
        public string AdresseEtranger { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("nIdentificationFiscale")]
        public string NIdentificationFiscale { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("natureOperation")]
        public string NatureOperation { get; set; }
        
        /// <summary>
        /// Date only, as yyyy-MM-dd with the time dropped; an unset value still serializes as year
        /// 0001.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("datePaiement", DataType="date")]
        public System.DateTime DatePaiement { get; set; }
        
        /// <summary>
        /// Base, rate and tax payable are stored independently, and nothing in the class derives
        /// one from the others.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("baseImposableHT")]
        public double BaseImposableHT { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("taux")]
        public double Taux { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("tvaExigible")]
        public double TvaExigible { get; set; }
    }

    /// <summary>
    /// It has the same fields as NonResident except natureOperation, plus an added montantTva.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class NonResidentsRedevance {
        
        [System.Xml.Serialization.XmlElementAttribute("nomPrenomOuRaisonSociale")]
        public string NomPrenomOuRaisonSociale { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("adresseEtranger")]
        public string AdresseEtranger { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("nIdentificationFiscale")]
        public string NIdentificationFiscale { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("datePaiement", DataType="date")]
        public System.DateTime DatePaiement { get; set; }
        
        /// <summary>
        /// A separate stored amount next to tvaExigible; neither value is computed from the other
        /// here.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("montantTva")]
        public double MontantTva { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("baseImposableHT")]
        public double BaseImposableHT { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("taux")]
        public double Taux { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("tvaExigible")]
        public double TvaExigible { get; set; }
    }
}
