namespace SimpleEdi.Helper
{
    using System.Data;
    using System.IO;
    using System.Reflection;

    internal static class FileHelper
    {
        internal static Stream GetFileFormRessoureces(string name)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // Looks up "SimpleEdi." plus name; returns null if there is no such resource.
            return assembly.GetManifestResourceStream("SimpleEdi." + name);
        }

        /// <summary>
        /// Overwrites path, copies from the stream's current position, and leaves the stream open.
        /// </summary>
        internal static void SaveFile(Stream file, string path)
        {
            using (var outStream = new FileStream(path, FileMode.Create))
            {
                file.CopyTo(outStream);
            }
        }

        /// <summary>
        /// Reads the workbook at path through the Excel reader, one table per sheet, and closes the
        /// file on every path, so a failed read leaves it unlocked.
        /// </summary>
        internal static DataSet ReadWorkbook(string path)
        {
            using (var stream = File.Open(path, FileMode.Open, FileAccess.Read))
            using (var reader = Excel.ExcelReaderFactory.CreateOpenXmlReader(stream))
                return reader.AsDataSet();
        }
    }
}
