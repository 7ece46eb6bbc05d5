/*
 * Wraps one string code; its public parameterless constructor lets XmlSerializer create it.
 */
namespace SimpleEdi.Models
{
    public class Commune
    {
        public string code { get; set; }


        public Commune()
        {
            
        }
    }
}
