namespace SimpleEdi.ViewModel
{
    /// <summary>
    /// Company header of the TVA declaration, read from the template's PagePrincipale.
    /// </summary>
    public class SocieteVM
    {
        public string RS { get; set; }
        public string IFS { get; set; }
        public string ICE { get; set; }
        public int Regime { get; set; }
        public int periode { get; set; }
        public int annee { get; set; }
    }
}
