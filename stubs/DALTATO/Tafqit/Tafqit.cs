// Stand-in for the maker's Tafqit (DALTATO.Tafqit, not served by any registry): writes an amount in words,
// in Arabic (language 1) or English (language 2), with the currency of the country code (ISO 3166 alpha-2).
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALTATO.Tafqit
{
    public static class Tafqit
    {
        private sealed class Currency
        {
            public string English;
            public string EnglishSub;
            public string Arabic;
            public string ArabicSub;
            public int SubUnits;
        }

        private static readonly Dictionary<string, Currency> Currencies = new Dictionary<string, Currency>(StringComparer.OrdinalIgnoreCase)
        {
            { "SA", new Currency { English = "Saudi Riyal", EnglishSub = "Halala", Arabic = "ريال سعودي", ArabicSub = "هللة", SubUnits = 100 } },
            { "EG", new Currency { English = "Egyptian Pound", EnglishSub = "Piaster", Arabic = "جنيه مصري", ArabicSub = "قرش", SubUnits = 100 } },
            { "AE", new Currency { English = "UAE Dirham", EnglishSub = "Fils", Arabic = "درهم إماراتي", ArabicSub = "فلس", SubUnits = 100 } },
            { "QA", new Currency { English = "Qatari Riyal", EnglishSub = "Dirham", Arabic = "ريال قطري", ArabicSub = "درهم", SubUnits = 100 } },
            { "OM", new Currency { English = "Omani Rial", EnglishSub = "Baisa", Arabic = "ريال عماني", ArabicSub = "بيسة", SubUnits = 1000 } },
            { "KW", new Currency { English = "Kuwaiti Dinar", EnglishSub = "Fils", Arabic = "دينار كويتي", ArabicSub = "فلس", SubUnits = 1000 } },
            { "BH", new Currency { English = "Bahraini Dinar", EnglishSub = "Fils", Arabic = "دينار بحريني", ArabicSub = "فلس", SubUnits = 1000 } },
            { "JO", new Currency { English = "Jordanian Dinar", EnglishSub = "Fils", Arabic = "دينار أردني", ArabicSub = "فلس", SubUnits = 1000 } }
        };

        private static readonly string[] EnglishOnes = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
            "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        private static readonly string[] EnglishTens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };
        private static readonly string[] EnglishScales = { "", "Thousand", "Million", "Billion", "Trillion" };

        private static readonly string[] ArabicOnes = { "صفر", "واحد", "اثنان", "ثلاثة", "أربعة", "خمسة", "ستة", "سبعة", "ثمانية", "تسعة", "عشرة",
            "أحد عشر", "اثنا عشر", "ثلاثة عشر", "أربعة عشر", "خمسة عشر", "ستة عشر", "سبعة عشر", "ثمانية عشر", "تسعة عشر" };
        private static readonly string[] ArabicTens = { "", "", "عشرون", "ثلاثون", "أربعون", "خمسون", "ستون", "سبعون", "ثمانون", "تسعون" };
        private static readonly string[] ArabicHundreds = { "", "مائة", "مائتان", "ثلاثمائة", "أربعمائة", "خمسمائة", "ستمائة", "سبعمائة", "ثمانمائة", "تسعمائة" };
        // Per scale: one, two, three to ten, eleven and more.
        private static readonly string[][] ArabicScales =
        {
            new[] { "", "", "", "" },
            new[] { "ألف", "ألفان", "آلاف", "ألف" },
            new[] { "مليون", "مليونان", "ملايين", "مليون" },
            new[] { "مليار", "ملياران", "مليارات", "مليار" },
            new[] { "تريليون", "تريليونان", "تريليونات", "تريليون" }
        };

        /// <summary>
        /// language 1 gives Arabic, any other value English. An unknown country code gives the words
        /// without a currency name, the fraction written as hundredths.
        /// </summary>
        public static string Convert(decimal amount, int language, string countryCode)
        {
            var arabic = language == 1;
            Currencies.TryGetValue(countryCode ?? string.Empty, out var currency);
            var subUnits = currency?.SubUnits ?? 100;

            amount = Math.Abs(amount);
            var whole = (long)Math.Floor(amount);
            var fraction = (long)Math.Round((amount - whole) * subUnits, MidpointRounding.AwayFromZero);
            if (fraction == subUnits)
            {
                whole++;
                fraction = 0;
            }

            if (arabic)
            {
                var text = ArabicWords(whole) + (currency != null ? " " + currency.Arabic : string.Empty);
                if (fraction > 0)
                    text += " و" + (currency != null ? ArabicWords(fraction) + " " + currency.ArabicSub : fraction + "/" + subUnits);
                return "فقط " + text + " لا غير";
            }

            var english = EnglishWords(whole) + (currency != null ? " " + currency.English : string.Empty);
            if (fraction > 0)
                english += " and " + (currency != null ? EnglishWords(fraction) + " " + currency.EnglishSub : fraction + "/" + subUnits);
            return english + " Only";
        }

        private static string EnglishWords(long number)
        {
            if (number == 0)
                return EnglishOnes[0];

            var parts = new List<string>();
            var scale = 0;
            while (number > 0)
            {
                var group = (int)(number % 1000);
                if (group > 0)
                    parts.Insert(0, EnglishGroup(group) + (scale > 0 ? " " + EnglishScales[scale] : string.Empty));
                number /= 1000;
                scale++;
            }
            return string.Join(" ", parts);
        }

        private static string EnglishGroup(int number)
        {
            var words = new List<string>();
            if (number >= 100)
            {
                words.Add(EnglishOnes[number / 100] + " Hundred");
                number %= 100;
            }
            if (number >= 20)
                words.Add(EnglishTens[number / 10] + (number % 10 > 0 ? "-" + EnglishOnes[number % 10] : string.Empty));
            else if (number > 0)
                words.Add(EnglishOnes[number]);
            return string.Join(" ", words);
        }

        private static string ArabicWords(long number)
        {
            if (number == 0)
                return ArabicOnes[0];

            var parts = new List<string>();
            var scale = 0;
            while (number > 0)
            {
                var group = (int)(number % 1000);
                if (group > 0)
                    parts.Insert(0, ArabicScaledGroup(group, scale));
                number /= 1000;
                scale++;
            }
            return string.Join(" و", parts.Where(p => p.Length > 0));
        }

        private static string ArabicScaledGroup(int group, int scale)
        {
            if (scale == 0)
                return ArabicGroup(group);

            var names = ArabicScales[scale];
            if (group == 1)
                return names[0];
            if (group == 2)
                return names[1];
            if (group <= 10)
                return ArabicGroup(group) + " " + names[2];
            return ArabicGroup(group) + " " + names[3];
        }

        private static string ArabicGroup(int number)
        {
            var words = new List<string>();
            if (number >= 100)
            {
                words.Add(ArabicHundreds[number / 100]);
                number %= 100;
            }
            if (number >= 20)
                words.Add(number % 10 > 0 ? ArabicOnes[number % 10] + " و" + ArabicTens[number / 10] : ArabicTens[number / 10]);
            else if (number > 0)
                words.Add(ArabicOnes[number]);
            return string.Join(" و", words);
        }
    }
}
