/*
 * A Doctorant record: names, personal address, two identity numbers and a gross allowance amount.
 * Element names come from the properties.
 */
namespace SimpleEdi.Models
{
    public class Doctorant
    {
        public string nom { get; set; }
        public string prenom { get; set; }
        public string adressePersonnelle { get; set; }
        public string numCNI { get; set; }
        public string numCE { get; set; }
        public double mtBrutIndemnites { get; set; }
    }
}
