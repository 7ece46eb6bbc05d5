/*
 * Checks the TVA deduction template and the XML of a DeclarationReleveDeduction built from one
 * Tva_Recup_ItemVM line. The template test pins the header cells and line columns that the import
 * reads. The export test pins the element order, the short rd element names, and the number and
 * date formats.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using SimpleEdi.Helper;
using SimpleEdi.Model;
using SimpleEdi.ViewModel;
using Xunit;
using static SimpleEdi.Tests.TestSupport;

namespace SimpleEdi.Tests
{
    public class TvaTests
    {
        [Fact]
        public void TheTemplateHasTheHeaderCellsAndLineColumnsTheImportReads()
        {
            var data = ReadTemplate("Gabarit.Declaration_TVA_IDE.xlsx");
            var page = data.Tables["PagePrincipale"];
            Assert.All(new[] { 8, 10, 12, 14, 16, 18 }, row => Assert.Equal(DBNull.Value, page.Rows[row][5]));
            // Row 14, column 4 labels the regime.
            Assert.Equal("Régime", page.Rows[14][4]);
            var lines = data.Tables["TVA"];
            Assert.Equal(14, lines.Columns.Count);
            Assert.Equal(new[] { "N° Facture", "Date de la facture" }, new[] { lines.Rows[3][1], lines.Rows[3][2] });
            // The titles of columns 3 to 13 in header row 3, in order.
            Assert.Equal(new[] { "IF du fournisseur", "Nom du fournisseur", "ICE du fournisseur", "Désignation", "Montant HT", "Taux", "Montant de TVA", "Montant TTC", "Prorata (%)", "Mode de paiement", "Date de paiement" }, Enumerable.Range(3, 11).Select(column => lines.Rows[3][column]));
            // The cell at row 4, column 12 must name every payment mode as its value, a space,
            // then its text.
            Assert.All(TvaHelper.GetListModePaiements(), mode => Assert.Contains(mode.Value + " " + mode.Text, lines.Rows[4][12].ToString()));
            Assert.True(lines.Rows.Count > 5);
            Assert.Equal(2, data.Tables.Count);
        }

        [Fact]
        public void TheDeclarationIsWrittenFromItsLinesWithRdElementsInOrder()
        {
            var line = new Tva_Recup_ItemVM { Order = 1, Num_Facture = "F-7", NomFournisseur = "Fournisseur SA", FournisseurIdentifiantFiscale = "998877", Designation = "Achats", Date = new DateTime(2024, 2, 29), HT = 1000.1, TVA = 200, ICE = "001122334455667", Taux = 20, Prorata = 100, ModePaiement = "4", DatePaiement = new DateTime(2024, 3, 15) };
            // DoSave is called on the line before conversion. The asserted TTC of 1200.1 is HT
            // 1000.1 plus TVA 200, although the test never sets a TTC.
            line.DoSave(null);
            var societe = new SocieteVM { IFS = "1234567", annee = 2024, periode = 2, Regime = 1 };
            // The header fields are copied from the SocieteVM, so the declaration carries the
            // company's fiscal id, year, period and regime.
            var declaration = new DeclarationReleveDeduction { Annee = societe.annee, Periode = societe.periode, Regime = societe.Regime, IdentifiantFiscal = societe.IFS };
            declaration.releveDeductions.Add(line.ToReleveDeduction());

            var root = XDocument.Parse(Export(declaration)).Root;

            Assert.Equal(new[] { "identifiantFiscal", "annee", "periode", "regime", "releveDeductions" }, root.Elements().Select(e => e.Name.LocalName));
            var rd = root.Element("releveDeductions").Element("rd");
            // Every rd child must appear, in exactly this order; refF groups the supplier's id,
            // name and ICE.
            Assert.Equal(new[] { "ord", "num", "des", "mht", "tva", "ttc", "refF", "tx", "prorata", "mp", "dpai", "dfac" }, rd.Elements().Select(e => e.Name.LocalName));
            Assert.Equal("F-7", rd.Element("num").Value);
            Assert.Equal("1000.1", rd.Element("mht").Value);
            Assert.Equal("1200.1", rd.Element("ttc").Value);
            Assert.Equal(new[] { "998877", "Fournisseur SA", "001122334455667" }, rd.Element("refF").Elements().Select(e => e.Value));
            // Rate and prorata are written as whole numbers, the payment mode as its code, and
            // both dates as year-month-day.
            Assert.Equal(new[] { "20", "100", "4", "2024-03-15", "2024-02-29" }, new[] { "tx", "prorata", "mp", "dpai", "dfac" }.Select(name => rd.Element(name).Value));
        }
    }
}
