/*
 * Two shapes of a PersonnelExonere record for XmlSerializer. PersonnelExonere5725 adds
 * dateNaissance and datePerteEmploi, and it places periode last rather than after ifu.
 * XmlSerializer writes elements in the order the properties are declared, so moving a property
 * changes the element order in the output.
 */
namespace SimpleEdi.Models
{
    public class PersonnelExonere5725
    {
        public string nom { get; set; }
        public string prenom { get; set; }
        public string adressePersonnelle { get; set; }
        public string numCNI { get; set; }
        public string numCE { get; set; }
        public string numCNSS { get; set; }
        public string ifu { get; set; }
        /// <summary>
        /// Each date is written as an xs:date with no time. None of them can be null, so a date
        /// left unset is written as 0001-01-01.
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dateRecrutement { get; set; }
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dateNaissance { get; set; }
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime datePerteEmploi { get; set; }
        /// <summary>
        /// The amounts are independent properties. Nothing here derives the taxable or net amounts
        /// from the others, so the caller must set each one.
        /// </summary>
        public double mtBrutTraitementSalaire { get; set; }
        public double mtIndemniteArgentNature { get; set; }
        public double mtIndemniteFraisPro { get; set; }
        public double mtRevenuBrutImposable { get; set; }
        public double mtRetenuesOperees { get; set; }
        public double mtRevenuNetImposable { get; set; }
        /// <summary>
        /// Declared after the amounts here, whereas PersonnelExonere declares periode right after
        /// ifu.
        /// </summary>
        public int periode { get; set; }
    }

    public class PersonnelExonere
    {
        public string nom { get; set; }
        public string prenom { get; set; }
        public string adressePersonnelle { get; set; }
        public string numCNI { get; set; }
        public string numCE { get; set; }
        public string numCNSS { get; set; }
        public string ifu { get; set; }
        public int periode { get; set; }
        [System.Xml.Serialization.XmlElement(DataType = "date")]
        public System.DateTime dateRecrutement { get; set; }
        public double mtBrutTraitementSalaire { get; set; }
        public double mtIndemniteArgentNature { get; set; }
        public double mtIndemniteFraisPro { get; set; }
        public double mtRevenuBrutImposable { get; set; }
        public double mtRetenuesOperees { get; set; }
        public double mtRevenuNetImposable { get; set; }
    }
}
