/*
 * Pairs a Value string with a Text string, as plain data with no logic.
 */
namespace SimpleEdi.Model {
    public class SelectItem
    {
        public string Value { get; set; }
        public string Text { get; set; }
    }
}
