/*
 * Tests the two Liasse fiscale templates and the way LiasseHelper turns a filled table sheet into
 * the ValeursTableau of the Normal and Simplifie2017 models. Sheets built with TestSupport.Table
 * in the reader's layout are converted, exported and read back as XML. LiasseHelper reports bad
 * cells into the static AppContext.ListErreurs, which each test clears first. GetCellule takes its
 * line numbers from the static LiasseHelper.Index.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using SimpleEdi.Helper;
using Xunit;
using static SimpleEdi.Tests.TestSupport;
using Normal = SimpleEdi.Model.Normal;
using Simplifie2017 = SimpleEdi.Model.Simplifie2017;

namespace SimpleEdi.Tests
{
    /// <summary>
    /// xUnit never runs classes of the same collection in parallel, so no other class changes the
    /// shared AppContext error list during one of these tests.
    /// </summary>
    [Collection("AppContext")]
    public class LiasseTests
    {
        public LiasseTests()
        {
            // xUnit builds a new instance for each test, so the shared list is cleared before each
            // one and the assertions count only that test's errors.
            AppContext.ListErreurs.Clear();
        }

        /// <summary>
        /// Checks the layout both Liasse templates share and returns the table sheets after
        /// PagePrincipale. For tables = 25, those sheets must be named "1" to "25" in that order.
        /// </summary>
        private static DataTable[] AssertTemplate(string name, int tables)
        {
            var data = ReadTemplate(name);
            var page = data.Tables[0];
            Assert.Equal("PagePrincipale", page.TableName);
            Assert.All(new[] { 8, 10, 12, 14 }, row => Assert.Equal(DBNull.Value, page.Rows[row][5]));
            var sheets = data.Tables.Cast<DataTable>().Skip(1).ToArray();
            Assert.Equal(Enumerable.Range(1, tables).Select(id => id.ToString()), sheets.Select(sheet => sheet.TableName));
            Assert.All(sheets, sheet => Assert.Equal(new object[] { "Code EDI", "Libellé", "Valeur", "N° de ligne" }, sheet.Rows[0].ItemArray));
            return sheets;
        }

        /// <summary>
        /// Two table sheets as a user fills them: the first with single values, the second with
        /// numbered lines; blank rows and rows without a value are skipped.
        /// </summary>
        private static DataTable[] FilledTables()
        {
            var header = new object[] { "Code EDI", "Libellé", "Valeur", "N° de ligne" };
            var bilan = Table(header, new object[] { "1001", "Capital social", 50000.0, null }, new object[] { null, null, null, null }, new object[] { "1002", "Réserves", null, null });
            bilan.TableName = "1";
            // Both lines share code 2001 and differ only by their line numbers, which are given as
            // the doubles 1.0 and 2.0.
            var immobilisations = Table(header, new object[] { "2001", "Terrain", "Casablanca", 1.0 }, new object[] { "2001", "Terrain", "Rabat", 2.0 });
            immobilisations.TableName = "7";
            return new[] { bilan, immobilisations };
        }

        [Fact]
        public void LiasseFiscale()
        {
            AssertTemplate("Gabarit.Liasse_Fiscale.xlsx", 25);
            var liasse = new Normal.Liasse
            {
                identifiantFiscal = "1234567",
                exerciceFiscalDu = new DateTime(2024, 1, 1),
                exerciceFiscalAu = new DateTime(2024, 12, 31),
                groupeValeursTableau = new Normal.groupeValeursTableau { ValeursTableau = FilledTables().Select(LiasseHelper.GetValeursTableau).ToArray() }
            };

            var root = XDocument.Parse(Export(liasse)).Root;

            Assert.Equal("Liasse", root.Name.LocalName);
            Assert.Equal("2024-01-01", root.Element("exerciceFiscalDu").Value);
            var tables = root.Element("groupeValeursTableau").Elements("ValeursTableau").ToArray();
            Assert.Equal(new[] { "1", "7" }, tables.Select(table => table.Element("tableau").Element("id").Value));
            // Of the three rows in sheet 1, only the row with code 1001 and a value is kept.
            var single = Assert.Single(tables[0].Element("groupeValeurs").Elements("ValeurCellule"));
            Assert.Equal("1001", single.Element("cellule").Element("codeEdi").Value);
            // The value is compared with the double's ToString, so it follows the current culture.
            Assert.Equal(50000.0.ToString(), single.Element("valeur").Value);
            // When there is no line number, the numeroLigne element is left out.
            Assert.Null(single.Element("numeroLigne"));
            var lines = tables[1].Element("groupeValeurs").Elements("ValeurCellule").ToArray();
            Assert.Equal(new[] { "Casablanca", "Rabat" }, lines.Select(line => line.Element("valeur").Value));
            // The doubles 1.0 and 2.0 are written as the whole numbers 1 and 2.
            Assert.Equal(new[] { "1", "2" }, lines.Select(line => line.Element("numeroLigne").Value));
            Assert.Empty(AppContext.ListErreurs);
        }

        [Fact]
        public void LiasseFiscaleSimplifiee()
        {
            AssertTemplate("Gabarit.Liasse_Fiscale_Simplifiee.xlsx", 10);
            // The 2017 model takes a list and uses GetValeursTableau2017. The same sheets must
            // give the same codes, values and line numbers.
            var liasse = new Simplifie2017.Liasse { identifiantFiscal = "1234567", groupeValeursTableau = FilledTables().Select(LiasseHelper.GetValeursTableau2017).ToList() };

            var root = XDocument.Parse(Export(liasse)).Root;

            var tables = root.Element("groupeValeursTableau").Elements("ValeursTableau").ToArray();
            Assert.Equal("7", tables[1].Element("tableau").Element("id").Value);
            var line = tables[1].Element("groupeValeurs").Elements("ValeurCellule").Last();
            Assert.Equal(new[] { "2001", "Rabat", "2" }, new[] { line.Element("cellule").Element("codeEdi").Value, line.Element("valeur").Value, line.Element("numeroLigne").Value });
        }

        [Fact]
        public void GetCelluleTakesItsLineNumberFromIndexAndGivesNothingForAnEmptyTable()
        {
            var code = new Normal.CodeEdi { code = "3001" };
            // Both overloads return null when there is no row to read: an empty table, or a null
            // row.
            Assert.Null(new DataTable().GetCellule(0, 0, code));
            Assert.Null(((DataRow)null).GetCellule(0, code));

            var table = Table(new object[] { "x", 12.5 });
            // Index is static state that the row overload stamps as the line number, so 4 here
            // gives numeroLigne 4 with its Specified flag set.
            LiasseHelper.Index = 4;
            var numbered = table.Rows[0].GetCellule(1, code);
            Assert.Equal((4, true, 12.5.ToString()), (numbered.numeroLigne, numbered.numeroLigneSpecified, numbered.valeur));
            // The table overload, reading row 0 and column 1, leaves the line number unspecified.
            Assert.False(table.GetCellule(0, 1, code).numeroLigneSpecified);
        }

        [Fact]
        public void ALineNumberThatIsNotAWholeNumberIsListed()
        {
            var table = Table(new object[] { "Code EDI", "Libellé", "Valeur", "N° de ligne" }, new object[] { "2001", "Terrain", "Rabat", "deux" });
            table.TableName = "7";

            var valeurs = table.GetValeursTableau();

            // The bad line number does not drop the cell; the cell is kept without a line number.
            Assert.False(Assert.Single(valeurs.groupeValeurs).numeroLigneSpecified);
            var erreur = Assert.Single(AppContext.ListErreurs);
            // The error names the sheet by its TableName and the field as "Numéro de ligne".
            Assert.Equal(("7", "Numéro de ligne"), (erreur.Page, erreur.Champs));
            Assert.EndsWith("index  :2", erreur.Message);
        }
    }
}
