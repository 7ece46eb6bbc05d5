using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using SimpleEdi.Helper;
using Xunit;

namespace SimpleEdi.Tests
{
    /// <summary>
    /// What the modules do around their own code: read an embedded template through the Excel
    /// reader, and write a model as the export does (XmlSerializer, then AppHelper.CompressFile).
    /// </summary>
    internal static class TestSupport
    {
        /// <summary>
        /// A sheet as the Excel reader gives it: no header row, one object column per cell.
        /// </summary>
        internal static DataTable Table(params object[][] rows)
        {
            var table = new DataTable("Feuille");
            for (int column = 0; column < rows.Max(row => row.Length); column++)
                table.Columns.Add(null, typeof(object));
            foreach (var row in rows)
                table.Rows.Add(row.Select(value => value ?? DBNull.Value).ToArray());
            return table;
        }

        /// <summary>
        /// Calls a private rule of a view model, as its import does.
        /// </summary>
        internal static T Invoke<T>(object target, string method, params object[] args)
        {
            return (T)target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// The labels that a template offers in a list, kept in a hidden column of PagePrincipale.
        /// </summary>
        internal static string[] ListValues(DataTable page, int column)
        {
            return page.Rows.Cast<DataRow>().Select(row => row[column].ToString()).TakeWhile(text => text != "").ToArray();
        }

        internal static DataSet ReadTemplate(string name)
        {
            var stream = FileHelper.GetFileFormRessoureces(name);
            Assert.NotNull(stream);
            var reader = Excel.ExcelReaderFactory.CreateOpenXmlReader(stream);
            var data = reader.AsDataSet();
            reader.Close();
            return data;
        }

        /// <summary>
        /// Writes the model to a file, compresses it beside itself, checks the zip holds that file
        /// alone under its own name, and returns the XML.
        /// </summary>
        internal static string Export<T>(T model)
        {
            var folder = Path.Combine(Path.GetTempPath(), "SimpleEdiTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var file = Path.Combine(folder, "declaration.xml");
                using (var writer = new StreamWriter(file))
                    new XmlSerializer(typeof(T)).Serialize(writer, model);
                AppHelper.CompressFile(file);
                var zip = Path.Combine(folder, "declaration.zip");
                Assert.True(File.Exists(zip), "the zip is written beside the XML");
                var xml = File.ReadAllBytes(file);
                using (var archive = ZipFile.OpenRead(zip))
                {
                    var entry = Assert.Single(archive.Entries);
                    Assert.Equal("declaration.xml", entry.FullName);
                    using (var content = new MemoryStream())
                    {
                        entry.Open().CopyTo(content);
                        Assert.Equal(xml, content.ToArray());
                    }
                }
                return Encoding.UTF8.GetString(xml);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
