namespace SimpleEdi.Model {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DeclarationReleveRetenueSource {
        
        [System.Xml.Serialization.XmlElementAttribute("identifiantFiscal")]
        public string IdentifiantFiscal { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("annee")]
        public int Annee { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("periode")]
        public int Periode { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("regime")]
        public int Regime { get; set; }
        
        [System.Xml.Serialization.XmlArrayAttribute("releveRetenuSources")]
        [System.Xml.Serialization.XmlArrayItemAttribute("rrs", IsNullable=false)]
        public System.Collections.Generic.List<ReleveRetenuSourcesRrs> ReleveRetenuSources { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ReleveRetenuSourcesRrs {
        
        [System.Xml.Serialization.XmlElementAttribute("refTypClt")]
        public int RefTypClt { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("refNatOpt")]
        public int RefNatOpt { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("numFacture")]
        public string NumFacture { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("dateOperation", DataType="date")]
        public System.DateTime DateOperation { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("datePaiement", DataType="date")]
        public System.DateTime DatePaiement { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("montantHt")]
        public double MontantHt { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("tauxTva")]
        public CTauxTvaType TauxTva { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("tauxRetenu")]
        public CTauxRetenuType TauxRetenu { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("refF")]
        public RefF RefF { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class RefF {
        
        [System.Xml.Serialization.XmlElementAttribute("if")]
        public string IF { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("nom")]
        public string Nom { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("ice")]
        public string Ice { get; set; }
    }
}
