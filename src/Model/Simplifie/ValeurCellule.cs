
namespace SimpleEdi.Model.Simplifie
{
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class ValeurCellule {
        
        private Cellule celluleField;
        
        private string valeurField;
        
        private int numeroLigneField;
        
        private bool numeroLigneFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Cellule cellule {
            get {
                return this.celluleField;
            }
            set {
                this.celluleField = value;
            }
        }
        
        /// <remarks/>
        public string valeur {
            get {
                return this.valeurField;
            }
            set {
                this.valeurField = value;
            }
        }
        
        /// <remarks/>
        public int numeroLigne {
            get {
                return this.numeroLigneField;
            }
            set {
                this.numeroLigneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numeroLigneSpecified {
            get {
                return this.numeroLigneFieldSpecified;
            }
            set {
                this.numeroLigneFieldSpecified = value;
            }
        }
    }
}
