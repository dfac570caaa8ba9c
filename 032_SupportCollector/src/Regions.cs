/*
 * Maps the current region's two-letter ISO 3166 code to one of four licensed regions and returns
 * that region's number, or -1 when the code is not in the table. The code comes from
 * RegionInfo.CurrentRegion, so the result follows the user's Windows regional settings. The table
 * is a fresh dictionary built on each call, and its only user here is GetSystemsLicensedRegion.
 */
using System.Collections.Generic;
using System.Globalization;

namespace SupportCollector
{
    /// <summary>
    /// Has no instance state; callers use its static method and nested enum.
    /// </summary>
    class Regions
    {
        /// <summary>
        /// These int values are what GetSystemsLicensedRegion returns, so inserting or reordering
        /// members would silently change the numbers that callers receive.
        /// </summary>
        public enum LicensedRegions : int
        {
            /// <summary>
            /// Pinned at 0; the members after it take 1, 2 and 3 in declaration order, so Japan is
            /// 3.
            /// </summary>
            America = 0,
            EMEA,
            Asia,
            /// <summary>
            /// Only the "JP" key maps here; the other Asian codes in the table map to Asia.
            /// </summary>
            Japan
        }

        /// <summary>
        /// Allocates a new dictionary on each call instead of caching one, so the table cannot be
        /// changed between lookups.
        /// </summary>
        private static Dictionary<string, LicensedRegions> GetRegionDictonary()
        {
            // Keys are uppercase alpha-2 codes and the dictionary uses the default case-sensitive
            // comparer, so a lowercase key would never match. A repeated key would make this
            // collection initializer throw ArgumentException on every call, so each code may
            // appear only once.
            return new Dictionary<string, LicensedRegions>
               {
                   {"AT", LicensedRegions.EMEA},
{"AU", LicensedRegions.Asia},
{"AR", LicensedRegions.America},
{"AS", LicensedRegions.America},
{"AO", LicensedRegions.EMEA},
{"AD", LicensedRegions.EMEA},
{"AM", LicensedRegions.EMEA},
{"AL", LicensedRegions.EMEA},
{"AZ", LicensedRegions.EMEA},
{"DZ", LicensedRegions.EMEA},
{"AF", LicensedRegions.EMEA},
{"AG", LicensedRegions.America},
{"AW", LicensedRegions.America},
{"AI", LicensedRegions.America},
{"BY", LicensedRegions.EMEA},
{"BJ", LicensedRegions.EMEA},
{"BA", LicensedRegions.EMEA},
{"BO", LicensedRegions.America},
{"BZ", LicensedRegions.America},
{"BD", LicensedRegions.Asia},
{"BS", LicensedRegions.America},
{"BE", LicensedRegions.EMEA},
{"BW", LicensedRegions.EMEA},
{"BH", LicensedRegions.EMEA},
{"BI", LicensedRegions.EMEA},
{"BN", LicensedRegions.EMEA},
{"BG", LicensedRegions.EMEA},
{"IO", LicensedRegions.EMEA},
{"BF", LicensedRegions.EMEA},
{"BM", LicensedRegions.America},
{"BB", LicensedRegions.America},
{"BR", LicensedRegions.America},
{"BT", LicensedRegions.Asia},
{"KY", LicensedRegions.America},
{"CK", LicensedRegions.Asia},
{"CI", LicensedRegions.EMEA},
{"CX", LicensedRegions.Asia},
{"CL", LicensedRegions.America},
{"CN", LicensedRegions.Asia},
{"CD", LicensedRegions.EMEA},
{"CG", LicensedRegions.EMEA},
{"TD", LicensedRegions.EMEA},
{"KH", LicensedRegions.Asia},
{"CA", LicensedRegions.America},
{"CY", LicensedRegions.EMEA},
{"CV", LicensedRegions.EMEA},
{"CU", LicensedRegions.America},
{"CF", LicensedRegions.EMEA},
{"CR", LicensedRegions.America},
{"CO", LicensedRegions.America},
{"KM", LicensedRegions.America},
{"HR", LicensedRegions.EMEA},
{"CM", LicensedRegions.EMEA},
{"CZ", LicensedRegions.EMEA},
{"DK", LicensedRegions.EMEA},
{"DJ", LicensedRegions.EMEA},
{"DM", LicensedRegions.America},
{"DO", LicensedRegions.America},
{"SV", LicensedRegions.America},
{"ER", LicensedRegions.EMEA},
{"EE", LicensedRegions.EMEA},
{"GQ", LicensedRegions.EMEA},
{"EG", LicensedRegions.EMEA},
{"ET", LicensedRegions.EMEA},
{"EC", LicensedRegions.America},
{"TF", LicensedRegions.EMEA},
{"FR", LicensedRegions.EMEA},
{"PF", LicensedRegions.Asia},
{"GF", LicensedRegions.America},
{"FK", LicensedRegions.America},
{"FO", LicensedRegions.EMEA},
{"FJ", LicensedRegions.Asia},
{"FI", LicensedRegions.EMEA},
{"GW", LicensedRegions.EMEA},
{"GN", LicensedRegions.EMEA},
{"GR", LicensedRegions.EMEA},
{"DE", LicensedRegions.EMEA},
{"GL", LicensedRegions.EMEA},
{"GI", LicensedRegions.EMEA},
{"GH", LicensedRegions.EMEA},
{"GE", LicensedRegions.EMEA},
{"GA", LicensedRegions.EMEA},
{"GM", LicensedRegions.EMEA},
{"GY", LicensedRegions.America},
{"GT", LicensedRegions.America},
{"GD", LicensedRegions.America},
{"GU", LicensedRegions.America},
{"GP", LicensedRegions.America},
{"HT", LicensedRegions.America},
{"HN", LicensedRegions.America},
{"HU", LicensedRegions.EMEA},
{"HK", LicensedRegions.Asia},
{"IS", LicensedRegions.EMEA},
{"IN", LicensedRegions.Asia},
{"IE", LicensedRegions.EMEA},
{"ID", LicensedRegions.Asia},
{"IQ", LicensedRegions.EMEA},
{"IT", LicensedRegions.EMEA},
{"IL", LicensedRegions.EMEA},
{"IR", LicensedRegions.EMEA},
{"JO", LicensedRegions.EMEA},
{"JP", LicensedRegions.Japan},
{"JM", LicensedRegions.America},
{"KG", LicensedRegions.EMEA},
{"KE", LicensedRegions.EMEA},
{"KZ", LicensedRegions.EMEA},
{"KW", LicensedRegions.EMEA},
{"KR", LicensedRegions.Asia},
{"KP", LicensedRegions.Asia},
{"LR", LicensedRegions.EMEA},
{"LT", LicensedRegions.EMEA},
{"LV", LicensedRegions.EMEA},
{"LY", LicensedRegions.EMEA},
{"LU", LicensedRegions.EMEA},
{"LS", LicensedRegions.EMEA},
{"LI", LicensedRegions.EMEA},
{"LB", LicensedRegions.EMEA},
{"LA", LicensedRegions.Asia},
{"MS", LicensedRegions.America},
{"YT", LicensedRegions.EMEA},
{"MT", LicensedRegions.EMEA},
{"MR", LicensedRegions.EMEA},
{"MU", LicensedRegions.EMEA},
{"MC", LicensedRegions.EMEA},
{"ML", LicensedRegions.EMEA},
{"MW", LicensedRegions.EMEA},
{"MD", LicensedRegions.EMEA},
{"MG", LicensedRegions.EMEA},
{"MK", LicensedRegions.EMEA},
{"MA", LicensedRegions.EMEA},
{"MZ", LicensedRegions.EMEA},
{"MQ", LicensedRegions.America},
{"MX", LicensedRegions.America},
{"FM", LicensedRegions.Asia},
{"MM", LicensedRegions.Asia},
{"MN", LicensedRegions.Asia},
{"MO", LicensedRegions.Asia},
{"MY", LicensedRegions.Asia},
{"MV", LicensedRegions.Asia},
{"NR", LicensedRegions.Asia},
{"NP", LicensedRegions.Asia},
{"NC", LicensedRegions.Asia},
{"NU", LicensedRegions.Asia},
{"NA", LicensedRegions.EMEA},
{"NO", LicensedRegions.EMEA},
{"NL", LicensedRegions.EMEA},
{"AN", LicensedRegions.America},
{"NI", LicensedRegions.America},
{"NE", LicensedRegions.EMEA},
{"NG", LicensedRegions.EMEA},
{"NZ", LicensedRegions.Asia},
{"NF", LicensedRegions.Asia},
{"MP", LicensedRegions.Asia},
{"OM", LicensedRegions.EMEA},
{"PL", LicensedRegions.EMEA},
{"PS", LicensedRegions.EMEA},
{"PT", LicensedRegions.EMEA},
{"PE", LicensedRegions.America},
{"PY", LicensedRegions.America},
{"PR", LicensedRegions.America},
{"PA", LicensedRegions.America},
{"PK", LicensedRegions.Asia},
{"PH", LicensedRegions.Asia},
{"PW", LicensedRegions.Asia},
{"PG", LicensedRegions.Asia},
{"QA", LicensedRegions.EMEA},
{"RO", LicensedRegions.EMEA},
{"RE", LicensedRegions.EMEA},
{"RU", LicensedRegions.EMEA},
{"RW", LicensedRegions.EMEA},
{"ST", LicensedRegions.EMEA},
{"SK", LicensedRegions.EMEA},
{"SH", LicensedRegions.EMEA},
{"SA", LicensedRegions.EMEA},
{"CH", LicensedRegions.EMEA},
{"SY", LicensedRegions.EMEA},
{"SE", LicensedRegions.EMEA},
{"SD", LicensedRegions.EMEA},
{"SO", LicensedRegions.EMEA},
{"SM", LicensedRegions.EMEA},
{"ES", LicensedRegions.EMEA},
{"SL", LicensedRegions.EMEA},
{"SI", LicensedRegions.EMEA},
{"SN", LicensedRegions.EMEA},
{"ZA", LicensedRegions.EMEA},
{"SC", LicensedRegions.EMEA},
{"CS", LicensedRegions.EMEA},
{"SZ", LicensedRegions.EMEA},
{"WS", LicensedRegions.America},
{"SR", LicensedRegions.America},
{"KN", LicensedRegions.America},
{"PM", LicensedRegions.America},
{"LC", LicensedRegions.America},
{"VC", LicensedRegions.America},
{"LK", LicensedRegions.Asia},
{"SB", LicensedRegions.Asia},
{"SG", LicensedRegions.Asia},
{"TZ", LicensedRegions.EMEA},
{"TM", LicensedRegions.EMEA},
{"TW", LicensedRegions.Asia},
{"TV", LicensedRegions.Asia},
{"TO", LicensedRegions.Asia},
{"TH", LicensedRegions.Asia},
{"TK", LicensedRegions.Asia},
{"TR", LicensedRegions.EMEA},
{"TN", LicensedRegions.EMEA},
{"TG", LicensedRegions.EMEA},
{"TJ", LicensedRegions.EMEA},
{"TT", LicensedRegions.America},
{"TC", LicensedRegions.America},
{"US", LicensedRegions.America},
{"UY", LicensedRegions.America},
{"GB", LicensedRegions.EMEA},
{"UA", LicensedRegions.EMEA},
{"UG", LicensedRegions.EMEA},
{"UZ", LicensedRegions.EMEA},
{"AE", LicensedRegions.EMEA},
{"VA", LicensedRegions.EMEA},
{"VU", LicensedRegions.Asia},
{"VN", LicensedRegions.Asia},
{"VG", LicensedRegions.America},
{"VI", LicensedRegions.America},
{"VE", LicensedRegions.America},
{"YE", LicensedRegions.EMEA},
{"ZW", LicensedRegions.EMEA},
{"ZM", LicensedRegions.EMEA}
               };
        }

        /// <summary>
        /// Returns a plain int instead of the enum and uses -1 as the not-found value, which no
        /// member has.
        /// </summary>
        public static int GetSystemsLicensedRegion()
        {
            // An uppercase code such as "US" for a user set to the United States; the table maps
            // that code to America, giving 0.
            string currentRegion = RegionInfo.CurrentRegion.TwoLetterISORegionName;
            // Rebuilt here for each call, as GetRegionDictonary shows.
            Dictionary<string, LicensedRegions> regionDictionary = GetRegionDictonary();
            // Guards the indexer, which would otherwise throw KeyNotFoundException for a code
            // missing from the table.
            if (regionDictionary.ContainsKey(currentRegion))
            {
                // For example, "DE" maps to EMEA and returns 1, while "JP" returns 3.
                return (int)regionDictionary[currentRegion];
            }
            else
            {
                // Any code absent from the table lands here, so callers must treat -1 as an
                // unknown region and not as an index.
                return -1;
            }
        }
    }
}
