/*
 * Covers five view-model declaration modules and the shared error state behind them.
 * AssertTemplate checks the header and data-sheet layout of a blank template, and ListValues reads
 * the labels a template offers. Each label is passed through the module's private lookup with
 * TestSupport.Invoke to show that it maps to a code. Unknown or wrong-case labels show the
 * fallback value and any error logged to AppContext.ListErreurs. The last test shows that
 * constructing the modules leaves a new, empty shared error list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using SimpleEdi.Model;
using SimpleEdi.ViewModel;
using Xunit;
using static SimpleEdi.Tests.TestSupport;

namespace SimpleEdi.Tests
{
    /// <summary>
    /// The five view-model modules: each template has what its import reads, each model is written
    /// as its declaration expects, and the label lookups the imports rest on.
    /// </summary>
    [Collection("AppContext")]
    public class ViewModelModulesTests
    {
        /// <summary>
        /// The header labels sit beside column 5 at the rows the import reads, and each data sheet
        /// has its header above the first data row and every column the import reads.
        /// </summary>
        private static DataSet AssertTemplate(string name, int[] headerRows, int firstDataRow, params (string sheet, int columns)[] sheets)
        {
            var data = ReadTemplate(name);
            var page = data.Tables["PagePrincipale"];
            // Each header row needs a label in column 4 and an empty value cell in column 5.
            Assert.All(headerRows, row => Assert.NotEqual("", page.Rows[row][4].ToString()));
            Assert.All(headerRows, row => Assert.Equal(DBNull.Value, page.Rows[row][5]));
            // There must be one table per named data sheet plus PagePrincipale, and no other
            // sheets.
            Assert.Equal(sheets.Length + 1, data.Tables.Count);
            foreach (var (sheet, columns) in sheets)
            {
                var table = data.Tables[sheet];
                Assert.Equal(columns, table.Columns.Count);
                // The sheet name is the failure message, so a sheet that is too short is named in
                // the failure.
                Assert.True(table.Rows.Count > firstDataRow, sheet);
                // The whole first data row must be blank in the template.
                Assert.All(Enumerable.Range(0, columns), column => Assert.Equal(DBNull.Value, table.Rows[firstDataRow][column]));
            }
            return data;
        }

        /// <summary>
        /// Hides TestSupport.Export so that each test gets the XML root directly.
        /// </summary>
        private static XElement Export<T>(T model) => XDocument.Parse(TestSupport.Export(model)).Root;

        [Fact]
        public void TaxeProfessionnelle()
        {
            // Taxe professionnelle: nine header rows, data from row 6, and three sheets of 9, 6
            // and 8 columns.
            var data = AssertTemplate("Gabarit.Gabarit_TP.xlsx", new[] { 8, 10, 12, 14, 16, 18, 20, 22, 24 }, 6, ("TAB01", 9), ("TAB02", 6), ("TAB03", 8));
            var viewModel = new ProTaxViewModel();
            // Columns 30 to 35 of the main page hold the template's pick lists.
            var offered = Enumerable.Range(30, 6).SelectMany(column => ListValues(data.Tables["PagePrincipale"], column));
            Assert.All(offered, label => Assert.NotEqual("", Invoke<string>(viewModel, "GetRefCode", label)));
            // A label missing from the lists maps to an empty code and logs one error whose Champs
            // is that label. Single relies on the list being empty before this call.
            Assert.Equal("", Invoke<string>(viewModel, "GetRefCode", "terrains"));
            Assert.Equal("terrains", Assert.Single(AppContext.ListErreurs).Champs);

            var root = Export(new DecElementImposable
            {
                identifiantFiscal = "1234567",
                exerciceFiscalDu = new DateTime(2024, 1, 1),
                exerciceFiscalAu = new DateTime(2024, 12, 31),
                annee = 2024,
                listAcquisitionOuLocationTerrain = new List<AcquisitionOuLocationTerrain>
                {
                    new AcquisitionOuLocationTerrain { refNatureAcquision = new refNatureAcquision { Code = "TERRAIN_1" }, estImmatricule = 1, superficie = 120.5, refStatutPatrimonial = new refStatutPatrimonial { Code = "PROPRIETE_1" }, dateAcquisition = new DateTime(2020, 5, 4) }
                },
                listAcquisitionOuLocationMateriel = new List<AcquisitionOuLocationMateriel>
                {
                    new AcquisitionOuLocationMateriel { refDesignationMat = new refDesignationMat { Code = "MAT_OUTIL_5" }, refEtatAcquision = new refEtatAcquision { Code = "NEUF_1" }, dateMiseEnService = new DateTime(2024, 2, 1), prixAcquisition = 1000 }
                },
                listRetraits = new List<Retraits> { new Retraits { designationRetrait = new designationRetrait { Code = "TERRAIN_1" }, natureOperationRetrait = new natureOperationRetrait { Code = "CESSION_2" }, dateRetrait = new DateTime(2024, 6, 30) } }
            });
            Assert.Equal("DecElementImposable", root.Name.LocalName);
            Assert.Equal("2024-01-01", root.Element("exerciceFiscalDu").Value);
            var terrain = root.Element("listAcquisitionOuLocationTerrain").Element("AcquisitionOuLocationTerrain");
            // All six terrain children appear in this order, including prixAcquision, which the
            // model leaves unset.
            Assert.Equal(new[] { "refNatureAcquision", "estImmatricule", "superficie", "refStatutPatrimonial", "prixAcquision", "dateAcquisition" }, terrain.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("TERRAIN_1", terrain.Element("refNatureAcquision").Element("code").Value);
            Assert.Equal("2020-05-04", terrain.Element("dateAcquisition").Value);
            var materiel = root.Element("listAcquisitionOuLocationMateriel").Element("AcquisitionOuLocationMateriel");
            Assert.Equal("NEUF_1", materiel.Element("refEtatAcquision").Element("code").Value);
            Assert.Equal("2024-02-01", materiel.Element("dateMiseEnService").Value);
            Assert.Equal("CESSION_2", root.Element("listRetraits").Element("Retraits").Element("natureOperationRetrait").Element("code").Value);
        }

        [Fact]
        public void DelaisDePaiement()
        {
            AssertTemplate("Gabarit.Gabarit_Delai_Paiement.xlsm", new[] { 8, 10, 12, 14, 16, 19, 22, 24 }, 3, ("FacturesHorsDelai", 29));
            var viewModel = new PaymentDeadLineViewModel();
            // The "Annuelle" period is kept here and later serializes as 5.
            var periode = Invoke<DeclarationDelaiPaiementPeriode>(viewModel, "GetPeriode", "Annuelle");
            // An unknown period label falls back to Item1.
            Assert.Equal(DeclarationDelaiPaiementPeriode.Item1, Invoke<DeclarationDelaiPaiementPeriode>(viewModel, "GetPeriode", "Trimestre 5"));
            Assert.Equal(4, Invoke<int>(viewModel, "GetModePayment", "Virement"));
            // The mode match depends on case: "Virement" gives 4, while "virement" falls back to
            // 1.
            Assert.Equal(1, Invoke<int>(viewModel, "GetModePayment", "virement"));
            // The activity match depends on case too: "normale" gives Item2, while "Normale" below
            // serializes as 1.
            Assert.Equal(DeclarationDelaiPaiementActivite.Item2, Invoke<DeclarationDelaiPaiementActivite>(viewModel, "GetActivity", "normale"));
            var raised = new List<string>();
            viewModel.PropertyChanged += (sender, args) => raised.Add(args.PropertyName);
            // Setting Annee raises PropertyChanged exactly once, for Annee.
            viewModel.Annee = 2024;
            Assert.Equal(new[] { "Annee" }, raised);

            var root = Export(new DeclarationDelaiPaiement
            {
                identifiantFiscal = 1234567,
                annee = 2024,
                periode = periode,
                activite = Invoke<DeclarationDelaiPaiementActivite>(viewModel, "GetActivity", "Normale"),
                chiffreAffaire = 500000,
                listeFacturesHorsDelai = new List<FactureHorsDelai>
                {
                    new FactureHorsDelai { identifiantFiscal = "7654321", numFacture = "F-1", dateEmission = new DateTime(2024, 1, 15), montantFactureTtc = 1200, modePaiement = 4 }
                }
            });
            Assert.Equal("5", root.Element("periode").Value);
            Assert.Equal("1", root.Element("activite").Value);
            // Optional elements that the model leaves unset are left out of the XML.
            Assert.Null(root.Element("dateJugementOuvrProc"));
            var facture = root.Element("listeFacturesHorsDelai").Element("FactureHorsDelai");
            Assert.Equal("2024-01-15", facture.Element("dateEmission").Value);
            Assert.Null(facture.Element("datePaiementHorsDelai"));
            Assert.Null(facture.Element("montantNonEncorePaye"));
            Assert.Equal("1200", facture.Element("montantFactureTtc").Value);
        }

        [Fact]
        public void TvaNonResidents()
        {
            AssertTemplate("Gabarit.Gabarit_Tva_Non_Residents.xlsx", new[] { 8, 10, 12, 14, 16, 18 }, 5, ("TAB1", 9), ("TAB2", 9));
            var viewModel = new NonResidentsTavViewModel();
            // "Mensuel" gives regime 1 but "mensuel" gives 2, so the match depends on case.
            Assert.Equal(1, Invoke<int>(viewModel, "GetRegime", "Mensuel"));
            Assert.Equal(2, Invoke<int>(viewModel, "GetRegime", "mensuel"));

            var root = Export(new DeclarationNonResidents
            {
                IdentifiantFiscal = "1234567",
                Annee = 2024,
                Periode = 3,
                Regime = 1,
                NonResidents = new List<NonResident> { new NonResident { NomPrenomOuRaisonSociale = "Acme Ltd", DatePaiement = new DateTime(2024, 3, 5), BaseImposableHT = 1000, Taux = 20, TvaExigible = 200 } },
                NonResidentsRedevances = new List<NonResidentsRedevance> { new NonResidentsRedevance { NomPrenomOuRaisonSociale = "Beta SA", DatePaiement = new DateTime(2024, 3, 6), MontantTva = 100 } }
            });
            // This module's root and item elements start in lower case.
            Assert.Equal("declarationNonResidents", root.Name.LocalName);
            var nonResident = root.Element("nonResidents").Element("nonResident");
            Assert.Equal("2024-03-05", nonResident.Element("datePaiement").Value);
            Assert.Equal("20", nonResident.Element("taux").Value);
            Assert.Equal("100", root.Element("nonResidentsRedevances").Element("nonResidentsRedevance").Element("montantTva").Value);
        }

        [Fact]
        public void RasTvaFournisseurs()
        {
            var data = AssertTemplate("Gabarit.Gabarit_Ras_Tva.xlsx", new[] { 8, 10, 12, 14, 16, 18 }, 5, ("RAS TVA", 12));
            var viewModel = new RasTavViewModel();
            // The offered labels still map to 1 and 2 when wrapped in spaces, so the lookup
            // ignores surrounding spaces.
            Assert.Equal(new[] { 1, 2 }, ListValues(data.Tables["PagePrincipale"], 30).Select(label => Invoke<int>(viewModel, "GetRefNatureOperation", " " + label + " ")));
            Assert.Equal(3, Invoke<int>(viewModel, "GetRefNatureOperation", "1 : Achat de biens d'équipement"));
            // A label that is not offered and a null both give 3. The null goes inside an object
            // array because a bare null would be taken as the params array itself.
            Assert.Equal(3, Invoke<int>(viewModel, "GetRefNatureOperation", new object[] { null }));
            Assert.Equal(1, Invoke<int>(viewModel, "GetRegime", "Trimestriel"));
            // A known rate such as 0.1 maps to its enum value and logs nothing.
            Assert.Equal(TauxTvaType.Item10, Invoke<TauxTvaType>(viewModel, "GetRefTva", 0.1));
            Assert.Empty(AppContext.ListErreurs);
            // An unknown rate falls back to Item20 and logs one error that shows the rate as a
            // percent: 0.14 becomes "14 %".
            Assert.Equal(TauxTvaType.Item20, Invoke<TauxTvaType>(viewModel, "GetRefTva", 0.14));
            Assert.Equal("Taux non prévu : 14 %", Assert.Single(AppContext.ListErreurs).Message);
            // A withholding rate of 0 maps to Item100; the 75 used below serializes as 75.
            Assert.Equal(TauxRetenuType.Item100, Invoke<TauxRetenuType>(viewModel, "GetRefRetenu", 0));

            var root = Export(new VersementRetenueSources
            {
                IdentifiantFiscal = "1234567",
                Annee = 2024,
                Periode = 1,
                Regime = 1,
                Fournisseurs = new List<Fournisseur>
                {
                    new Fournisseur { IfuFournisseur = "7654321", NumFacture = "F-9", DatePaiement = new DateTime(2024, 2, 10), DateOperation = new DateTime(2024, 1, 20), RefNatOpt = 2, MontantHT = 5000, TauxTva = Invoke<TauxTvaType>(viewModel, "GetRefTva", 0.2), TauxRetenuSource = Invoke<TauxRetenuType>(viewModel, "GetRefRetenu", 75) }
                }
            });
            var fournisseur = root.Element("fournisseurs").Element("fournisseur");
            Assert.Equal("20", fournisseur.Element("tauxTva").Value);
            Assert.Equal("75", fournisseur.Element("tauxRetenuSource").Value);
            Assert.Equal("2024-01-20", fournisseur.Element("dateOperation").Value);
        }

        [Fact]
        public void RasTvaClients()
        {
            var data = AssertTemplate("Gabarit.Gabarit_Ras_Tva_clients.xlsx", new[] { 8, 10, 12, 14, 16, 18 }, 5, ("RAS TVA", 14));
            var page = data.Tables["PagePrincipale"];
            var viewModel = new RasTavClientsViewModel();
            // The offered labels map in order: four operation types starting at 1, and two natures
            // starting at 4.
            Assert.Equal(new[] { 1, 2, 3, 4 }, ListValues(page, 30).Select(label => Invoke<int>(viewModel, "GetRefTypeOperation", label)));
            Assert.Equal(new[] { 4, 5 }, ListValues(page, 31).Select(label => Invoke<int>(viewModel, "GetRefNatureOperation", label)));
            // An empty operation type gives 5, and a nature that is not offered gives 6.
            Assert.Equal(5, Invoke<int>(viewModel, "GetRefTypeOperation", ""));
            Assert.Equal(6, Invoke<int>(viewModel, "GetRefNatureOperation", "Vente de travaux"));
            Assert.Equal(2, Invoke<int>(viewModel, "GetRegime", "Trimestriel"));
            Assert.Equal(CTauxTvaType.Item13, Invoke<CTauxTvaType>(viewModel, "GetRefTva", 0.13));
            // An unknown client TVA rate logs an error whose Champs is "Taux TVA"; the value
            // returned is not checked.
            Invoke<CTauxTvaType>(viewModel, "GetRefTva", 0.07);
            Assert.Equal("Taux TVA", Assert.Single(AppContext.ListErreurs).Champs);

            var root = Export(new DeclarationReleveRetenueSource
            {
                IdentifiantFiscal = "1234567",
                Annee = 2024,
                Periode = 2,
                Regime = 2,
                ReleveRetenuSources = new List<ReleveRetenuSourcesRrs>
                {
                    new ReleveRetenuSourcesRrs { RefTypClt = 1, RefNatOpt = 4, NumFacture = "F-2", DateOperation = new DateTime(2024, 4, 2), DatePaiement = new DateTime(2024, 5, 3), MontantHt = 800, TauxTva = CTauxTvaType.Item20, TauxRetenu = Invoke<CTauxRetenuType>(viewModel, "GetRefRetenu", 75), RefF = new RefF { IF = "111", Nom = "Client", Ice = "222" } }
                }
            });
            // Client lines are written under rrs, and the client's fiscal id under refF/if.
            var rrs = root.Element("releveRetenuSources").Element("rrs");
            Assert.Equal("75", rrs.Element("tauxRetenu").Value);
            Assert.Equal("2024-05-03", rrs.Element("datePaiement").Value);
            Assert.Equal("111", rrs.Element("refF").Element("if").Value);
        }

        /// <summary>
        /// A new module starts on an empty shared error list, with export closed until an import
        /// without errors opens it.
        /// </summary>
        [Fact]
        public void ANewModuleStartsWithNoErrorsAndNoExport()
        {
            // Keeps a reference to the current shared list and makes it non-empty, so that a reset
            // shows up as a new object.
            var before = AppContext.ListErreurs;
            before.Add(new Erreur());
            // dynamic lets one loop reach the commands of six module types.
            var modules = new dynamic[] { new ProTaxViewModel(), new PaymentDeadLineViewModel(), new NonResidentsTavViewModel(), new RasTavViewModel(), new RasTavClientsViewModel(), new ViewModel.Simplifie.LiasseSimplifieViewModel2017() };
            foreach (var module in modules)
            {
                // Export starts disabled, and the template command starts enabled.
                Assert.False(module.EdiXmlCommand.CanExecute(null));
                Assert.True(module.GabaritCommand.CanExecute(null));
            }
            // Construction replaced the list with a new, empty one rather than clearing the old
            // list.
            Assert.NotSame(before, AppContext.ListErreurs);
            Assert.Empty(AppContext.ListErreurs);
        }
    }
}
