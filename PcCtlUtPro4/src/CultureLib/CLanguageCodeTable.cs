/*
 * Maps each supported language code to per-language settings: an encoding number and name, a PJ
 * code page, a string-table offset and a culture name. These are held in sorted tables that
 * MakeLanguageTables fills, and both constructors call it before anything else. Every getter has
 * an overload for the current language and one that takes an explicit code. When the code is
 * missing from a table, the getter falls back to that table's first entry, which is LC_ENGLISH.
 * SetLanguageCodeByArg changes the current language from a short text argument, and SetCulture
 * then applies that language's culture name to the calling thread.
 */
namespace CultureLib
{
    using System.Collections;
    using System.Globalization;
    using System.Threading;

    public class CLanguageCodeTable
    {
        public const int LANG_LCID_CHS = 0x804;
        public const int LANG_LCID_CHT = 0x404;
        public const int LANG_LCID_ENA = 0xc09;
        public const int LANG_LCID_ENB = 0x2409;
        public const int LANG_LCID_ENC = 0x1009;
        public const int LANG_LCID_ENG = 0x809;
        public const int LANG_LCID_ENI = 0x1809;
        public const int LANG_LCID_ENJ = 0x2009;
        public const int LANG_LCID_ENL = 0x2809;
        public const int LANG_LCID_ENP = 0x3409;
        public const int LANG_LCID_ENS = 0x1c09;
        public const int LANG_LCID_ENT = 0x2c09;
        public const int LANG_LCID_ENU = 0x409;
        public const int LANG_LCID_ENW = 0x3009;
        public const int LANG_LCID_ENZ = 0x1409;
        public const int LANG_LCID_JPN = 0x411;
        public const int LANG_LCID_ZHH = 0xc04;
        public const int LANG_LCID_ZHI = 0x1004;
        public const int LANG_LCID_ZHM = 0x1404;
        /// <summary>
        /// Each table is keyed by LANGUAGE_CODE. Enum keys compare by their underlying value, so
        /// index 0 in every table is LC_ENGLISH (0), which the getters use as their fallback.
        /// </summary>
        private SortedList m_colCultureString;
        private SortedList m_colInitialEncodingInt;
        private SortedList m_colInitialEncodingString;
        private SortedList m_colLanguageCodeArg;
        private SortedList m_colPJCodePage;
        private SortedList m_colStringTableOffset;
        /// <summary>
        /// Language read by the parameterless getters and by SetCulture. It can hold any
        /// LANGUAGE_CODE value, including ones absent from the tables.
        /// </summary>
        private LANGUAGE_CODE m_intCurrentLanguageCode;

        public LANGUAGE_CODE CurrentLanguageCode 
        { 
            get
            {
                return m_intCurrentLanguageCode;
            }
            // No check is made here. Setting LC_JAPANESE2 directly makes every getter fall back to
            // the LC_ENGLISH entries, whereas SetLanguageCodeByArg("JP") maps the same alias to
            // LC_JAPANESE.
            set
            {
                m_intCurrentLanguageCode = value;
            }
        }

        /// <summary>
        /// Stores the code before building the tables. The code is not checked against them, so an
        /// unlisted value only shows up later, when lookups return the English fallback.
        /// </summary>
        public CLanguageCodeTable(LANGUAGE_CODE code)
        {
            m_intCurrentLanguageCode = code;
            MakeLanguageTables();
        }

        /// <summary>
        /// Defaults to LC_JAPANESE when no language is given.
        /// </summary>
        public CLanguageCodeTable()
        {
            m_intCurrentLanguageCode = LANGUAGE_CODE.LC_JAPANESE;
            MakeLanguageTables();
        }

        /// <summary>
        /// Builds all six tables from scratch. SortedList.Add throws on a duplicate key, so each
        /// language may appear only once per table. The five lookup tables list the same 21
        /// languages, LC_ENGLISH through LC_DANISH, while the argument table holds five entries.
        /// </summary>
        private void MakeLanguageTables()
        {

            // Numeric encoding per language. Several languages share one value, so the value alone
            // does not identify the language.
            m_colInitialEncodingInt = new SortedList();
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_ENGLISH, new CIntBox(20127));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_JAPANESE, new CIntBox(0x3a4));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_GERMAN, new CIntBox(0x6faf));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_FRENCH, new CIntBox(0x6faf));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_ITALIAN, new CIntBox(0x6faf));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_SPANISH, new CIntBox(0x6faf));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_SWEDISH, new CIntBox(0x6faf));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_CHINESE, new CIntBox(0x3a8));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_FINNISH, new CIntBox(0x6faf));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_NORWEGIAN, new CIntBox(0x6faf));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_DUTCH, new CIntBox(0x6faf));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_TURKISH, new CIntBox(0x6fb7));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_POLISH, new CIntBox(0x6fb0));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_RUSSIAN, new CIntBox(0x6fb3));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_GREEK, new CIntBox(0x6fb5));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_KOREAN, new CIntBox(0x3b5));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_HUNGARIAN, new CIntBox(0x6fb0));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_PORTUGUESE, new CIntBox(0x6faf));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_CZECH, new CIntBox(0x6fb0));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_ARABIC, new CIntBox(0x6fb4));
            m_colInitialEncodingInt.Add(LANGUAGE_CODE.LC_DANISH, new CIntBox(0x6faf));

            // Encoding names are keyed the same way as the numeric table. The two are read by
            // separate getters, and nothing here checks that they agree.
            m_colInitialEncodingString = new SortedList();
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_ENGLISH, "us-ascii");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_JAPANESE, "shift_jis");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_GERMAN, "iso-8859-1");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_FRENCH, "iso-8859-1");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_ITALIAN, "iso-8859-1");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_SPANISH, "iso-8859-1");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_SWEDISH, "iso-8859-1");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_CHINESE, "x-cp20936");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_FINNISH, "iso-8859-1");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_NORWEGIAN, "iso-8859-1");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_DUTCH, "iso-8859-1");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_TURKISH, "iso-8859-9");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_POLISH, "iso-8859-2");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_RUSSIAN, "iso-8859-5");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_GREEK, "iso-8859-7");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_KOREAN, "ks_c_5601-1987");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_HUNGARIAN, "iso-8859-2");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_PORTUGUESE, "iso-8859-1");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_CZECH, "iso-8859-2");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_ARABIC, "iso-8859-6");
            m_colInitialEncodingString.Add(LANGUAGE_CODE.LC_DANISH, "iso-8859-1");

            // Each PJ code page equals the underlying value of its LANGUAGE_CODE; for example,
            // LC_KOREAN (15) maps to 15. A language added to the enum needs an entry here, or
            // lookups return the English fallback of 0.
            m_colPJCodePage = new SortedList();
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_ENGLISH, new CIntBox(0));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_JAPANESE, new CIntBox(1));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_GERMAN,   new CIntBox(2));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_FRENCH,   new CIntBox(3));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_ITALIAN,  new CIntBox(4));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_SPANISH,  new CIntBox(5));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_SWEDISH,  new CIntBox(6));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_CHINESE,  new CIntBox(7));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_FINNISH,  new CIntBox(8));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_NORWEGIAN,new CIntBox(9));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_DUTCH,    new CIntBox(10));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_TURKISH,  new CIntBox(11));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_POLISH,   new CIntBox(12));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_RUSSIAN,  new CIntBox(13));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_GREEK,    new CIntBox(14));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_KOREAN,   new CIntBox(15));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_HUNGARIAN,new CIntBox(16));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_PORTUGUESE,new CIntBox(17));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_CZECH,    new CIntBox(18));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_ARABIC,   new CIntBox(19));
            m_colPJCodePage.Add(LANGUAGE_CODE.LC_DANISH,   new CIntBox(20));

            // LC_JAPANESE is the only language with offset 0; every other listed language uses
            // 4000.
            m_colStringTableOffset = new SortedList();
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_ENGLISH, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_JAPANESE, new CIntBox(0));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_GERMAN, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_FRENCH, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_ITALIAN, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_SPANISH, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_SWEDISH, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_CHINESE, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_FINNISH, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_NORWEGIAN,new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_DUTCH, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_TURKISH, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_POLISH,new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_RUSSIAN, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_GREEK, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_KOREAN, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_HUNGARIAN,new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_PORTUGUESE, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_CZECH, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_ARABIC, new CIntBox(4000));
            m_colStringTableOffset.Add(LANGUAGE_CODE.LC_DANISH, new CIntBox(4000));

            // SetCulture passes these names to the CultureInfo constructor, so each must be a
            // culture name the runtime accepts.
            m_colCultureString = new SortedList();
            m_colCultureString.Add(LANGUAGE_CODE.LC_ENGLISH,"en-US");
            m_colCultureString.Add(LANGUAGE_CODE.LC_JAPANESE,"ja-JP");
            m_colCultureString.Add(LANGUAGE_CODE.LC_GERMAN,"de-DE");
            m_colCultureString.Add(LANGUAGE_CODE.LC_FRENCH,"fr-FR");
            m_colCultureString.Add(LANGUAGE_CODE.LC_ITALIAN,"it-IT");
            m_colCultureString.Add(LANGUAGE_CODE.LC_SPANISH,"es-ES");
            m_colCultureString.Add(LANGUAGE_CODE.LC_SWEDISH,"sv-SE");
            m_colCultureString.Add(LANGUAGE_CODE.LC_CHINESE,"zh-CN");
            m_colCultureString.Add(LANGUAGE_CODE.LC_FINNISH,"fi-FI");
            m_colCultureString.Add(LANGUAGE_CODE.LC_NORWEGIAN,"nb-NO");
            m_colCultureString.Add(LANGUAGE_CODE.LC_DUTCH,"nl-NL");
            m_colCultureString.Add(LANGUAGE_CODE.LC_TURKISH,"tr-TR");
            m_colCultureString.Add(LANGUAGE_CODE.LC_POLISH,"pl-PL");
            m_colCultureString.Add(LANGUAGE_CODE.LC_RUSSIAN,"ru-RU");
            m_colCultureString.Add(LANGUAGE_CODE.LC_GREEK,"el-GR");
            m_colCultureString.Add(LANGUAGE_CODE.LC_KOREAN,"ko-KR");
            m_colCultureString.Add(LANGUAGE_CODE.LC_HUNGARIAN,"hu-HU");
            m_colCultureString.Add(LANGUAGE_CODE.LC_PORTUGUESE,"pt-PT");
            m_colCultureString.Add(LANGUAGE_CODE.LC_CZECH,"cs-CZ");
            m_colCultureString.Add(LANGUAGE_CODE.LC_ARABIC,"ar-SA");
            m_colCultureString.Add(LANGUAGE_CODE.LC_DANISH,"da-DK");

            // Maps argument text to a language code. Each SortedList key holds one value, so the
            // two-letter forms sit under LC_ENGLISH2 and LC_JAPANESE2, and SetLanguageCodeByArg
            // maps those back to LC_ENGLISH and LC_JAPANESE.
            m_colLanguageCodeArg = new SortedList();
            m_colLanguageCodeArg.Add(LANGUAGE_CODE.LC_ENGLISH,"ENG");
            m_colLanguageCodeArg.Add(LANGUAGE_CODE.LC_JAPANESE,"JPN");
            m_colLanguageCodeArg.Add(LANGUAGE_CODE.LC_CHINESE,"CHI");
            m_colLanguageCodeArg.Add(LANGUAGE_CODE.LC_ENGLISH2,"EN");
            m_colLanguageCodeArg.Add(LANGUAGE_CODE.LC_JAPANESE2,"JP");
            return;
        }

        public int GetEncodingInt()
        {
            // Delegates with the current language, so the result follows any change made through
            // CurrentLanguageCode or SetLanguageCodeByArg.
            return GetEncodingInt(m_intCurrentLanguageCode);
        }
        
        /// <summary>
        /// Looks up the code and uses index 0, the LC_ENGLISH entry, if the code is absent, instead
        /// of throwing. This covers LC_ENGLISH2 or an integer cast such as (LANGUAGE_CODE)50.
        /// </summary>
        public int GetEncodingInt(LANGUAGE_CODE code)
        {
            int index = m_colInitialEncodingInt.IndexOfKey(code);
            if (index < 0)
            {
                index = 0;
            }

            // The stored object is cast back to CIntBox, and its m_intNumber is returned.
            return ((CIntBox)(m_colInitialEncodingInt.GetByIndex(index))).m_intNumber;

        }
        
        public string GetEncodingString()
        {
            return GetEncodingString(m_intCurrentLanguageCode);
        }

        /// <summary>
        /// Same fallback rule as GetEncodingInt: an unlisted code returns the LC_ENGLISH encoding
        /// name.
        /// </summary>
        public string GetEncodingString(LANGUAGE_CODE code)
        {

            int index = m_colInitialEncodingString.IndexOfKey(code);
            if (index < 0)
            {
                index = 0;
            }
            return(string)(m_colInitialEncodingString.GetByIndex(index));

        }
        
        public int GetPJCodePage()
        {
            return GetPJCodePage(m_intCurrentLanguageCode);
        }

        /// <summary>
        /// Example: GetPJCodePage(LC_GREEK) finds key 14 and returns 14.
        /// GetPJCodePage(LC_JAPANESE2) finds nothing, falls back to index 0 and returns 0.
        /// </summary>
        public int GetPJCodePage(LANGUAGE_CODE code)
        {
            int index = m_colPJCodePage.IndexOfKey(code);
            if (index < 0)
            {
                index = 0;
            }

            return ((CIntBox)(m_colPJCodePage.GetByIndex(index))).m_intNumber;

        }
        
        public int GetStringTableOffset()
        {
            return GetStringTableOffset(m_intCurrentLanguageCode);
        }

        /// <summary>
        /// Only LC_JAPANESE yields 0. Any other code, listed or not, yields 4000, because the
        /// fallback entry is LC_ENGLISH with 4000.
        /// </summary>
        public int GetStringTableOffset(LANGUAGE_CODE code)
        {
            int index = m_colStringTableOffset.IndexOfKey(code);
            if (index < 0)
            {
                index = 0;
            }

            return ((CIntBox)(m_colStringTableOffset.GetByIndex(index))).m_intNumber;

        }

        public string GetCultureString()
        {
            return GetCultureString(m_intCurrentLanguageCode);
        }

        /// <summary>
        /// Unlisted codes fall back to the LC_ENGLISH culture name, so SetCulture always receives a
        /// name from the table.
        /// </summary>
        public string GetCultureString(LANGUAGE_CODE code)
        {
            int index = m_colCultureString.IndexOfKey(code);
            if (index < 0)
            {
                index = 0;
            }

            return (string)(m_colCultureString.GetByIndex(index));

        }

        /// <summary>
        /// Sets the current language from a text argument and returns 0. It returns -1 and leaves
        /// the current language unchanged when arg is null or matches no entry. IndexOfValue
        /// compares with string equality, so matching is exact and case-sensitive: "ENG" matches,
        /// but "eng" or " ENG" does not.
        /// </summary>
        public int SetLanguageCodeByArg(string arg)
        {
            int res = -1;
            if (arg != null)
            {
                int index = m_colLanguageCodeArg.IndexOfValue(arg);
                if (index >= 0)
                {
                    int searchkey;
                    // The found key is first stored as is; the switch then replaces the two alias
                    // keys with their primary languages, so the stored code always has entries in
                    // the lookup tables. For example, "JP" finds LC_JAPANESE2 (0x3e9) and ends as
                    // LC_JAPANESE, while "CHI" passes through the default case as LC_CHINESE.
                    m_intCurrentLanguageCode = (LANGUAGE_CODE)(m_colLanguageCodeArg.GetKey(index));
                    searchkey = (int)(LANGUAGE_CODE)m_colLanguageCodeArg.GetKey(index);
                    switch(searchkey)
                    {
                        case (int)(LANGUAGE_CODE.LC_ENGLISH2):
                        {
                            m_intCurrentLanguageCode = LANGUAGE_CODE.LC_ENGLISH;
                            break;
                        }
                        case (int)(LANGUAGE_CODE.LC_JAPANESE2):
                        {
                            m_intCurrentLanguageCode = LANGUAGE_CODE.LC_JAPANESE;
                            break;
                        }
                        default:
                            break;
                    }
                    res = 0;
                }
            }
            return res;
        }

        /// <summary>
        /// Applies the current language's culture name to both the UI culture and the formatting
        /// culture of the calling thread only; other threads keep their own settings. An unlisted
        /// current code applies the LC_ENGLISH culture name through the lookup fallback.
        /// </summary>
        public void SetCulture()
        {
            string culture = GetCultureString(m_intCurrentLanguageCode);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
            return;
        }

        /// <summary>
        /// Values 0 to 0x14 are the languages held in the lookup tables. In this class, LC_ENGLISH2
        /// and LC_JAPANESE2 appear only as keys of the argument table and in the switch of
        /// SetLanguageCodeByArg.
        /// </summary>
        public enum LANGUAGE_CODE
        {
            LC_ENGLISH = 0,
            LC_JAPANESE = 1,
            LC_GERMAN = 2,
            LC_FRENCH = 3,
            LC_ITALIAN = 4,
            LC_SPANISH = 5,
            LC_SWEDISH = 6,
            LC_CHINESE = 7,
            LC_FINNISH = 8,
            LC_NORWEGIAN = 9,
            LC_DUTCH = 10,
            LC_TURKISH = 11,
            LC_POLISH = 12,
            LC_RUSSIAN = 13,
            LC_GREEK = 14,
            LC_KOREAN = 15,
            LC_HUNGARIAN = 0x10,
            LC_PORTUGUESE = 0x11,
            LC_CZECH = 0x12,
            LC_ARABIC = 0x13,
            LC_DANISH = 0x14,
            LC_ENGLISH2 = 0x3e8,
            LC_JAPANESE2 = 0x3e9
        }
    }
}
