

[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public enum mois {
    
    [System.Xml.Serialization.XmlEnumAttribute("1")]
    Janvier,
    
    [System.Xml.Serialization.XmlEnumAttribute("2")]
    Feverier,
    
    [System.Xml.Serialization.XmlEnumAttribute("3")]
    Mars,
    
    [System.Xml.Serialization.XmlEnumAttribute("4")]
    Avril,
    
    [System.Xml.Serialization.XmlEnumAttribute("5")]
    Mai,
    
    [System.Xml.Serialization.XmlEnumAttribute("6")]
    Juin,
    
    [System.Xml.Serialization.XmlEnumAttribute("7")]
    Juillet,
    
    [System.Xml.Serialization.XmlEnumAttribute("8")]
    Aout,
    
    [System.Xml.Serialization.XmlEnumAttribute("9")]
    Septembre,
    
    [System.Xml.Serialization.XmlEnumAttribute("10")]
    Octobre,
    
    [System.Xml.Serialization.XmlEnumAttribute("11")]
    Novembre,
    
    [System.Xml.Serialization.XmlEnumAttribute("12")]
    Decembre,
}
