/*
 * Pairs an exempted amount with the code of its nature, held in a separate RefNatureElementExonere
 * object.
 */
namespace SimpleEdi.Models
{
    public class ElementExonerePP
    {
        public double montantExonere { get; set; }

        public RefNatureElementExonere refNatureElementExonere { get; set; }
    }

    public class RefNatureElementExonere
    {
        public string code { get; set; }
    }
}
