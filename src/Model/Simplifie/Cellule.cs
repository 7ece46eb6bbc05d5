using System.Xml.Schema;
using System.Xml.Serialization;

namespace SimpleEdi.Model.Simplifie
{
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
