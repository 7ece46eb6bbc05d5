namespace SimpleEdi
{
    /// <summary>
    /// Column positions on the IR template's Permanents sheet. The gross taxable income column is
    /// found by the import's header scan; the nine columns read after it follow it in this order.
    /// </summary>
    public static class Constant
    {
        public static int IR_Permanents_MtRevenuBrutImposable { get; set; }
        public static int IR_Permanents_TauxFraisPros => IR_Permanents_MtRevenuBrutImposable + 1;
        public static int IR_Permanents_MtFraisPros => IR_Permanents_MtRevenuBrutImposable + 2;
        public static int IR_Permanents_MtCotisationAssuranceRetraite => IR_Permanents_MtRevenuBrutImposable + 3;
        public static int IR_Permanents_MtAutresRetenues => IR_Permanents_MtRevenuBrutImposable + 4;
        public static int IR_Permanents_MtEcheancesPreleves => IR_Permanents_MtRevenuBrutImposable + 5;
        public static int IR_Permanents_Date_AC => IR_Permanents_MtRevenuBrutImposable + 6;
        public static int IR_Permanents_Date_PH => IR_Permanents_MtRevenuBrutImposable + 7;
        public static int IR_Permanents_MtRevenuNetImposable => IR_Permanents_MtRevenuBrutImposable + 8;
        public static int IR_Permanents_MtIrPreleve => IR_Permanents_MtRevenuBrutImposable + 9;
    }
}
