/*
 * Supplies the fixed reference lists used for VAT declarations: the deductible VAT codes with
 * their designation and rate, and the payment modes with their code and label. Each list method
 * builds a new list on every call, so callers may change what they receive without affecting later
 * calls. The two lookup methods search these lists and return null for a null or empty code and
 * for a code that matches no entry.
 */
using SimpleEdi.Model;
using System.Collections.Generic;
using System.Linq;

namespace SimpleEdi.Helper
{
    public static class TvaHelper
    {
        /// <summary>
        /// Codes rise but are not contiguous (154, 159 and 161 are absent, among others), so a code
        /// cannot be used as an index into the list. Taux holds the rate as a whole percent from 0
        /// to 100. Entries with Taux 0 include totals and credit lines whose designation refers to
        /// other codes, such as 190, 200 and 205, so Taux 0 does not always mean a zero-rate
        /// purchase.
        /// </summary>
        internal static List<CodeTvaItem> GetListTvaRecuperableCode()
        {
            return new List<CodeTvaItem> {
                new CodeTvaItem{ Code=133, Disgnation="Autres prestations de services 14%",Taux=14},
                new CodeTvaItem{ Code=134, Disgnation="Autres achats 16%",Taux=16},
                new CodeTvaItem{ Code=135, Disgnation="Autres achats de services 14%",Taux=14},
                new CodeTvaItem{ Code=136, Disgnation="Autres achats de services 12%",Taux=12},
                new CodeTvaItem{ Code=137, Disgnation="Autres achats de services 11%",Taux=11},
                new CodeTvaItem{ Code=138, Disgnation="Autres achats de services 8%",Taux=8},
                new CodeTvaItem{ Code=139, Disgnation="Autres achats de services 7%",Taux=7},
                new CodeTvaItem{ Code=140, Disgnation="Achats de Prestation de services 20%",Taux=20},
                new CodeTvaItem{ Code=141, Disgnation="Prestation Sce Transport 16%",Taux=16},
                new CodeTvaItem{ Code=142, Disgnation="Prestation Sce Opérations de banque 10%",Taux=10},
                new CodeTvaItem{ Code=143, Disgnation="Prestation Sce Hôtels de voyageurs, et ensembles immobiliers à destination 10%",Taux=10},
                new CodeTvaItem{ Code=144, Disgnation="Prestation SceLes opératios des avocats, interprètes,notaires,adoul, huissiers de justices et vétérinaires 10%",Taux=10},
                new CodeTvaItem{ Code=145, Disgnation="Achat non immobilisé à l'importation 20%",Taux=20},
                new CodeTvaItem{ Code=146, Disgnation="Achat non immobilisé à l'intérieur 20%",Taux=20},
                new CodeTvaItem{ Code=147, Disgnation="Achat non immobilisé à l'importation 14%",Taux=14},
                new CodeTvaItem{ Code=148, Disgnation="Achat non immobilisé à l'intérieur 14%",Taux=14},
                new CodeTvaItem{ Code=149, Disgnation="Achat non immobilisé à l'importation 10%",Taux=10},
                new CodeTvaItem{ Code=150, Disgnation="Achat non immobilisé à l'intérieur 10%",Taux=10},
                new CodeTvaItem{ Code=151, Disgnation="Achat non immobilisé à l'importation 7%",Taux=7},
                new CodeTvaItem{ Code=152, Disgnation="Achat non immobilisé à l'intérieur 7%",Taux=7},
                new CodeTvaItem{ Code=153, Disgnation="Autres prestations de services 10%",Taux=10},
                new CodeTvaItem{ Code=155, Disgnation="Travaux à façon 20%",Taux=20},
                new CodeTvaItem{ Code=156, Disgnation="Sous-traitance (travaux immobiliers) 20%",Taux=20},
                new CodeTvaItem{ Code=157, Disgnation="Déduction Prévue par l'article 125-VII du CGI (1/5 du montant de la TVA payée au cours du mois 12/2013) 100%",Taux=100},
                new CodeTvaItem{ Code=158, Disgnation="TVA non apparente (article 125 ter du CGI) 100%",Taux=100},
                new CodeTvaItem{ Code=160, Disgnation="Autres immobilisations 10%",Taux=10},
                new CodeTvaItem{ Code=162, Disgnation="Achat immobilisation à l'importation 20%",Taux=20},
                new CodeTvaItem{ Code=163, Disgnation="Achat immobilisation à l'intérieur 20%",Taux=20},
                new CodeTvaItem{ Code=164, Disgnation="Livraison à soi-même autre que les constructions 20%",Taux=20},
                new CodeTvaItem{ Code=165, Disgnation="Installation et pose 20%",Taux=20},
                new CodeTvaItem{ Code=166, Disgnation="Constructions 20%",Taux=20},
                new CodeTvaItem{ Code=167, Disgnation="Livraison à soi-même de constructions 20%",Taux=20},
                new CodeTvaItem{ Code=168, Disgnation="autres immobilisations 14%",Taux=14},
                new CodeTvaItem{ Code=169, Disgnation="autres immobilisations  7%",Taux=7},
                new CodeTvaItem{ Code=170, Disgnation="Crédit de la période précédente 0%",Taux=0},
                new CodeTvaItem{ Code=171, Disgnation="Autres prestations de services 13%",Taux=13},
                new CodeTvaItem{ Code=173, Disgnation="TVA déduite dans le cadre du régime particulier d’auto-liquidation (article 125 quinquies) 100%",Taux=100},
                new CodeTvaItem{ Code=180, Disgnation="Déduction complémentaires de la régularisation du prorata",Taux=0},
                new CodeTvaItem{ Code=181, Disgnation="Fraction du crédit de taxe cumulé",Taux=100},
                new CodeTvaItem{ Code=182, Disgnation="Total des déductions",Taux=0},
                new CodeTvaItem{ Code=185, Disgnation="Montant du crédit annulé, demeurant imputable, n'ayant pas donné lieu au remboursement au titre des biens d'investissement(3)",Taux=0},
                new CodeTvaItem{ Code=186, Disgnation="Montant demandé en remboursement au titre des biens d'investissement (article 103 bis du CGI)",Taux=0},
                new CodeTvaItem{ Code=187, Disgnation="Montant du remboursement ordonnancé (article 103 du CGI)",Taux=0},
                new CodeTvaItem{ Code=190, Disgnation="Total de la TVA déductible ((lignes 182 à 185) - (186 et 187))",Taux=0},
                new CodeTvaItem{ Code=200, Disgnation="TVA due (132 - 190 )",Taux=0},
                new CodeTvaItem{ Code=201, Disgnation="Crédit à reporter (en rouge ) (190 - 132)",Taux=0},
                new CodeTvaItem{ Code=204, Disgnation="Crédit accompagné de paiement y compris la TVA due dans le cadre de l'article 115 du CGI.",Taux=0},
                new CodeTvaItem{ Code=205, Disgnation="TVA due de la période [(132-(182+180)] ou crédit de la période [(182 +180) –132]",Taux=0}
            };
        }
        /// <summary>
        /// Value is the code stored as a string from "1" to "7", and Text is the French label shown
        /// to the user; ModePaiementConverter reads Text through this list.
        /// </summary>
        internal static List<SelectItem> GetListModePaiements()
        {
            return new List<SelectItem> {
                new SelectItem{ Value = "1", Text="Espèces" },
                new SelectItem{ Value = "2", Text="Chèques" },
                new SelectItem{ Value = "3", Text="Prélevement" },
                new SelectItem{ Value = "4", Text="Virement" },
                new SelectItem{ Value = "5", Text="Effet" },
                new SelectItem{ Value = "6", Text="Compensation" },
                new SelectItem{ Value = "7", Text="Autres" }
            };
        }

        internal static SelectItem GetModePaiementByCode(string code)
        {
            // Null and empty are rejected first because code.Trim below would throw on null.
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }
            // The code is trimmed before comparing, so " 3 " finds "Prélevement"; a code outside
            // "1" to "7" makes FirstOrDefault return null.
            return  GetListModePaiements().Where(a=>a.Value==code.Trim()).FirstOrDefault();
        }
        internal static CodeTvaItem GetTvaRecuperableCodeByCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }
            int ccode;
            // A failed parse leaves ccode at 0, and no entry has code 0, so text such as "abc"
            // yields null; int.TryParse also accepts surrounding spaces, so " 140 " finds code
            // 140.
            int.TryParse(code, out ccode);

            // The list is rebuilt for each lookup, so every call searches all 48 entries linearly,
            // and the first entry with a matching code is returned.
            return GetListTvaRecuperableCode().Where(a => a.Code == ccode).FirstOrDefault();
        }
    }
}
