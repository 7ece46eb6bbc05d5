/*
 * Holds one permanent-staff record for XML output: identity strings, salary figures, deductions, a
 * sports flag, two optional dates, two code references and a list of exempt elements. Most members
 * are plain get/set pairs with no checks, so totals such as mtRevenuNetImposable are whatever the
 * caller stores, not sums of the other fields. The two optional dates use paired properties. An
 * XmlIgnore DateTime? one holds the value, and a string one named after the XML element formats it
 * as yyyy-MM-dd, or as an empty string when no date is set.
 */
namespace SimpleEdi.Models
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class PersonnelPermanent
    {
        private string nomField;
        private string prenomField;
        private string adressePersonnelleField;
        private string numCNIField;
        private string numCEField;
        private string numPPRField;
        private string numCNSSField;
        private string ifuField;
        /// <summary>
        /// Money fields are doubles defaulting to 0, held in binary floating point, so decimal
        /// amounts may not be stored exactly.
        /// </summary>
        private double salaireBaseAnnuelField;
        private double mtBrutTraitementSalaireField;
        /// <summary>
        /// Whole number with no range check, and it defaults to 0.
        /// </summary>
        private int periodeField;
        private double mtExonereField;
        private double mtEcheancesField;
        /// <summary>
        /// Count held as an int with no bound, defaulting to 0.
        /// </summary>
        private int nbrReductionsField;
        private double mtIndemniteField;
        private double mtAvantagesField;
        private double mtRevenuBrutImposableField;
        private double mtFraisProfessField;
        private double mtCotisationAssurField;
        private double mtAutresRetenuesField;
        private double mtRevenuNetImposableField;
        private double mtTotalDeductionField;
        private double irPreleveField;
        /// <summary>
        /// Defaults to false. XmlSerializer writes a bool as true or false.
        /// </summary>
        private bool casSportifField;
        private string numMatriculeField;
        /// <summary>
        /// Nullable so that a missing date can stay absent instead of falling back to
        /// DateTime.MinValue. Only the Edit properties set these fields.
        /// </summary>
        private DateTime? datePermisField;
        private DateTime? dateAutorisationField;
        /// <summary>
        /// Reference objects carrying a code string, null until set. With XmlSerializer a null
        /// reference produces no element.
        /// </summary>
        private RefSituationFamiliale refSituationFamilialeField;
        private RefTaux refTauxField;
        /// <summary>
        /// Null until set. XmlSerializer omits a null list, while a non-null list, even an empty
        /// one, produces a wrapping listElementsExonere element with one child per item.
        /// </summary>
        private List<ElementExonerePP> listElementsExonereField;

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

        public string numPPR
        {
            get
            {
                return numPPRField;
            }
            set
            {
                numPPRField = value;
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

        public double salaireBaseAnnuel
        {
            get
            {
                return salaireBaseAnnuelField;
            }
            set
            {
                salaireBaseAnnuelField = value;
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

        public double mtExonere
        {
            get
            {
                return mtExonereField;
            }
            set
            {
                mtExonereField = value;
            }
        }

        public double mtEcheances
        {
            get
            {
                return mtEcheancesField;
            }
            set
            {
                mtEcheancesField = value;
            }
        }

        public int nbrReductions
        {
            get
            {
                return nbrReductionsField;
            }
            set
            {
                nbrReductionsField = value;
            }
        }

        public double mtIndemnite
        {
            get
            {
                return mtIndemniteField;
            }
            set
            {
                mtIndemniteField = value;
            }
        }

        public double mtAvantages
        {
            get
            {
                return mtAvantagesField;
            }
            set
            {
                mtAvantagesField = value;
            }
        }

        public double mtRevenuBrutImposable
        {
            get
            {
                return mtRevenuBrutImposableField;
            }
            set
            {
                mtRevenuBrutImposableField = value;
            }
        }

        public double mtFraisProfess
        {
            get
            {
                return mtFraisProfessField;
            }
            set
            {
                mtFraisProfessField = value;
            }
        }

        public double mtCotisationAssur
        {
            get
            {
                return mtCotisationAssurField;
            }
            set
            {
                mtCotisationAssurField = value;
            }
        }

        public double mtAutresRetenues
        {
            get
            {
                return mtAutresRetenuesField;
            }
            set
            {
                mtAutresRetenuesField = value;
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

        public double mtTotalDeduction
        {
            get
            {
                return mtTotalDeductionField;
            }
            set
            {
                mtTotalDeductionField = value;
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

        public bool casSportif
        {
            get
            {
                return casSportifField;
            }
            set
            {
                casSportifField = value;
            }
        }

        public string numMatricule
        {
            get
            {
                return numMatriculeField;
            }
            set
            {
                numMatriculeField = value;
            }
        }

        /// <summary>
        /// Code-side accessor for the permit date. XmlIgnore keeps it out of the XML, so only
        /// datePermis produces the element.
        /// </summary>
        [XmlIgnore]
        public DateTime? datePermisEdit
        {
            get
            {
                return datePermisField;
            }
            set
            {
                datePermisField = value;
            }
        }

        /// <summary>
        /// Output form of the permit date, written under the element name datePermis.
        /// </summary>
        [XmlElement("datePermis")]
        public string datePermis
        {
            get
            {
                // An empty string still produces an empty element, so datePermis is always present
                // in the output, whether or not a date is set.
                return datePermisField.HasValue ? datePermisField.Value.ToString("yyyy-MM-dd") : string.Empty;
            }
            // The setter keeps nothing, so a value read into this property is dropped, and only
            // datePermisEdit changes the stored date.
            set
            {

            }
        }


        /// <summary>
        /// Code-side accessor for the authorisation date, kept out of the XML by XmlIgnore and
        /// exposed to it through dateAutorisation.
        /// </summary>
        [XmlIgnore]
        public DateTime? dateAutorisationedit
        {
            get
            {
                return dateAutorisationField;
            }
            set
            {
                dateAutorisationField = value;
            }
        }

        /// <summary>
        /// Output form of the authorisation date, written under the element name dateAutorisation.
        /// </summary>
        [XmlElement("dateAutorisation")]
        public string dateAutorisation
        {
            get
            {
                // With no date the element is written empty rather than left out.
                return dateAutorisationField.HasValue ? dateAutorisationField.Value.ToString("yyyy-MM-dd") : string.Empty;
            }
            // The setter keeps nothing, so the stored date changes only through
            // dateAutorisationedit.
            set
            {

            }
        }

        public RefSituationFamiliale refSituationFamiliale
        {
            get
            {
                return refSituationFamilialeField;
            }
            set
            {
                refSituationFamilialeField = value;
            }
        }

        public RefTaux refTaux
        {
            get
            {
                return refTauxField;
            }
            set
            {
                refTauxField = value;
            }
        }

        /// <summary>
        /// The caller creates and fills this list, since the class never allocates one.
        /// </summary>
        public List<ElementExonerePP> listElementsExonere
        {
            get
            {
                return listElementsExonereField;
            }
            set
            {
                listElementsExonereField = value;
            }
        }
    }

    /// <summary>
    /// Wraps a single code string so that it is written as a nested element.
    /// </summary>
    public class RefSituationFamiliale
    {
        private string codeField;

        public string code
        {
            get
            {
                return codeField;
            }
            set
            {
                codeField = value;
            }
        }
    }

    /// <summary>
    /// Wraps a single code string so that it is written as a nested element.
    /// </summary>
    public class RefTaux
    {
        private string codeField;

        public string code
        {
            get
            {
                return codeField;
            }
            set
            {
                codeField = value;
            }
        }
    }
}
