/*
 * Carries one ExtraFieldCode that XML serialization writes as an unqualified code element.
 */
using System.Xml.Serialization;
using SimpleEdi.Model.Simplifie;

namespace SimpleEdi.Model.Normal
{
    public class ExtraField
    {
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ExtraFieldCode code { get; set; }
    }
}
