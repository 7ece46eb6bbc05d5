namespace SimpleEdi.Helper
{
    using System.IO;
    using System.Reflection;

    internal static class FileHelper
    {
        internal static Stream GetFileFormRessoureces(string name)
        {
            var assembly = Assembly.GetExecutingAssembly();
            // Looks up "SimpleEdi." plus name; returns null if there is no such resource.
            var stream = assembly.GetManifestResourceStream("SimpleEdi." + name);
            return stream;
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
    }
}
