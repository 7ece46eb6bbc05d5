/*
 * Pairs a string code with a name, as plain data with no logic.
 */
namespace SimpleEdi.Model
{
    public class Communedb
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
