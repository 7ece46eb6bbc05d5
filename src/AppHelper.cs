/*
 * Static helpers that map French labels to codes, read typed cell values from a DataTable, zip a
 * single file, load the communes list from an embedded XML resource, and copy a template workbook
 * to a location the user picks. All the cell readers follow one pattern. A blank cell returns an
 * empty or zero value and logs a required-field error only when verifieNull is set. A non-blank
 * cell that fails to parse always logs a format error. Bad cell content goes into the shared
 * AppContext.ListErreurs instead of being thrown, so callers must check that list after reading.
 * Each lookup list is rebuilt on every call, so callers get a fresh dictionary.
 */
using ICSharpCode.SharpZipLib.Zip;
using SimpleEdi.Helper;
using SimpleEdi.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Xml.Serialization;
using MessageBox = System.Windows.MessageBox;

namespace SimpleEdi {
    public static class AppHelper {

        /// <summary>
        /// Keys are whole percentages stored as double. GetProfestionalRate passes an int, which
        /// converts implicitly to double before the match.
        /// </summary>
        private static readonly Dictionary<double, string> RatesCodes = new Dictionary<double, string>
        {
            { 40, "TPP.40.2009" },
            { 45, "TPP.45.2009" },
            { 35, "TPP.35.2009" },
            { 25, "TPP.25.2009" },
            { 20, "TPP.20.2009" },
            { 50, "TAS.50.2020" },
            { 90, "TAS.90.2021"}

        }; 

        public static string GetProfestionalRate(double rate)
        {
            string code;
            // The rate arrives as a fraction, is scaled to a percentage and truncated. For
            // example, 0.4 gives 40 and maps to TPP.40.2009, while 0.3 gives 30, which has no key,
            // so it falls back to TPP.20.2009 like any other unlisted rate.
            return RatesCodes.TryGetValue((int)( rate *100), out code) && code != null ? code : "TPP.20.2009";
        }
        public static int GetMounthByName(string v)
        {
          var monthDictionary = new Dictionary<string, int>    
          {
            { "Janvier", 1 },
            { "Février", 2 }, 
            { "Mars", 3 }, 
            { "Avril", 4 }, 
            { "Mai", 5 }, 
            { "Juin", 6 }, 
            { "Juillet", 7 }, 
            { "Août", 8 }, 
            { "Septembre", 9 }, 
            { "Octobre", 10 }, 
            { "Novembre", 11 },
            { "Décembre", 12 }

          };

          // Matching is by substring of a key and is ordinal, so Mars or Mar both return 3, while
          // Fevrier without its accent matches nothing. When no key contains v, FirstOrDefault
          // yields the default pair and the result is 0. A null v makes string.Contains throw.
          return  monthDictionary.FirstOrDefault(a => a.Key.Contains(v)).Value;

        }

        /// <summary>
        /// Writes name.zip in the same folder as filename. File.Create replaces any existing
        /// archive of that name, and the single file is stored under its bare name with no folders.
        /// </summary>
        public static void CompressFile(string filename)
        {
            string outPathname = Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + ".zip";

            using (FileStream fsOut = File.Create(outPathname))
            using (ZipOutputStream zipStream = new ZipOutputStream(fsOut))
            {
                FileInfo fi = new FileInfo(filename);
                // Level 3 on the 0 to 9 scale favours speed over compression ratio.
                zipStream.SetLevel(3); 
                string entryName = Path.GetFileName(filename);
                entryName = ICSharpCode.SharpZipLib.Zip.ZipEntry.CleanName(entryName); // Removes drive from name and fixes slash direction
                ICSharpCode.SharpZipLib.Zip.ZipEntry newEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(entryName);
                newEntry.DateTime = fi.LastWriteTime; // Note the zip format stores 2 second granularity
                newEntry.Size = fi.Length;

                zipStream.PutNextEntry(newEntry);

                // Zip the file in buffered chunks
                // the "using" will close the stream even if an exception occurs
                byte[] buffer = new byte[4096];
                using (FileStream streamReader = File.OpenRead(filename))
                {
                    ICSharpCode.SharpZipLib.Core.StreamUtils.Copy(streamReader, zipStream, buffer);
                }
                // Closing the entry finishes its data before the outer using disposes the zip
                // stream, which writes the archive's central directory.
                zipStream.CloseEntry();
            }
        }

        /// <summary>
        /// Maps marital status labels to single-letter codes.
        /// </summary>
        internal static Dictionary<string, string> GetListSituationFamiliales()
        {
            return new Dictionary<string, string>()
                {
                    { "Célibataire", "C"},
                    { "Marié(e)", "M"},
                    { "Veuf(ve)", "V"},
                    { "Divorcé(e)", "D" },
                };
        }

        /// <summary>
        /// Labels are the dictionary keys and must stay unique, or the initializer throws
        /// ArgumentException when the method runs.
        /// </summary>
        internal static Dictionary<string, string> GetListElementsExoneres()
        {
            return new Dictionary<string, string>()
                {
                    { "Indemnité de déplacement et frais de déplacement accordée sur la base de pièces justificatives", "NAT_ELEM_EXO_1" },
                    { "Indemnité de déplacement et frais de déplacement accordée sur une base forfaitaire pour des déplacements ponctuels", "NAT_ELEM_EXO_2" },
                    { "Indemnité de déplacement et frais de déplacement accordée sur une base forfaitaire pour des déplacements réguliers", "NAT_ELEM_EXO_3" },
                    { "Indemnité kilométrique", "NAT_ELEM_EXO_4" },
                    { "Indemnité de transport du domicile vers le lieu de travail-périmètre urbain", "NAT_ELEM_EXO_5" },
                    { "Indemnité de transport du domicile vers le lieu de travail-en dehors du périmètre urbain", "NAT_ELEM_EXO_6" },
                    { "Prime de tournée", "NAT_ELEM_EXO_7" },
                    { "Indemnité de caisse", "NAT_ELEM_EXO_8" },
                    { "Indemnité de représentation", "NAT_ELEM_EXO_9" },
                    { "Prime d'outillage", "NAT_ELEM_EXO_11" },
                    { "Prime de salissure", "NAT_ELEM_EXO_12" },
                    { "Indemnité de lait", "NAT_ELEM_EXO_13" },
                    { "Prime de panier ou de casse-croute", "NAT_ELEM_EXO_14" },
                    { "Nourriture accordée aux officiers marins", "NAT_ELEM_EXO_15" },
                    { "Réduction d'intérêt de prêts consentis aux employés", "NAT_ELEM_EXO_16" },
                    { "Gratifications sociales liées à un évènement familial", "NAT_ELEM_EXO_17" },
                    { "Prime de voyage à la Mecque pour le pèlerinage", "NAT_ELEM_EXO_18" },
                    { "Allocation versée à un enfant d'un travailleur de l'entreprise", "NAT_ELEM_EXO_19" },
                    { "Indemnité de déménagement suite à mutation", "NAT_ELEM_EXO_20" },
                    { "Dépenses relatives aux postes de téléphone", "NAT_ELEM_EXO_21" },
                    { "Bons représentatifs des frais de nourriture ou d'alimentation délivrés par les employeurs à leurs salariés", "NAT_ELEM_EXO_22" },
                    { "Aide médicale", "NAT_ELEM_EXO_23" },
                    { "Indemnité de licenciement", "NAT_ELEM_EXO_24" },
                    { "Autres éléments", "NAT_ELEM_EXO_25" },
                };
        }

        /// <summary>
        /// Maps payment method labels to the short codes stored with them.
        /// </summary>
        internal static Dictionary<string, string> GetListMoyenDePaiements()
        {
            return new Dictionary<string, string>()
                {
                    { "Espèces", "ES"},
                    { "Chèque", "CH"},
                    { "Télépaiement/Virement", "SIR"},
                 };
        }

        internal static List<Communedb> GetListCommunes()
        {
            // The XML root must match what XmlSerializer expects for List<Communedb>, which by
            // default is an ArrayOfCommunedb element.
            XmlSerializer x = new XmlSerializer(typeof(List<Communedb>));
            Stream stream = FileHelper.GetFileFormRessoureces("Gabarit.communes.xml");
            StreamReader reader = new StreamReader(stream);
            List<Communedb> list = (List<Communedb>)x.Deserialize(reader);
            reader.Close();
            return list;
        }

        /// <summary>
        /// Copies a template that sits beside the executable to a path the user chooses, then opens
        /// the copy.
        /// </summary>
        public static void SaveGabarit(this string name)
        {
            try
            {
                var fileDialog = new Microsoft.Win32.SaveFileDialog();
                fileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                // The dialog result is ignored. A cancelled dialog leaves FileName empty, and the
                // check below relies on that.
                fileDialog.ShowDialog();
                // name is appended straight to the folder path with no separator added, so it must
                // begin with one.
                var inpath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + name;
                if (!string.IsNullOrEmpty(fileDialog.FileName))
                {
                    // Overwriting is allowed because the save dialog has already asked the user
                    // about replacing an existing file.
                    File.Copy(inpath, fileDialog.FileName, true);
                    MessageBox.Show(Application.Current.MainWindow, "Votre Gabarit est bien enregistré ", "Enregistrés", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // Passes the saved path to Process.Start to open the copied workbook.
                    Process.Start(fileDialog.FileName);
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a missing source template or a locked destination, is shown
                // to the user rather than rethrown.
                MessageBox.Show(Application.Current.MainWindow, e.Message, "Attention", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// x is the zero-based row and y the column. When hasIndex is set, the row is reported as x
        /// + 1, so row 0 shows as index 1. Any non-blank value is returned as it is, with no
        /// further check.
        /// </summary>
        public static string GetStringValue(this DataTable tab, int x, int y, bool verifieNull = false, string progress = null, string nomrubrique = null, bool hasIndex = false)
        {
            // DBNull converts to an empty string, so null cells count as blank here, and the same
            // holds in every reader below.
            if (string.IsNullOrWhiteSpace(tab.Rows[x][y].ToString()))
            {
                if (verifieNull)
                {
                    AppContext.ListErreurs.Add(new Erreur()
                    {
                        Champs = nomrubrique,
                        Message = "Ce champ est oblégatoire" + (hasIndex ? " index  :" + (x + 1) : ""),
                        Page = progress,
                    });
                }
                return string.Empty;
            }
            else
                return tab.Rows[x][y].ToString();
        }

        /// <summary>
        /// Blank cells are handled as in GetStringValue. A non-blank value that DateTime.TryParse
        /// rejects under the current culture logs a format error whatever verifieNull says. Both
        /// failure paths return default(DateTime), 01/01/0001.
        /// </summary>
        public static DateTime GetDateValue(this DataTable tab, int x, int y, bool verifieNull = false, string progress = null, string nomrubrique = null, bool hasIndex = false)
        {
            if (string.IsNullOrWhiteSpace(tab.Rows[x][y].ToString()))
            {
                if (verifieNull)
                {
                    AppContext.ListErreurs.Add(new Erreur()
                    {
                        Champs = nomrubrique,
                        Message = "Ce champ est oblégatoire" + (hasIndex ? " index  :" + (x + 1) : ""),
                        Page = progress,
                    });
                }
                return new DateTime();
            }
            else if (DateTime.TryParse(tab.Rows[x][y].ToString(), out DateTime result))
            {
                return result;
            }
            else
            {
                AppContext.ListErreurs.Add(new Erreur()
                {
                    Champs = nomrubrique,
                    Message = "renseigner le champ svp au verifier le format de la valeur ex : 01/01/2018 " + (hasIndex ? " index  :" + (x + 1) : ""),
                    Page = progress
                });
                return new DateTime();
            }
        }

        public static DateTime? GetNullableDateValue(this DataTable tab, int x, int y, bool verifieNull = false, string progress = null, string nomrubrique = null, bool hasIndex = false)
        {
            var dateValue = GetDateValue(tab, x, y, verifieNull, progress, nomrubrique, hasIndex);
            // Turns the default DateTime into null, so blank and unparsable cells both become
            // null, and so does a cell that really parses to 01/01/0001. Any error that
            // GetDateValue logged stays in the list.
            return dateValue != new DateTime() ? dateValue : null;
        }

        /// <summary>
        /// Parsing follows the current culture, so whether 100.00 or 100,00 is accepted depends on
        /// the machine. Every failure returns 0, which callers can only tell apart from a real zero
        /// by checking ListErreurs.
        /// </summary>
        public static double GetDoubleValue(this DataTable tab, int x, int y, bool verifieNull = false, string progress = null, string nomrubrique = null, bool hasIndex = false)
        {
            if (string.IsNullOrWhiteSpace(tab.Rows[x][y].ToString()))
            {
                if (verifieNull)
                {
                    AppContext.ListErreurs.Add(new Erreur()
                    {
                        Champs = nomrubrique,
                        Message = "Ce champ est oblégatoire" + (hasIndex ? " index  :" + (x + 1) : ""),
                        Page = progress,
                    });
                }
                return 0;
            }
            else if (double.TryParse(tab.Rows[x][y].ToString(), out double result))
            {
                return result;
            }
            else
            {
                AppContext.ListErreurs.Add(new Erreur()
                {
                    Champs = nomrubrique,
                    Message = "renseigner le champ svp au verifier le format de la valeur ex : 100.00 " + (hasIndex ? " index  :" + (x + 1) : ""),
                    Page = progress,
                });
                return 0;
            }
        }

        /// <summary>
        /// int.TryParse rejects decimals, so 12.5 logs a format error and returns 0. A value beyond
        /// the int range does the same.
        /// </summary>
        public static int GetIntValue(this DataTable tab, int x, int y, bool verifieNull = false, string progress = null, string nomrubrique = null, bool hasIndex = false)
        {
            if (string.IsNullOrWhiteSpace(tab.Rows[x][y].ToString()))
            {
                if (verifieNull)
                {
                    AppContext.ListErreurs.Add(new Erreur()
                    {
                        Champs = nomrubrique,
                        Message = "Ce champ est oblégatoire" + (hasIndex ? " index  :" + (x + 1) : ""),
                        Page = progress,
                    });
                }
                return 0;
            }
            else if (int.TryParse(tab.Rows[x][y].ToString(), out int result))
            {
                return result;
            }
            else
            {
                AppContext.ListErreurs.Add(new Erreur()
                {
                    Champs = nomrubrique,
                    Message = "renseigner le champ svp au verifier le format de la valeur ex : 100 " + (hasIndex ? " index  :" + (x + 1) : ""),
                    Page = progress,
                });
                return 0;
            }
        }
    }
}
