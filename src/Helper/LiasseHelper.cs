/*
 * Turns sheets of a liasse workbook, held as DataTables, into the table value groups of the Normal
 * and Simplifie2017 models. GetValeursTableau and GetValeursTableau2017 each hand GetValeurs two
 * builders. GetValeurs walks the rows, drops incomplete ones and picks a builder for each
 * remaining row. The GetCellule overloads, one set per model namespace, wrap one cell's text with
 * its EDI code, and the DataRow forms also stamp the shared static Index as the line number.
 * GetValeurs sets Index just before it calls a DataRow builder, so nothing may change Index
 * between those two steps.
 */
namespace SimpleEdi.Helper
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Normal = SimpleEdi.Model.Normal;
    using Simplifie = SimpleEdi.Model.Simplifie;
    using Simplifie2017 = SimpleEdi.Model.Simplifie2017;

    internal static class LiasseHelper
    {
        /// <summary>
        /// Line number stamped by every DataRow form of GetCellule. It starts at 1, is shared by
        /// all callers and is never reset here, so it keeps the last number GetValeurs set until
        /// the next numbered row overwrites it.
        /// </summary>
        public static int Index = 1;

        /// <summary>
        /// Builds a cell from row x, column y, taking the text through ToString, so a DBNull cell
        /// becomes an empty string. A null table or one with no rows gives null, while an x or y
        /// outside the table throws. The table forms set no line number.
        /// </summary>
        public static Normal.ValeurCellule GetCellule(this DataTable tab, int x, int y,
            Normal.CodeEdi code)
        {
            if (tab == null || tab.Rows == null || tab.Rows.Count == 0)
                return null;

            return new Normal.ValeurCellule
                       {
                           cellule = new Normal.Cellule { codeEdi = code },
                           valeur = tab.Rows[x][y].ToString()
                       };

        }
        /// <summary>
        /// Same steps as the Normal table form, built on the Simplifie model types.
        /// </summary>
        public static Simplifie.ValeurCellule GetCellule(this DataTable tab, int x, int y,
            Simplifie.CodeEdi code)
        {
            if (tab == null || tab.Rows == null || tab.Rows.Count == 0)
                return null;

            return new Simplifie.ValeurCellule
                       {
                           cellule = new Simplifie.Cellule { codeEdi = code },
                           valeur = tab.Rows[x][y].ToString()
                       };

        }

        /// <summary>
        /// Same steps as the Normal table form, built on the Simplifie2017 model types.
        /// </summary>
        public static Simplifie2017.ValeurCellule GetCellule(this DataTable tab, int x, int y,
             Simplifie2017.CodeEdi code)
        {
            if (tab == null || tab.Rows == null || tab.Rows.Count == 0)
                return null;

            return new Simplifie2017.ValeurCellule
            {
                cellule = new Simplifie2017.Cellule { codeEdi = code },
                valeur = tab.Rows[x][y].ToString()
            };

        }

        /// <summary>
        /// Builds a cell from column y of one row and marks it as numbered, copying whatever Index
        /// holds at the moment of the call, so the caller must set Index first. A null row gives
        /// null.
        /// </summary>
        public static Normal.ValeurCellule GetCellule(this DataRow row, int y,
           Normal.CodeEdi code)
        {
            if (row == null)
                return null;

            return new Normal.ValeurCellule
            {
                cellule = new Normal.Cellule { codeEdi = code },
                valeur = row[y].ToString(),
                numeroLigne = Index,
                numeroLigneSpecified = true
            };
        }

        /// <summary>
        /// Same steps as the Normal row form, built on the Simplifie model types.
        /// </summary>
        public static Simplifie.ValeurCellule GetCellule(this DataRow row, int y,
            Simplifie.CodeEdi code)
        {
            if (row == null)
                return null;

            return new Simplifie.ValeurCellule
            {
                cellule = new Simplifie.Cellule { codeEdi = code },
                valeur = row[y].ToString(),
                numeroLigne = Index,
                numeroLigneSpecified = true
            };
        }

        /// <summary>
        /// Same steps as the Normal row form, built on the Simplifie2017 model types.
        /// </summary>
        public static Simplifie2017.ValeurCellule GetCellule(this DataRow row, int y,
           Simplifie2017.CodeEdi code)
        {
            if (row == null)
                return null;

            return new Simplifie2017.ValeurCellule
            {
                cellule = new Simplifie2017.Cellule { codeEdi = code },
                valeur = row[y].ToString(),
                numeroLigne = Index,
                numeroLigneSpecified = true
            };
        }

        /// <summary>
        /// The values of one table sheet of a liasse template, named after the table's id. After
        /// the header row, each row holds an EDI code, a label (not exported), a value and, for
        /// tables of several lines, a line number. Rows without a code or a value are skipped.
        /// </summary>
        public static Normal.ValeursTableau GetValeursTableau(this DataTable table)
        {
            // The sheet name becomes the tableau id. Both builders read the code from column 0 and
            // the value from column 2 of the same row, and they differ only in whether the cell
            // carries a line number.
            return new Normal.ValeursTableau
            {
                tableau = new Normal.Tableau { id = table.TableName },
                groupeValeurs = GetValeurs(table,
                    i => table.GetCellule(i, 2, new Normal.CodeEdi { code = table.Rows[i][0].ToString() }),
                    i => table.Rows[i].GetCellule(2, new Normal.CodeEdi { code = table.Rows[i][0].ToString() }))
            };
        }

        /// <summary>
        /// Same layout and steps as GetValeursTableau, built on the Simplifie2017 model types.
        /// </summary>
        public static Simplifie2017.ValeursTableau GetValeursTableau2017(this DataTable table)
        {
            return new Simplifie2017.ValeursTableau
            {
                tableau = new Simplifie2017.Tableau { id = table.TableName },
                groupeValeurs = GetValeurs(table,
                    i => table.GetCellule(i, 2, new Simplifie2017.CodeEdi { code = table.Rows[i][0].ToString() }),
                    i => table.Rows[i].GetCellule(2, new Simplifie2017.CodeEdi { code = table.Rows[i][0].ToString() }))
            };
        }

        /// <summary>
        /// A row with a line number sets Index and takes the row overload; a row without one takes
        /// the table overload. A line number that is not a whole number is listed as an error.
        /// </summary>
        private static List<T> GetValeurs<T>(DataTable table, Func<int, T> cell, Func<int, T> numberedCell)
        {
            var valeurs = new List<T>();
            // Starting at 1 passes over the header row, so a sheet holding only a header yields an
            // empty list.
            for (int i = 1; i < table.Rows.Count; i++)
            {
                // A blank code in column 0 or a blank value in column 2 drops the row before its
                // line number is read.
                if (string.IsNullOrWhiteSpace(table.GetStringValue(i, 0)) || string.IsNullOrWhiteSpace(table.GetStringValue(i, 2)))
                    continue;
                // Column 3 holds the optional line number, and only a result above zero counts as
                // one.
                int ligne = table.GetIntValue(i, 3, false, table.TableName, "Numéro de ligne", true);
                // Index is set here because the DataRow builder reads it. For example, a row whose
                // line number is 3 sets Index to 3, and its cell gets numeroLigne 3. A row without
                // a number leaves Index as it was.
                if (ligne > 0)
                    Index = ligne;
                // Numbered rows go through the DataRow form, which sets numeroLigne, and all other
                // rows go through the table form, which sets none.
                valeurs.Add(ligne > 0 ? numberedCell(i) : cell(i));
            }
            return valeurs;
        }
    }
}
