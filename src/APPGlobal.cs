namespace SimpleEdi
{
    /// <summary>
    /// The licence state read by the hub and the modules. It starts with no flag set; only the
    /// licence code (Secure, KeyView) replaces it.
    /// </summary>
    public static class APPGlobal
    {
        public static DataSerial DataSerial { get; set; } = new DataSerial();
    }
}
