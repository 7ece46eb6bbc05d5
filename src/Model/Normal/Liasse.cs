using System.Xml.Schema;
using System.Xml.Serialization;

namespace SimpleEdi.Model.Normal
{
    /// <summary>
    /// Root of the full tax return: the header read from PagePrincipale and one ValeursTableau per
    /// table sheet of the template.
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

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public groupeValeursTableau groupeValeursTableau { get; set; }
    }

    /// <summary>
    /// The table a group of values belongs to, by its id.
    /// </summary>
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

    public class ExtraFieldValeur
    {
    }
}
