/*
 * Carries one message with the page and the field it refers to.
 */
namespace SimpleEdi.Model {
    public class Erreur
    {
        public string Page { get; set; }
        public string Champs { get; set; }
        public string Message { get; set; }
    }
}
