// Stand-in for the ExcelDataReader 2.x API that SimpleEdi calls (namespace Excel). Only 3.6.0 is
// served, whose API differs and has no AsDataSet, so this hands on to ExcelDataReader 3.6.0.
using System;
using System.Data;
using System.IO;

namespace Excel
{
    public interface IExcelDataReader : IDisposable
    {
        /// <summary>
        /// One DataTable per sheet, named after the sheet, with no header row: every row and
        /// column from A1, so Rows[8][5] is cell F9. An empty cell is DBNull.
        /// </summary>
        DataSet AsDataSet();

        void Close();
    }

    public static class ExcelReaderFactory
    {
        public static IExcelDataReader CreateOpenXmlReader(Stream stream)
        {
            return new OpenXmlReader(ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(stream));
        }
    }

    internal class OpenXmlReader : IExcelDataReader
    {
        private readonly ExcelDataReader.IExcelDataReader reader;

        internal OpenXmlReader(ExcelDataReader.IExcelDataReader reader)
        {
            this.reader = reader;
        }

        public DataSet AsDataSet()
        {
            var dataSet = new DataSet();
            do
            {
                var table = new DataTable(reader.Name);
                for (int column = 0; column < reader.FieldCount; column++)
                    table.Columns.Add(null, typeof(object));
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    for (int column = 0; column < values.Length; column++)
                        values[column] = reader.GetValue(column) ?? DBNull.Value;
                    table.Rows.Add(values);
                }
                dataSet.Tables.Add(table);
            } while (reader.NextResult());
            return dataSet;
        }

        public void Close()
        {
            reader.Close();
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
