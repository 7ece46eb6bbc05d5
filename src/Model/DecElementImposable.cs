/*
 * Maps a tax declaration to XML for XmlSerializer. The root holds an identifier, a fiscal period,
 * a year, three strings and three lists, and each list is written as a wrapper element holding one
 * element per item. Items in turn nest small classes that each carry one code string, written as a
 * child element named code. No member has logic, so the XML shape comes only from attributes and
 * property names. Renaming a property that has no explicit XmlElement name changes the element it
 * writes and reads.
 */
using System;
using System.Collections.Generic;

namespace SimpleEdi.Model {

    /// <summary>
    /// SerializableAttribute has no effect on XmlSerializer; XmlRoot with an empty namespace keeps
    /// the root element unqualified when this class is the document root.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DecElementImposable {
        
        [System.Xml.Serialization.XmlElementAttribute("identifiantFiscal")]
        public string identifiantFiscal { get; set; }
        
        /// <summary>
        /// DataType date writes only the calendar part as yyyy-MM-dd and drops the time of day; an
        /// unset DateTime is still written, as year 0001, because the type cannot be null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public DateTime exerciceFiscalDu { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public DateTime exerciceFiscalAu { get; set; }
        
        /// <summary>
        /// An int is always written, so an unset year appears as 0 instead of being left out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("annee")]
        public int annee { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("numTPLocaleDec")]
        public string numTPLocaleDec { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("numTSCLocaleDec")]
        public string numTSCLocaleDec { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("adressLocaleDec")]
        public string adressLocaleDec { get; set; }
        
        /// <summary>
        /// A null list omits the wrapper element entirely, while an empty list writes an empty
        /// wrapper; IsNullable=false makes null items be skipped instead of being written as nil
        /// elements.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute("listAcquisitionOuLocationTerrain")]
        [System.Xml.Serialization.XmlArrayItemAttribute("AcquisitionOuLocationTerrain", IsNullable=false)]
        public List<AcquisitionOuLocationTerrain> listAcquisitionOuLocationTerrain { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("listAcquisitionOuLocationMateriel")]
        [System.Xml.Serialization.XmlArrayItemAttribute("AcquisitionOuLocationMateriel", IsNullable=false)]
        public List<AcquisitionOuLocationMateriel> listAcquisitionOuLocationMateriel { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("listRetraits")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Retraits", IsNullable=false)]
        public List<Retraits> listRetraits { get; set; }
    }

    /// <summary>
    /// None of these members has an explicit element name, so each element is named exactly after
    /// its property, for example designationRetrait for a property whose type has the same name.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Retraits {
        
        /// <summary>
        /// Written as a designationRetrait element with a single code child; when the reference is
        /// null, the element is left out.
        /// </summary>
        public designationRetrait designationRetrait { get; set; }
        
        public natureOperationRetrait natureOperationRetrait { get; set; }
        
        public string numTF { get; set; }
        
        public string numTSC { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dateAcquisition { get; set; }
        
        /// <summary>
        /// Date only, like dateAcquisition; the time of day is not kept across a round trip.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dateRetrait { get; set; }
        
        /// <summary>
        /// XmlSerializer writes doubles through XmlConvert, so the decimal separator is a point
        /// whatever the machine culture.
        /// </summary>
        public double prixAcquisition { get; set; }
        
        public double prixCession { get; set; }
    }

    /// <summary>
    /// Each wrapper of this kind holds one string written as a child named code; XmlRoot matters
    /// only when the class is serialized alone, since a nested element takes its name from the
    /// property that refers to it.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class designationRetrait {
        
        [System.Xml.Serialization.XmlElementAttribute("code")]
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class natureOperationRetrait {
        
        [System.Xml.Serialization.XmlElementAttribute("code")]
        public string Code { get; set; }
    }

    /// <summary>
    /// Unlike the other wrappers, its member has no XmlElement name, so the child element is named
    /// code directly from the property name.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class commune {
        
        public string code { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class refEtatAcquision {
        
        [System.Xml.Serialization.XmlElementAttribute("code")]
        public string Code { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class refDesignationMat {
        
        [System.Xml.Serialization.XmlElementAttribute("code")]
        public string Code { get; set; }
    }

    /// <summary>
    /// One land or building line of TAB01, members in the order the import fills them.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class AcquisitionOuLocationTerrain {
        
        /// <summary>
        /// The element and its type share the name refNatureAcquision, and the code inside is
        /// written as a code child.
        /// </summary>
        public refNatureAcquision refNatureAcquision { get; set; }
        
        /// <summary>
        /// Written as a plain integer, not as an XML boolean.
        /// </summary>
        public int estImmatricule { get; set; }
        
        public string numTSC { get; set; }
        
        public string numTF { get; set; }
        
        public string consistance { get; set; }
        
        /// <summary>
        /// A double, so the area is written with a point as decimal separator.
        /// </summary>
        public double superficie { get; set; }
        
        public refStatutPatrimonial refStatutPatrimonial { get; set; }
        
        public double prixAcquision { get; set; }
        
        /// <summary>
        /// Date only; an unset value still serializes as year 0001.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dateAcquisition { get; set; }
    }

    /// <summary>
    /// One equipment line of TAB02, members in the order the import fills them.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class AcquisitionOuLocationMateriel {
        
        /// <summary>
        /// Two code wrappers followed by the status wrapper; any of them left null is left out of
        /// the output.
        /// </summary>
        public refDesignationMat refDesignationMat { get; set; }
        
        public refEtatAcquision refEtatAcquision { get; set; }
        
        public refStatutPatrimonial refStatutPatrimonial { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dateAcquisition { get; set; }
        
        /// <summary>
        /// Date only, and, like dateAcquisition, it is written as year 0001 when left unset.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dateMiseEnService { get; set; }
        
        public double prixAcquisition { get; set; }
    }

    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class refNatureAcquision {
        
        [System.Xml.Serialization.XmlElementAttribute("code")]
        public string Code { get; set; }
    }

    /// <summary>
    /// Used by both the land and the equipment lines, so changing it alters the item shape of both
    /// lists.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class refStatutPatrimonial {
        
        [System.Xml.Serialization.XmlElementAttribute("code")]
        public string Code { get; set; }
    }
}
