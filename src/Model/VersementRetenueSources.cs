using System;
using System.Collections.Generic;

namespace SimpleEdi.Model {

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
	public class VersementRetenueSources {

		[System.Xml.Serialization.XmlElementAttribute("identifiantFiscal")]
		public string IdentifiantFiscal { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("annee")]
		public int Annee { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("periode")]
		public int Periode { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("regime")]
		public int Regime { get; set; }

		[System.Xml.Serialization.XmlArrayAttribute("fournisseurs")]
		[System.Xml.Serialization.XmlArrayItemAttribute("fournisseur", IsNullable=false)]
		public List<Fournisseur> Fournisseurs { get; set; }
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
	public class Fournisseur {

		[System.Xml.Serialization.XmlElementAttribute("ifuFournisseur")]
		public string IfuFournisseur { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("numFacture")]
		public string NumFacture { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("datePaiement", DataType="date")]
		public DateTime DatePaiement { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("dateOperation", DataType="date")]
		public DateTime DateOperation { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("refNatOpt")]
		public int RefNatOpt { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("montantHT")]
		public double MontantHT { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("tauxTva")]
		public TauxTvaType TauxTva { get; set; }

		[System.Xml.Serialization.XmlElementAttribute("tauxRetenuSource")]
		public TauxRetenuType TauxRetenuSource { get; set; }
	}
}
