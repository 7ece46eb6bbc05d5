/*
 * Checks the AppHelper behaviour that imports and exports depend on. The cell readers return a
 * default value and record an error in AppContext.ListErreurs rather than throwing. CompressFile
 * zips the exported file. The IR rate, month and list lookups are also covered. The class joins
 * the AppContext collection, so no other test touches the shared list while these run. The
 * constructor empties the list because xUnit creates a new instance for each test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SimpleEdi.Helper;
using Xunit;
using static SimpleEdi.Tests.TestSupport;

namespace SimpleEdi.Tests
{
    /// <summary>
    /// The cell readers that every import rests on, CompressFile that every export rests on, and
    /// the IR lookups.
    /// </summary>
    [Collection("AppContext")]
    public class AppHelperTests
    {
        public AppHelperTests()
        {
            AppContext.ListErreurs.Clear();
        }

        [Fact]
        public void ABlankRequiredCellIsListedWithItsPageFieldAndOneBasedRow()
        {
            // Row 0 holds x and a null; row 1 holds a null and a blank string, so cell (1,1)
            // contains only whitespace.
            var table = Table(new object[] { "x", null }, new object[] { null, " " });

            // A whitespace-only required cell returns an empty string. With the last argument
            // true, it also adds an error whose message ends with the one-based row: row index 1
            // gives index  :2.
            Assert.Equal("", table.GetStringValue(1, 1, true, "Page Principale", "Identifiant", true));
            // This cell is not required, so the null returns an empty string and no error is
            // added.
            Assert.Equal("", table.GetStringValue(1, 0));
            // A blank required int cell returns 0 and adds a second error. Its message has no row
            // suffix because the last flag is left off.
            Assert.Equal(0, table.GetIntValue(1, 0, true, "TAB1", "Année"));
            Assert.Equal("x", table.GetStringValue(0, 0, true));

            Assert.Equal(2, AppContext.ListErreurs.Count);
            var first = AppContext.ListErreurs[0];
            Assert.Equal(("Page Principale", "Identifiant"), (first.Page, first.Champs));
            Assert.Equal("Ce champ est oblégatoire index  :2", first.Message);
            Assert.Equal("Ce champ est oblégatoire", AppContext.ListErreurs[1].Message);
        }

        [Fact]
        public void ABadFormatIsListedEvenWhenTheCellIsOptional()
        {
            // One row of three unreadable values: text where a date is expected, a decimal where
            // an int is expected, and letters where a double is expected.
            var table = Table(new object[] { "pas une date", "12.5", "abc" });

            Assert.Equal(default(DateTime), table.GetDateValue(0, 0, false, "TAB1", "Date", true));
            Assert.Null(table.GetNullableDateValue(0, 0));
            // 12.5 is rejected as an int rather than rounded, so the reader returns 0.
            Assert.Equal(0, table.GetIntValue(0, 1));
            Assert.Equal(0, table.GetDoubleValue(0, 2));

            // Four errors, one per read, including the nullable date read, which also returns
            // null.
            Assert.Equal(4, AppContext.ListErreurs.Count);
            Assert.StartsWith("renseigner le champ svp au verifier le format de la valeur ex : 01/01/2018", AppContext.ListErreurs[0].Message);
            // With the row flag set, row index 0 makes the message end with index  :1.
            Assert.EndsWith("index  :1", AppContext.ListErreurs[0].Message);
        }

        [Fact]
        public void WellFormedCellsReturnTheirValues()
        {
            var date = new DateTime(2024, 3, 31);
            var table = Table(new object[] { date, 1234.5, 12, null });

            Assert.Equal(date, table.GetDateValue(0, 0, true));
            Assert.Equal(date, table.GetNullableDateValue(0, 0));
            // An empty cell gives null from the nullable date reader and 0 from the double reader,
            // and neither adds an error.
            Assert.Null(table.GetNullableDateValue(0, 3));
            Assert.Equal(1234.5, table.GetDoubleValue(0, 1, true));
            Assert.Equal(12, table.GetIntValue(0, 2, true));
            Assert.Equal(0, table.GetDoubleValue(0, 3));
            Assert.Empty(AppContext.ListErreurs);
        }

        [Fact]
        public void CompressFileReplacesTheZipBesideTheFile()
        {
            // A unique temporary folder is created for each run and deleted in finally, even when
            // an assertion fails.
            var folder = Path.Combine(Path.GetTempPath(), "SimpleEdiTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            try
            {
                var file = Path.Combine(folder, "sub", "decl.xml");
                File.WriteAllText(file, "<a>é</a>");
                // A zip with other content is placed there first, to check that CompressFile
                // replaces it.
                File.WriteAllText(Path.Combine(folder, "sub", "decl.zip"), "ancien");

                AppHelper.CompressFile(file);

                // The zip sits beside the XML under the same base name. It must hold one entry
                // named decl.xml, with no folder path, and the accented text must come back
                // intact.
                using (var archive = ZipFile.OpenRead(Path.Combine(folder, "sub", "decl.zip")))
                using (var reader = new StreamReader(Assert.Single(archive.Entries.Where(entry => entry.FullName == "decl.xml")).Open()))
                    Assert.Equal("<a>é</a>", reader.ReadToEnd());
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The rate is given as a fraction: 0.40 and 0.9 each map to their own code. 0.33, and 40
        /// written as a percentage, both fall back to TPP.20.2009.
        /// </summary>
        [Theory]
        [InlineData(0.40, "TPP.40.2009")]
        [InlineData(0.9, "TAS.90.2021")]
        [InlineData(0.33, "TPP.20.2009")]
        [InlineData(40, "TPP.20.2009")]
        public void TheProfessionalRateIsAFractionWithATwentyPercentFallback(double rate, string code)
        {
            Assert.Equal(code, AppHelper.GetProfestionalRate(rate));
        }

        [Fact]
        public void AMonthIsFoundByAnyPartOfItsName()
        {
            // The input must appear inside a month name. Ju gives 6, Smarch is not contained in
            // any month name and gives 0, and null throws.
            Assert.Equal(3, AppHelper.GetMounthByName("Mars"));
            Assert.Equal(8, AppHelper.GetMounthByName("Août"));
            Assert.Equal(6, AppHelper.GetMounthByName("Ju"));
            Assert.Equal(0, AppHelper.GetMounthByName("Smarch"));
            Assert.Throws<ArgumentNullException>(() => AppHelper.GetMounthByName(null));
        }

        [Fact]
        public void TheIrListsMapTheTemplatesLabelsToTheirCodes()
        {
            Assert.Equal("M", AppHelper.GetListSituationFamiliales()["Marié(e)"]);
            Assert.Equal("SIR", AppHelper.GetListMoyenDePaiements()["Télépaiement/Virement"]);
            var exoneres = AppHelper.GetListElementsExoneres();
            Assert.DoesNotContain("NAT_ELEM_EXO_10", exoneres.Values);

            // The labels offered on the IR template's PagePrincipale must match the lookup in
            // count, and each must be a key that maps to an NAT_ELEM_EXO_ code. A label changed in
            // the template therefore breaks this test.
            var offered = ListValues(ReadTemplate("Gabarit.MiteNia_IR_Gabarit.xlsm").Tables["PagePrincipale"], 30);
            Assert.Equal(exoneres.Count, offered.Length);
            Assert.All(offered, label => Assert.StartsWith("NAT_ELEM_EXO_", exoneres[label]));
        }
    }
}
