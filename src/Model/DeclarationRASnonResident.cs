/*
 * XML shapes of the declaration of fees paid to non-residents, for XmlSerializer. The root holds
 * the fiscal year, a list of remunerations and a list of withholdings paid, plus two totals. Each
 * remuneration carries its beneficiary, its gross products and an applicable rate given by id.
 * Each property's name is written as its element name, so renaming a property changes the XML
 * produced.
 */
namespace SimpleEdi.Model {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Root of the declaration of fees paid to non-residents, written without a namespace.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DeclarationRASnonResident {
        
        public string identifiantFiscal { get; set; }
        
        /// <summary>
        /// DataType date writes only the day, as yyyy-MM-dd. The property cannot be null, so a
        /// bound left unset is written as 0001-01-01.
        /// </summary>
        [XmlElementAttribute(DataType="date")]
        public System.DateTime exerciceFiscalDu { get; set; }
        
        [XmlElementAttribute(DataType="date")]
        public System.DateTime exerciceFiscalAu { get; set; }
        
        /// <summary>
        /// Written as a remunerations element that wraps one Remuneration element per item; null
        /// items are not written.
        /// </summary>
        [XmlArrayItemAttribute("Remuneration", IsNullable=false)]
        public List<Remuneration> remunerations { get; set; }
        
        [XmlArrayItemAttribute("RetenueVersee", IsNullable=false)]
        public List<RetenueVersee> retenuesVersees { get; set; }
        
        /// <summary>
        /// Nothing here adds up the remunerations or the withholdings, so the caller must set both
        /// totals. Doubles are written with a dot as the decimal separator, whatever the machine's
        /// culture.
        /// </summary>
        public double montantTotalRemuneration { get; set; }
        
        public double montantRetenues { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class Remuneration {
        
        /// <summary>
        /// Written as a beneficiaire element whose children come from beneficiairer. The
        /// third-party declaration uses the same element name with a different set of children.
        /// </summary>
        public beneficiairer beneficiaire { get; set; }
        
        public string convention { get; set; }
        
        /// <summary>
        /// Each gross product is written as a ProduitBrutPercu element that holds only its id.
        /// </summary>
        [XmlArrayItemAttribute("ProduitBrutPercu", IsNullable=false)]
        public List<ProduitBrutPercu> produitsBrutsPercus { get; set; }
        
        public double montantBrutRemuneration { get; set; }
        
        /// <summary>
        /// The rate is referenced only by its id, written as tauxApplicable containing an id
        /// element.
        /// </summary>
        public tauxApplicable tauxApplicable { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class beneficiairer {
        
        public string raisonSociale { get; set; }
        
        public string adresse { get; set; }
        
        public string ville { get; set; }
        
        public string pays { get; set; }
        
        public string adresseMaroc { get; set; }
        
        public string identifiantFiscal { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class ProduitBrutPercu {
        
        public int id { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class tauxApplicable {
        
        public int id { get; set; }
    }

    [System.SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType=true)]
    public class RetenueVersee {
        
        public mois mois { get; set; }
        
        /// <summary>
        /// As with the fiscal year bounds, only the day is written, and an unset value gives
        /// 0001-01-01.
        /// </summary>
        [XmlElementAttribute(DataType="date")]
        public System.DateTime dateVersement { get; set; }
        
        public string numQuittance { get; set; }
        
        /// <summary>
        /// The three amounts are kept apart; no sum of them is computed here.
        /// </summary>
        public double montantPrincipal { get; set; }
        
        public double montantMajoration { get; set; }
        
        public double montantPenalite { get; set; }
    }
}
