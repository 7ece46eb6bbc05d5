/*
 * Holds one salary declaration for XML serialization: the declarant's identity and contact fields,
 * the fiscal period, staff counts, money totals and one list per kind of recipient or payment.
 * Every member is an auto-property with no logic, so totals and counts are stored exactly as
 * assigned, and nothing here derives them from the lists. The period dates are written as xs:date,
 * so any time of day is dropped, and the int, double and DateTime members are always written, even
 * when zero.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SimpleEdi.Models
{
    public class TraitementEtSalaire
    {
        /// <summary>
        /// These strings have no format checks, and a null value leaves its element out of the XML.
        /// </summary>
        public string identifiantFiscal { get; set; }

        public string nom { get; set; }

        public string prenom { get; set; }

        public string raisonSociale { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime exerciceFiscalDu { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime exerciceFiscalAu { get; set; }

        /// <remarks/>
        public int annee { get; set; }

        /// <remarks/>
        public Commune commune { get; set; }

        /// <remarks/>
        public string adresse { get; set; }

        /// <remarks/>
        public string numeroCIN { get; set; }

        /// <remarks/>
        public string numeroCNSS { get; set; }

        /// <remarks/>
        public string numeroCE { get; set; }

        /// <remarks/>
        public string numeroRC { get; set; }

        /// <remarks/>
        public string identifiantTP { get; set; }

        /// <remarks/>
        public string numeroFax { get; set; }

        /// <remarks/>
        public string numeroTelephone { get; set; }

        /// <remarks/>
        public string email { get; set; }

        /// <remarks/>
        public int effectifTotal { get; set; }

        /// <remarks/>
        public int nbrPersoPermanent { get; set; }

        /// <remarks/>
        public int nbrPersoOccasionnel { get; set; }

        /// <remarks/>
        public int nbrStagiaires { get; set; }

        /// <remarks/>
        public double totalMtRevenuBrutImposablePP { get; set; }

        /// <remarks/>
        public double totalMtRevenuNetImposablePP { get; set; }

        /// <remarks/>
        public double totalMtTotalDeductionPP { get; set; }

        /// <remarks/>
        public double totalMtIrPrelevePP { get; set; }

        /// <remarks/>
        public double totalMtBrutSommesPO { get; set; }

        /// <remarks/>
        public double totalIrPrelevePO { get; set; }

        /// <remarks/>
        public double totalMtBrutTraitSalaireSTG { get; set; }

        /// <remarks/>
        public double totalMtBrutIndemnitesSTG { get; set; }

        /// <remarks/>
        public double totalMtRetenuesSTG { get; set; }

        /// <remarks/>
        public double totalMtRevenuNetImpSTG { get; set; }

        /// <remarks/>
        public double totalSommePayeRTS { get; set; }

        /// <remarks/>
        public double totalmtAnuuelRevenuSalarial { get; set; }

        /// <remarks/>
        public double totalmtAbondement { get; set; }

        /// <remarks/>
        public double montantPermanent { get; set; }

        /// <remarks/>
        public double montantOccasionnel { get; set; }

        /// <remarks/>
        public double montantStagiaire { get; set; }

        /// <remarks/>
        public string referenceDeclaration { get; set; }

        /// <summary>
        /// These lists have no attributes, so each one is written as a wrapper element named after
        /// the property, with one child per item.
        /// </summary>
        public List<PersonnelPermanent> listPersonnelPermanent { get; set; }
        public List<PersonnelOccasionnel> listPersonnelOccasionnel { get; set; }
        public List<PersonnelExonere> listPersonnelExonere { get; set; }
        public List<PersonnelExonere5725> listPersonnelExonere5725 { get; set; }
        public List<Stagiaire> listStagiaires { get; set; }
        public List<Beneficiaire> listBeneficiaires { get; set; }
        public List<BeneficiairePlanEpargne> listBeneficiairesPlanEpargne { get; set; }
        /// <summary>
        /// Sets the item element name for this list only, and IsNullable=false skips null entries
        /// instead of emitting nil elements.
        /// </summary>
        [XmlArrayItem("VersementTraitementSalaire", IsNullable = false)]
        public List<VersementTraitementSalaire> listVersements { get; set; }
        /// <summary>
        /// A null list writes no element at all, while an empty list writes an empty wrapper, so
        /// the two can be told apart in the output.
        /// </summary>
        public List<Doctorant> listDoctorants { get; set; }

    }
}
