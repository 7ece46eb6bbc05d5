
/*
 * Holds an int code, a label and a float rate; Title joins code and label with a hyphen, so code 5
 * and label X give 5-X.
 */
namespace SimpleEdi.Model {
    public class CodeTvaItem
    {
        public int Code { get; set; }
        public string Disgnation { get; set; }

        public float Taux { get; set; }
        public string Title
        {
            get
            {
                return $"{Code}-{Disgnation}";
            }
        }
    }
}
