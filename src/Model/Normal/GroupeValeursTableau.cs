/*
 * Models table data for XML: a groupeValeursTableau holds ValeursTableau entries, and each entry
 * pairs one Tableau with its list of cell values and its list of ExtraFieldValeur items. The
 * XmlSerializer attributes set the element names and keep every element unqualified, that is,
 * written without a namespace prefix.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SimpleEdi.Model.Normal
{
    public class groupeValeursTableau
    {
        /// <summary>
        /// Because there is no wrapper, each array item is written directly as a ValeursTableau
        /// child element, and a null array writes nothing.
        /// </summary>
        [XmlElement("ValeursTableau", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ValeursTableau[] ValeursTableau { get; set; }
    }

    public class ValeursTableau
    {
        private Tableau tableauField;

        /// <summary>
        /// Stays null until it is set, since nothing initializes it. It is written as a
        /// groupeValeurs wrapper with ValeurCellule children, and IsNullable=false skips null
        /// entries instead of writing nil elements.
        /// </summary>
        private List<ValeurCellule> groupeValeursField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Tableau tableau
        {
            get
            {
                return this.tableauField;
            }
            set
            {
                this.tableauField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ValeurCellule", typeof(ValeurCellule), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<ValeurCellule> groupeValeurs
        {
            get
            {
                return this.groupeValeursField;
            }
            set
            {
                this.groupeValeursField = value;
            }
        }

        /// <remarks/>
        [XmlArray(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [XmlArrayItem("ExtraFieldValeur", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<ExtraFieldValeur> extraFieldvaleurs { get; set; }
    }
}
