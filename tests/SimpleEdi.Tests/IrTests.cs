/*
 * Checks the IR side of the program against its embedded Excel template and its XML export. The
 * template tests read the workbook through TestSupport.ReadTemplate and assert the cells, sheet
 * names and header titles that the import finds by position. The header test also writes the
 * scanned column into the static Constant, so later reads of that constant see the template's
 * value. The last test builds a one-employee TraitementEtSalaire with AppHelper lookups and checks
 * the element names, codes, and date and number formats in the serialized XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using SimpleEdi.Models;
using Xunit;
using static SimpleEdi.Tests.TestSupport;

namespace SimpleEdi.Tests
{
    public class IrTests
    {
        /// <summary>
        /// The ten sheets in the order the template must list them. Assert.Equal below compares the
        /// whole sequence, so a renamed, added or reordered sheet fails.
        /// </summary>
        private static readonly string[] Sheets = { "PagePrincipale", "Permanents", "Occasionnels", "Stagiaires", "StockOptions", "Epargnes", "Quitances", "Doctorants", "PERSONNEL EXONERE ARTICLE 57-2", "PERSONNEL EXONERE ARTICLE 247" };

        [Fact]
        public void TheTemplatePassesTheVersionCheckAndHasEverySheetTheImportReads()
        {
            var data = ReadTemplate("Gabarit.MiteNia_IR_Gabarit.xlsm");
            var page = data.Tables["PagePrincipale"];
            // Row 4, column 13 of the main page holds the template version, and only "v1.3"
            // passes.
            Assert.Equal("v1.3", page.Rows[4][13]?.ToString());
            Assert.Equal(Sheets, data.Tables.Cast<DataTable>().Select(table => table.TableName));
            // Column 5 at these rows is where the user types the header values, so it must be
            // empty in the blank template; row 18 is not in the list.
            Assert.All(new[] { 8, 10, 12, 14, 16, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40 }, row => Assert.Equal(DBNull.Value, page.Rows[row][5]));
            // Below the four header rows of Quitances, exactly twelve rows must start with a name
            // that GetMounthByName maps to a positive month number.
            Assert.Equal(12, data.Tables["Quitances"].Rows.Cast<DataRow>().Skip(4).Count(row => AppHelper.GetMounthByName(row[0].ToString()) > 0));
        }

        /// <summary>
        /// The import walks the exempt pairs from column 18 until the gross taxable income title of
        /// header row 3; the nine columns after it are read through Constant.
        /// </summary>
        [Fact]
        public void TheHeaderScanAndConstantAgreeWithThePermanentsColumns()
        {
            var headers = ReadTemplate("Gabarit.MiteNia_IR_Gabarit.xlsm").Tables["Permanents"].Rows[3].ItemArray.Select(cell => cell.ToString()).ToArray();
            var index = 18;
            // Each pass checks one nature/amount pair and moves two columns on; the 100 bound ends
            // the scan if the title never appears. Example: exempt pairs at 18-19 and 20-21 leave
            // index at 22.
            while (headers[index].IndexOf("Montant du revenu brut imposable", StringComparison.InvariantCultureIgnoreCase) < 0 && index < 100)
            {
                Assert.StartsWith("Nature élément exonéré", headers[index]);
                Assert.StartsWith("Montant élément exonéré", headers[index + 1]);
                index += 2;
            }
            // Stores the scanned column in the static Constant before the assertions below look up
            // their columns through it.
            Constant.IR_Permanents_MtRevenuBrutImposable = index;

            Assert.StartsWith("Taux des frais professionnels", headers[Constant.IR_Permanents_TauxFraisPros]);
            Assert.StartsWith("Montant des frais professionnels", headers[Constant.IR_Permanents_MtFraisPros]);
            Assert.Contains("assurance retraite", headers[Constant.IR_Permanents_MtCotisationAssuranceRetraite]);
            Assert.Equal("Montant des autres retenues", headers[Constant.IR_Permanents_MtAutresRetenues]);
            Assert.Contains("échéances", headers[Constant.IR_Permanents_MtEcheancesPreleves]);
            Assert.Contains("(AC)", headers[Constant.IR_Permanents_Date_AC]);
            Assert.Contains("(PH)", headers[Constant.IR_Permanents_Date_PH]);
            Assert.Equal("Montant du revenu net imposable", headers[Constant.IR_Permanents_MtRevenuNetImposable]);
            Assert.Equal("Montant de l'IR prélevé", headers[Constant.IR_Permanents_MtIrPreleve]);
            // The IR withheld column must be the last cell of the header row, so no column may
            // follow it.
            Assert.Equal(headers.Length - 1, Constant.IR_Permanents_MtIrPreleve);
        }

        [Fact]
        public void TheCommunesListDeserializesAsTheWindowReadsIt()
        {
            var communes = AppHelper.GetListCommunes();
            Assert.True(communes.Count > 0);
            Assert.All(communes, commune => Assert.False(string.IsNullOrEmpty(commune.Code) || string.IsNullOrEmpty(commune.Name)));
            Assert.Contains(communes, commune => commune.Name.ToLower().Contains("rabat"));
        }

        [Fact]
        public void TheDeclarationIsWrittenWithItsElementAndItemNames()
        {
            // The situation and rate codes come from AppHelper lookups, so the XML checks below
            // test those lookups too: "Marié(e)" must give "M" and 0.2 must give "TPP.20.2009".
            var permanent = new PersonnelPermanent
            {
                numMatricule = "M1",
                nom = "Alaoui",
                refSituationFamiliale = new RefSituationFamiliale { code = AppHelper.GetListSituationFamiliales()["Marié(e)"] },
                refTaux = new RefTaux { code = AppHelper.GetProfestionalRate(0.2) },
                datePermisEdit = new DateTime(2017, 3, 5),
                listElementsExonere = new List<ElementExonerePP> { new ElementExonerePP { montantExonere = 150.5, refNatureElementExonere = new RefNatureElementExonere { code = "NAT_ELEM_EXO_4" } } }
            };
            // The same payment date feeds the monthly total's last-payment date, so both elements
            // must read 2024-01-31.
            var detail = new DetailPaiementTraitementSalaire { dateVersement = new DateTime(2024, 1, 31), totalVerse = 900, refMoyenPaiement = new RefMoyenPaiement { code = "CH" }, reference = "Q1", numQuittance = "Q1" };
            var traitement = new TraitementEtSalaire
            {
                identifiantFiscal = "1234567",
                exerciceFiscalDu = new DateTime(2024, 1, 1),
                exerciceFiscalAu = new DateTime(2024, 12, 31),
                commune = new Commune { code = "A1" },
                listPersonnelPermanent = new List<PersonnelPermanent> { permanent },
                listVersements = new List<VersementTraitementSalaire> { new VersementTraitementSalaire { mois = AppHelper.GetMounthByName("Janvier"), totalVersement = 900, dateDerniereVersment = detail.dateVersement, listDetailPaiement = new List<DetailPaiementTraitementSalaire> { detail } } }
            };

            // Export serializes, zips and checks the archive, then returns the XML text that is
            // parsed here.
            var root = XDocument.Parse(Export(traitement)).Root;

            Assert.Equal("TraitementEtSalaire", root.Name.LocalName);
            // Dates must be written as year-month-day with no time part.
            Assert.Equal("2024-01-01", root.Element("exerciceFiscalDu").Value);
            Assert.Equal("A1", root.Element("commune").Element("code").Value);
            var pp = root.Element("listPersonnelPermanent").Element("PersonnelPermanent");
            Assert.Equal("M", pp.Element("refSituationFamiliale").Element("code").Value);
            Assert.Equal("TPP.20.2009", pp.Element("refTaux").Element("code").Value);
            // The model's datePermisEdit is written under the element name datePermis.
            Assert.Equal("2017-03-05", pp.Element("datePermis").Value);
            // An unset authorization date is still written, as an empty element.
            Assert.Equal("", pp.Element("dateAutorisation").Value);
            var element = pp.Element("listElementsExonere").Element("ElementExonerePP");
            Assert.Equal("NAT_ELEM_EXO_4", element.Element("refNatureElementExonere").Element("code").Value);
            // The amount is written with a decimal point and no trailing zeros.
            Assert.Equal("150.5", element.Element("montantExonere").Value);
            var versement = root.Element("listVersements").Element("VersementTraitementSalaire");
            // January is written as its month number.
            Assert.Equal("1", versement.Element("mois").Value);
            Assert.Equal("2024-01-31", versement.Element("dateDerniereVersment").Value);
            var paiement = versement.Element("listDetailPaiement").Element("DetailPaiementTraitementSalaire");
            Assert.Equal("2024-01-31", paiement.Element("dateVersement").Value);
            Assert.Equal("CH", paiement.Element("refMoyenPaiement").Element("code").Value);
        }
    }
}
