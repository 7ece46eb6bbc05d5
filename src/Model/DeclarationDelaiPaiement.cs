namespace SimpleEdi.Model {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class DeclarationDelaiPaiement {
        
        public int identifiantFiscal { get; set; }
        
        public int annee { get; set; }
        
        public DeclarationDelaiPaiementPeriode periode { get; set; }
        
        public DeclarationDelaiPaiementActivite activite { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.Nullable<System.DateTime> dateJugementOuvrProc { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateJugementOuvrProcSpecified {
            get {
                return this.dateJugementOuvrProc.HasValue;
            }
        }
        
        public int chiffreAffaire { get; set; }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("FactureHorsDelai", IsNullable=false)]
        public System.Collections.Generic.List<FactureHorsDelai> listeFacturesHorsDelai { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class FactureHorsDelai {
        
        public string identifiantFiscal { get; set; }
        
        public string numRC { get; set; }
        
        public string adresseSiegeSocial { get; set; }
        
        public string numFacture { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dateEmission { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateEmissionSpecified {
            get {
                return this.dateEmission != System.DateTime.MinValue;
            }
        }
        
        public string natureMarchandise { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.Nullable<System.DateTime> dateLivraisonMarchandise { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateLivraisonMarchandiseSpecified {
            get {
                return this.dateLivraisonMarchandise.HasValue;
            }
        }
        
        public int moisTransaction { get; set; }
        
        public int anneeTransaction { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.Nullable<System.DateTime> dateConstatation { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateConstatationSpecified {
            get {
                return this.dateConstatation.HasValue;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.Nullable<System.DateTime> datePrevuePaiement { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datePrevuePaiementSpecified {
            get {
                return this.datePrevuePaiement.HasValue;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dateConvenuePaiementFacture { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateConvenuePaiementFactureSpecified {
            get {
                return this.dateConvenuePaiementFacture != System.DateTime.MinValue;
            }
        }
        
        public int delaiPaiementSecteurActivite { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.Nullable<System.DateTime> datePrevueSelonDelaiFixeSecteur { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datePrevueSelonDelaiFixeSecteurSpecified {
            get {
                return this.datePrevueSelonDelaiFixeSecteur.HasValue;
            }
        }
        
        public double montantFactureTtc { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool montantFactureTtcSpecified {
            get {
                return montantFactureTtc > 0;
            }
        }
        
        public double montantNonEncorePaye { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool montantNonEncorePayeSpecified {
            get {
                return montantNonEncorePaye > 0;
            }
        }
        
        public double montantPayeHorsDelai { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool montantPayeHorsDelaiSpecified {
            get {
                return montantPayeHorsDelai > 0;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime datePaiementHorsDelai { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datePaiementHorsDelaiSpecified {
            get {
                return this.datePaiementHorsDelai != System.DateTime.MinValue;
            }
        }
        
        public double montantObjetDeLitige { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool montantObjetDeLitigeSpecified {
            get {
                return montantObjetDeLitige > 0;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.Nullable<System.DateTime> dateRecoursJudiciaire { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateRecoursJudiciaireSpecified {
            get {
                return this.dateRecoursJudiciaire.HasValue;
            }
        }
        
        public double montantApresJugement { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool montantApresJugementSpecified {
            get {
                return montantApresJugement > 0;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.Nullable<System.DateTime> dateJugementDefinitif { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dateJugementDefinitifSpecified {
            get {
                return this.dateJugementDefinitif.HasValue;
            }
        }
        
        public int modePaiement { get; set; }
        
        public string referencePaiement { get; set; }
    }
}
