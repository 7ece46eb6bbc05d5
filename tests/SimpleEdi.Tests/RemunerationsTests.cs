/*
 * Checks the two remuneration templates, for payments to third parties and to non-residents, and
 * the XML written from DeclarationRVT and DeclarationRASnonResident. The template checks rest on
 * the fixed rows and columns the import reads. The export checks go through TestSupport.Export and
 * parse the XML it returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using SimpleEdi.Model;
using Xunit;
using static SimpleEdi.Tests.TestSupport;

namespace SimpleEdi.Tests
{
    public class RemunerationsTests
    {
        /// <summary>
        /// Both templates share these header positions: the value cells in column 5 start empty,
        /// and the label at row 16, column 4 reads "Exercice du".
        /// </summary>
        private static void AssertHeader(DataTable page)
        {
            Assert.All(new[] { 8, 10, 16, 18 }, row => Assert.Equal(DBNull.Value, page.Rows[row][5]));
            Assert.Equal("Exercice du", page.Rows[16][4]);
        }

        [Fact]
        public void Tiers()
        {
            var data = ReadTemplate("Gabarit.RemunerationsVerseesTiers.xlsx");
            AssertHeader(data.Tables["PagePrincipale"]);
            var remunerations = data.Tables["Remunerations"];
            // From column 9 on, header row 3 holds exactly these three amount titles.
            Assert.Equal(new object[] { "Honoraires", "Commissions", "Rabais" }, remunerations.Rows[3].ItemArray.Skip(9));
            // The first data row starts empty, and a Total row appears somewhere in the sheet.
            Assert.Equal(DBNull.Value, remunerations.Rows[4][0]);
            Assert.Contains(remunerations.Rows.Cast<DataRow>(), row => row[0].ToString().Contains("Total"));

            var root = XDocument.Parse(Export(new DeclarationRVT
            {
                identifiantFiscal = "1234567",
                exerciceFiscalDu = new DateTime(2024, 1, 1),
                exerciceFiscalAu = new DateTime(2024, 12, 31),
                sommesAllouees = new List<SommeAllouee> { new SommeAllouee { honoraires = 1500, commissions = 0, rabais = 10, beneficiaire = new beneficiaire { raisonSociale = "Cabinet", numCNSS = "55" } } }
            })).Root;
            // The root must have exactly these four children, in this order.
            Assert.Equal(new[] { "identifiantFiscal", "exerciceFiscalDu", "exerciceFiscalAu", "sommesAllouees" }, root.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("2024-12-31", root.Element("exerciceFiscalAu").Value);
            var somme = root.Element("sommesAllouees").Element("SommeAllouee");
            Assert.Equal("1500", somme.Element("honoraires").Value);
            Assert.Equal("55", somme.Element("beneficiaire").Element("numCNSS").Value);
        }

        [Fact]
        public void NonResidents()
        {
            var data = ReadTemplate("Gabarit.RemunerationsVerseesNonResidents_v1.xlsm");
            var page = data.Tables["PagePrincipale"];
            AssertHeader(page);
            // Column 30 of the main page lists ten labels and column 31 lists the three rates,
            // each read up to the first empty cell.
            Assert.Equal(10, ListValues(page, 30).Length);
            Assert.Equal(new[] { "5,00%", "10,00%", "0,00%" }, ListValues(page, 31));
            Assert.Equal(11, data.Tables["Remunerations"].Columns.Count);
            var quitances = data.Tables["Quitances"];
            // Row 3 of Quitances holds exactly these six titles, in this order.
            Assert.Equal(new object[] { "Mois", "Date de versement", "N° de quittance", "Montant principal", "Montant majoration", "Montant pénalité" }, quitances.Rows[3].ItemArray);

            // One remuneration and one monthly withholding; tauxApplicable and produitsBrutsPercus
            // are written by their ids.
            var root = XDocument.Parse(Export(new DeclarationRASnonResident
            {
                identifiantFiscal = "1234567",
                exerciceFiscalDu = new DateTime(2024, 1, 1),
                exerciceFiscalAu = new DateTime(2024, 12, 31),
                remunerations = new List<Remuneration>
                {
                    new Remuneration { beneficiaire = new beneficiairer { raisonSociale = "Acme Ltd", pays = "France" }, convention = "Oui", produitsBrutsPercus = new List<ProduitBrutPercu> { new ProduitBrutPercu { id = 7 } }, montantBrutRemuneration = 1000, tauxApplicable = new tauxApplicable { id = 15 } }
                },
                retenuesVersees = new List<RetenueVersee> { new RetenueVersee { mois = mois.Feverier, dateVersement = new DateTime(2024, 3, 31), numQuittance = "Q-2", montantPrincipal = 100 } },
                montantTotalRemuneration = 1000,
                montantRetenues = 100
            })).Root;
            Assert.Equal("DeclarationRASnonResident", root.Name.LocalName);
            var remuneration = root.Element("remunerations").Element("Remuneration");
            Assert.Equal("France", remuneration.Element("beneficiaire").Element("pays").Value);
            Assert.Equal("7", remuneration.Element("produitsBrutsPercus").Element("ProduitBrutPercu").Element("id").Value);
            Assert.Equal("15", remuneration.Element("tauxApplicable").Element("id").Value);
            var retenue = root.Element("retenuesVersees").Element("RetenueVersee");
            // mois.Feverier is written as month number 2.
            Assert.Equal("2", retenue.Element("mois").Value);
            Assert.Equal("2024-03-31", retenue.Element("dateVersement").Value);
            Assert.Equal("100", root.Element("montantRetenues").Value);
        }
    }
}
