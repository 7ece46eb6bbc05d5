using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace SimpleEdi.Model.Simplifie2017
{
    /// <summary>
    /// Root of the simplified tax return, built like the full one: the header and one
    /// ValeursTableau per table sheet of the template.
    /// </summary>
    [XmlRoot("Liasse", Namespace = "", IsNullable = false)]
    public class Liasse
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string identifiantFiscal { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime exerciceFiscalDu { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "date")]
        public System.DateTime exerciceFiscalAu { get; set; }

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("ValeursTableau", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<ValeursTableau> groupeValeursTableau { get; set; }
    }

    public class ValeursTableau
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public Tableau tableau { get; set; }

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("ValeurCellule", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public List<ValeurCellule> groupeValeurs { get; set; }
    }

    public class Tableau
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string id { get; set; }
    }

    public class Cellule
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public CodeEdi codeEdi { get; set; }
    }

    /// <summary>
    /// An EDI code, written as the element's text: &lt;codeEdi&gt;code&lt;/codeEdi&gt;.
    /// </summary>
    public class CodeEdi
    {
        [XmlText]
        public string code { get; set; }
    }
}
