/*
 * Public auto-property holder with no behaviour: a key string, an email string, an integer number
 * and ten boolean flags, all readable and settable, defaulting to null, zero and false until
 * assigned.
 */
namespace SimpleEdi {

    public class DataSerial {
        public string Key { get; set; }
        public string Email { get; set; }
        public int Number { get; set; }
        public bool HasTVA { get;  set; }
        public bool HasIS { get; set; }
        public bool HasISPlus { get;  set; }
        public bool HasIR { get;  set; }
        public bool HasISSimplifie { get;  set; }
        public bool HasSalesState { get;  set; }
        public bool HasTaxPro { get;  set; }
        public bool HasPaymentDeadLine { get;  set; }
        public bool HasNonResidentTav { get;  set; }
        public bool HasTavRas { get;  set; }
    }
}
