/*
 * Holds a fixed lookup from ISO 3166-1 three-letter country codes to their two-letter forms,
 * filled once by the static constructor and read through the shared conCodes field. Other code
 * reads it by key; for example, conCodes["USA"] yields "US". The table holds 249 pairs, one per
 * Add call, and is built before the class is first used. Keys are matched exactly and
 * case-sensitively, so lowercase or padded codes are not found. Nothing in the class removes
 * entries, but the field is internal and not read-only, so any code in the assembly can change the
 * dictionary.
 */
using System.Collections.Generic;

namespace goAMLXValidator
{
    /// <summary>
    /// Static, so the table is shared by the whole process and never created per instance.
    /// </summary>
    static class CountryCodes
    {
        /// <summary>
        /// Keys are three-letter codes and values are two-letter codes, and the default string
        /// comparer makes lookups ordinal and case-sensitive. Reading a missing key through the
        /// indexer throws KeyNotFoundException, while TryGetValue returns false, so code that may
        /// meet unknown codes needs TryGetValue or ContainsKey.
        /// </summary>
        internal static Dictionary<string, string> conCodes;

        /// <summary>
        /// Runs once, before the first access to conCodes, so callers never see a half-filled
        /// table. If any Add throws, the type fails to initialise and each later use of
        /// CountryCodes throws TypeInitializationException.
        /// </summary>
        static CountryCodes()
        {
            // Created empty with no initial capacity, so it grows as the entries below arrive;
            // nothing rebuilds it after this constructor.
            conCodes = new Dictionary<string, string>();
            // Add throws ArgumentException on a key that is already present, so a new pair must
            // use a three-letter code not yet listed, and changing a mapping means editing its
            // existing line.
            conCodes.Add("AFG", "AF");
            conCodes.Add("ALA", "AX");
            conCodes.Add("ALB", "AL");
            conCodes.Add("DZA", "DZ");
            conCodes.Add("ASM", "AS");
            conCodes.Add("AND", "AD");
            conCodes.Add("AGO", "AO");
            conCodes.Add("AIA", "AI");
            conCodes.Add("ATA", "AQ");
            conCodes.Add("ATG", "AG");
            conCodes.Add("ARG", "AR");
            conCodes.Add("ARM", "AM");
            conCodes.Add("ABW", "AW");
            conCodes.Add("AUS", "AU");
            conCodes.Add("AUT", "AT");
            conCodes.Add("AZE", "AZ");
            conCodes.Add("BHS", "BS");
            conCodes.Add("BHR", "BH");
            conCodes.Add("BGD", "BD");
            conCodes.Add("BRB", "BB");
            conCodes.Add("BLR", "BY");
            conCodes.Add("BEL", "BE");
            conCodes.Add("BLZ", "BZ");
            conCodes.Add("BEN", "BJ");
            conCodes.Add("BMU", "BM");
            conCodes.Add("BTN", "BT");
            conCodes.Add("BOL", "BO");
            conCodes.Add("BES", "BQ");
            conCodes.Add("BIH", "BA");
            conCodes.Add("BWA", "BW");
            conCodes.Add("BVT", "BV");
            conCodes.Add("BRA", "BR");
            conCodes.Add("IOT", "IO");
            conCodes.Add("BRN", "BN");
            conCodes.Add("BGR", "BG");
            conCodes.Add("BFA", "BF");
            conCodes.Add("BDI", "BI");
            conCodes.Add("CPV", "CV");
            conCodes.Add("KHM", "KH");
            conCodes.Add("CMR", "CM");
            conCodes.Add("CAN", "CA");
            // The two-letter value is not always the first two letters of the key: "CYM" maps to
            // "KY", not to "CY", which is the value for "CYP".
            conCodes.Add("CYM", "KY");
            conCodes.Add("CAF", "CF");
            conCodes.Add("TCD", "TD");
            conCodes.Add("CHL", "CL");
            conCodes.Add("CHN", "CN");
            conCodes.Add("CXR", "CX");
            conCodes.Add("CCK", "CC");
            conCodes.Add("COL", "CO");
            // "COM" maps to "KM", so values must be looked up here and cannot be derived by
            // cutting the key short.
            conCodes.Add("COM", "KM");
            conCodes.Add("COD", "CD");
            conCodes.Add("COG", "CG");
            conCodes.Add("COK", "CK");
            conCodes.Add("CRI", "CR");
            conCodes.Add("CIV", "CI");
            conCodes.Add("HRV", "HR");
            conCodes.Add("CUB", "CU");
            conCodes.Add("CUW", "CW");
            conCodes.Add("CYP", "CY");
            conCodes.Add("CZE", "CZ");
            conCodes.Add("DNK", "DK");
            conCodes.Add("DJI", "DJ");
            conCodes.Add("DMA", "DM");
            conCodes.Add("DOM", "DO");
            conCodes.Add("ECU", "EC");
            conCodes.Add("EGY", "EG");
            conCodes.Add("SLV", "SV");
            conCodes.Add("GNQ", "GQ");
            conCodes.Add("ERI", "ER");
            conCodes.Add("EST", "EE");
            // "SWZ" maps to "SZ", which skips the key's middle letter.
            conCodes.Add("SWZ", "SZ");
            conCodes.Add("ETH", "ET");
            conCodes.Add("FLK", "FK");
            conCodes.Add("FRO", "FO");
            conCodes.Add("FJI", "FJ");
            conCodes.Add("FIN", "FI");
            conCodes.Add("FRA", "FR");
            conCodes.Add("GUF", "GF");
            conCodes.Add("PYF", "PF");
            conCodes.Add("ATF", "TF");
            conCodes.Add("GAB", "GA");
            conCodes.Add("GMB", "GM");
            conCodes.Add("GEO", "GE");
            conCodes.Add("DEU", "DE");
            conCodes.Add("GHA", "GH");
            conCodes.Add("GIB", "GI");
            conCodes.Add("GRC", "GR");
            conCodes.Add("GRL", "GL");
            conCodes.Add("GRD", "GD");
            conCodes.Add("GLP", "GP");
            conCodes.Add("GUM", "GU");
            conCodes.Add("GTM", "GT");
            conCodes.Add("GGY", "GG");
            conCodes.Add("GIN", "GN");
            conCodes.Add("GNB", "GW");
            conCodes.Add("GUY", "GY");
            conCodes.Add("HTI", "HT");
            conCodes.Add("HMD", "HM");
            conCodes.Add("VAT", "VA");
            conCodes.Add("HND", "HN");
            conCodes.Add("HKG", "HK");
            conCodes.Add("HUN", "HU");
            conCodes.Add("ISL", "IS");
            conCodes.Add("IND", "IN");
            conCodes.Add("IDN", "ID");
            conCodes.Add("IRN", "IR");
            conCodes.Add("IRQ", "IQ");
            conCodes.Add("IRL", "IE");
            conCodes.Add("IMN", "IM");
            conCodes.Add("ISR", "IL");
            conCodes.Add("ITA", "IT");
            conCodes.Add("JAM", "JM");
            conCodes.Add("JPN", "JP");
            conCodes.Add("JEY", "JE");
            conCodes.Add("JOR", "JO");
            conCodes.Add("KAZ", "KZ");
            conCodes.Add("KEN", "KE");
            conCodes.Add("KIR", "KI");
            // "PRK" and "KOR" give "KP" and "KR", so the key's first letter does not predict the
            // value's first letter.
            conCodes.Add("PRK", "KP");
            conCodes.Add("KOR", "KR");
            conCodes.Add("KWT", "KW");
            conCodes.Add("KGZ", "KG");
            conCodes.Add("LAO", "LA");
            conCodes.Add("LVA", "LV");
            conCodes.Add("LBN", "LB");
            conCodes.Add("LSO", "LS");
            conCodes.Add("LBR", "LR");
            conCodes.Add("LBY", "LY");
            conCodes.Add("LIE", "LI");
            conCodes.Add("LTU", "LT");
            conCodes.Add("LUX", "LU");
            conCodes.Add("MAC", "MO");
            conCodes.Add("MKD", "MK");
            conCodes.Add("MDG", "MG");
            conCodes.Add("MWI", "MW");
            conCodes.Add("MYS", "MY");
            conCodes.Add("MDV", "MV");
            conCodes.Add("MLI", "ML");
            conCodes.Add("MLT", "MT");
            conCodes.Add("MHL", "MH");
            conCodes.Add("MTQ", "MQ");
            conCodes.Add("MRT", "MR");
            conCodes.Add("MUS", "MU");
            // "MYT" maps to "YT", which takes the key's last two letters instead of its first two.
            conCodes.Add("MYT", "YT");
            conCodes.Add("MEX", "MX");
            conCodes.Add("FSM", "FM");
            conCodes.Add("MDA", "MD");
            conCodes.Add("MCO", "MC");
            conCodes.Add("MNG", "MN");
            conCodes.Add("MNE", "ME");
            conCodes.Add("MSR", "MS");
            conCodes.Add("MAR", "MA");
            conCodes.Add("MOZ", "MZ");
            conCodes.Add("MMR", "MM");
            conCodes.Add("NAM", "NA");
            conCodes.Add("NRU", "NR");
            conCodes.Add("NPL", "NP");
            conCodes.Add("NLD", "NL");
            conCodes.Add("NCL", "NC");
            conCodes.Add("NZL", "NZ");
            conCodes.Add("NIC", "NI");
            conCodes.Add("NER", "NE");
            conCodes.Add("NGA", "NG");
            conCodes.Add("NIU", "NU");
            conCodes.Add("NFK", "NF");
            conCodes.Add("MNP", "MP");
            conCodes.Add("NOR", "NO");
            conCodes.Add("OMN", "OM");
            conCodes.Add("PAK", "PK");
            conCodes.Add("PLW", "PW");
            conCodes.Add("PSE", "PS");
            conCodes.Add("PAN", "PA");
            conCodes.Add("PNG", "PG");
            conCodes.Add("PRY", "PY");
            conCodes.Add("PER", "PE");
            conCodes.Add("PHL", "PH");
            conCodes.Add("PCN", "PN");
            conCodes.Add("POL", "PL");
            conCodes.Add("PRT", "PT");
            conCodes.Add("PRI", "PR");
            conCodes.Add("QAT", "QA");
            conCodes.Add("REU", "RE");
            conCodes.Add("ROU", "RO");
            conCodes.Add("RUS", "RU");
            conCodes.Add("RWA", "RW");
            conCodes.Add("BLM", "BL");
            conCodes.Add("SHN", "SH");
            conCodes.Add("KNA", "KN");
            conCodes.Add("LCA", "LC");
            conCodes.Add("MAF", "MF");
            conCodes.Add("SPM", "PM");
            conCodes.Add("VCT", "VC");
            conCodes.Add("WSM", "WS");
            conCodes.Add("SMR", "SM");
            conCodes.Add("STP", "ST");
            conCodes.Add("SAU", "SA");
            conCodes.Add("SEN", "SN");
            // "SRB" maps to "RS". Truncating the key would give "SR", which is the value for
            // "SUR", so a string rule would return a code that belongs to a different key.
            conCodes.Add("SRB", "RS");
            conCodes.Add("SYC", "SC");
            conCodes.Add("SLE", "SL");
            conCodes.Add("SGP", "SG");
            conCodes.Add("SXM", "SX");
            conCodes.Add("SVK", "SK");
            conCodes.Add("SVN", "SI");
            conCodes.Add("SLB", "SB");
            conCodes.Add("SOM", "SO");
            conCodes.Add("ZAF", "ZA");
            conCodes.Add("SGS", "GS");
            conCodes.Add("SSD", "SS");
            conCodes.Add("ESP", "ES");
            conCodes.Add("LKA", "LK");
            conCodes.Add("SDN", "SD");
            conCodes.Add("SUR", "SR");
            conCodes.Add("SJM", "SJ");
            conCodes.Add("SWE", "SE");
            conCodes.Add("CHE", "CH");
            conCodes.Add("SYR", "SY");
            conCodes.Add("TWN", "TW");
            conCodes.Add("TJK", "TJ");
            conCodes.Add("TZA", "TZ");
            conCodes.Add("THA", "TH");
            conCodes.Add("TLS", "TL");
            conCodes.Add("TGO", "TG");
            conCodes.Add("TKL", "TK");
            conCodes.Add("TON", "TO");
            conCodes.Add("TTO", "TT");
            conCodes.Add("TUN", "TN");
            conCodes.Add("TUR", "TR");
            conCodes.Add("TKM", "TM");
            conCodes.Add("TCA", "TC");
            conCodes.Add("TUV", "TV");
            conCodes.Add("UGA", "UG");
            conCodes.Add("UKR", "UA");
            // "ARE" gives "AE", which again differs from the key's first two letters.
            conCodes.Add("ARE", "AE");
            // A lookup of "GBR" gives "GB", while the indexer with "UK" or "gbr" throws, because
            // neither is a key.
            conCodes.Add("GBR", "GB");
            conCodes.Add("UMI", "UM");
            conCodes.Add("USA", "US");
            conCodes.Add("URY", "UY");
            conCodes.Add("UZB", "UZ");
            conCodes.Add("VUT", "VU");
            conCodes.Add("VEN", "VE");
            conCodes.Add("VNM", "VN");
            conCodes.Add("VGB", "VG");
            conCodes.Add("VIR", "VI");
            conCodes.Add("WLF", "WF");
            conCodes.Add("ESH", "EH");
            conCodes.Add("YEM", "YE");
            conCodes.Add("ZMB", "ZM");
            // Dictionary checks keys only and never checks values, so two keys could share a value
            // without error, and a reverse lookup from two-letter to three-letter codes would need
            // its own map.
            conCodes.Add("ZWE", "ZW");
        }
    }
}
