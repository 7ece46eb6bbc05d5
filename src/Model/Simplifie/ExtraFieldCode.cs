using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace SimpleEdi.Model.Simplifie
{
    [GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(AnonymousType = true)]
    public enum ExtraFieldCode
    {
        [XmlEnum("70")]
        Item70,
        [XmlEnum("53")]
        Item53,
        [XmlEnum("71")]
        Item71,
        [XmlEnum("72")]
        Item72,
        [XmlEnum("18")]
        Item18,
        [XmlEnum("22")]
        Item22,
        [XmlEnum("50")]
        Item50,
        [XmlEnum("51")]
        Item51,
        [XmlEnum("52")]
        Item52,
        [XmlEnum("54")]
        Item54,
        [XmlEnum("55")]
        Item55
    }
}
