/*
 * Turns an age string made of numbers followed by unit letters (y, m, w, d), optionally with < or
 * >, into display text. When the "tags.expand-age" property is false or missing, the string is
 * passed through unchanged. The constructor loads the unit words and modifier words from
 * properties, and the first instance with expansion on parses sixteen templates into a static
 * array that every instance shares. FormatAgeText scans the string, stores each unit's number and
 * word in fields, and sums a bit value per unit; that sum picks the template, and FormatAge fills
 * named parts for it and runs the formatter. Initialize clears the shared templates so the next
 * instance constructed parses them again.
 */
using CalnoVia.Text;
using CalnoVia.Utility;
using CalnoVia.VariableFormatter;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace GedSite.Variables
{
    internal class AgeTextFormatter
    {
        /// <summary>
        /// Part names the age templates refer to: a number key per unit and a "W"-suffixed key for
        /// that unit's word.
        /// </summary>
        private const string kYearKey = "Y";
        private const string kYearsKey = "YW";
        private const string kMonthKey = "M";
        private const string kMonthsKey = "MW";
        private const string kWeekKey = "W";
        private const string kWeeksKey = "WW";
        private const string kDayKey = "D";
        private const string kDaysKey = "DW";

        /// <summary>
        /// Bit values summed for each unit seen. The sum indexes _items and follows the key order
        /// in InitializeTextTemplates, so "2y 3m" gives 1 + 2 = 3 and the "strings-age-text.ym"
        /// template.
        /// </summary>
        private const int kYearFactor = 1;
        private const int kMonthFactor = 2;
        private const int kWeekFactor = 4;
        private const int kDayFactor = 8;

        /// <summary>
        /// Templates indexed by unit bit sum. The array is static, so all instances share the set
        /// parsed first until Initialize clears it.
        /// </summary>
        private static List<IEmitter>[] _items;
        private readonly TextParser _tp;
        private readonly OutputContext _oc;
        private readonly PartsOnlyDispatcher _partsDispatcher;
        private readonly bool _useRawText;

        private string _modifier;
        private NamedParts _parts;
        /// <summary>
        /// Number and singular or plural word for each unit, set by FormatAgeText and read by
        /// FormatAge.
        /// </summary>
        private int _yn, _mn, _wn, _dn;
        private string _yw, _mw, _ww, _dw;
        private string _lessThan, _moreThan;
        private string _child, _infant, _stillborn;
        private string _yearsSingle, _yearsPlural;
        private string _monthsSingle, _monthsPlural;
        private string _weeksSingle, _weeksPlural;
        private string _daysSingle, _daysPlural;

        public AgeTextFormatter(OutputContext outputContext)
        {
            _oc = outputContext;
            _partsDispatcher = new PartsOnlyDispatcher();
            _tp = new TextParser();
            // Expansion stays off unless the property is true; in raw mode no strings or templates
            // are loaded, and the string fields stay null.
            _useRawText = !_oc.PropertiesContext.File.GetValueBoolean("tags.expand-age", false);
            if (_useRawText)
            {
                return;
            }
            // Only the first expanding instance since start or since Initialize builds the
            // templates, and it uses its own OutputContext to do so.
            if (_items == null)
            {
                _items = new List<IEmitter>[16];
                InitializeTextTemplates(outputContext);
            }
            InitializeStrings(_oc);
            Reset();
        }

        [MemberNotNull(nameof(_parts))]
        private void Reset()
        {
            _modifier = string.Empty;
            _parts = new NamedParts();
        }

        /// <summary>
        /// False for the child, infant and stillborn words and true for any other parsed text,
        /// including text returned unchanged; in raw mode it keeps its previous value.
        /// </summary>
        public bool IncludPrefix { get; private set; }
        public string FormatAgeText(string ageText)
        {
            if (_useRawText)
            {
                return ageText;
            }

            Reset();
            IncludPrefix = false;

            // These three words match case-insensitively and return their configured text without
            // being parsed.
            if (ageText.EqualsIgnoreCase("child"))
            {
                return _child;
            }

            if (ageText.EqualsIgnoreCase("infant"))
            {
                return _infant;
            }

            if (ageText.EqualsIgnoreCase("stillborn"))
            {
                return _stillborn;
            }

            IncludPrefix = true;

            var num = 0;
            var type = 0;

            _tp.Reset(ageText);

            while (!_tp.EndOfText)
            {
                var c = _tp.Peek();

                if ('0' <= c && c <= '9')
                {
                    // Digits accumulate left to right, so "12y" gives 1 then 12 before the y
                    // stores the number.
                    num = (num * 10) + (c - '0');
                }
                else
                {
                    switch (c)
                    {
                        case '<':
                            // The modifier is written ahead of the formatted age followed by a
                            // space; a later < or > replaces an earlier one.
                            _modifier = _lessThan;
                            break;
                        case '>':
                            _modifier = _moreThan;
                            break;
                        case 'Y':
                        case 'y':
                            _yn = num;
                            // The word is singular only for exactly 1; 0 and 2 or more take the
                            // plural.
                            _yw = num == 1 ? _yearsSingle : _yearsPlural;
                            type += kYearFactor;
                            num = 0;
                            break;
                        case 'M':
                        case 'm':
                            _mn = num;
                            _mw = num == 1 ? _monthsSingle : _monthsPlural;
                            type += kMonthFactor;
                            num = 0;
                            break;
                        case 'W':
                        case 'w':
                            _wn = num;
                            _ww = num == 1 ? _weeksSingle : _weeksPlural;
                            type += kWeekFactor;
                            num = 0;
                            break;
                        case 'D':
                        case 'd':
                            _dn = num;
                            _dw = num == 1 ? _daysSingle : _daysPlural;
                            type += kDayFactor;
                            num = 0;
                            break;
                        // Any other character, including a space, drops the digits collected so
                        // far. A number therefore counts only when a unit letter follows it
                        // directly: "12 y" stores 0 years.
                        default:
                            num = 0;
                            break;
                    }
                    if (c != ' ')
                    {
                        num = 0;
                    }
                }
                _tp.MoveAhead();
            }

            // Text with no unit letters, such as "unknown", comes back unchanged; otherwise the
            // bit sum selects the template.
            return type != 0 ? FormatAge(_items[type]) : ageText;
        }

        private string FormatAge(List<IEmitter> items)
        {
            // A unit whose number is 0, as in "0y", adds no parts, so the template treats it as
            // absent even though it chose the template.
            if (_yn != 0)
            {
                _parts[kYearKey] = _yn.ToString();
                _parts[kYearsKey] = _yw;
            }

            if (_mn != 0)
            {
                _parts[kMonthKey] = _mn.ToString();
                _parts[kMonthsKey] = _mw;
            }

            if (_wn != 0)
            {
                _parts[kWeekKey] = _wn.ToString();
                _parts[kWeeksKey] = _ww;
            }

            if (_dn != 0)
            {
                _parts[kDayKey] = _dn.ToString();
                _parts[kDaysKey] = _dw;
            }

            var sb = StringBuilderPool.Get();

            try
            {
                // The parts are registered under "default" so the template's variables resolve
                // against them.
                _partsDispatcher.SetParts("default", _parts);

                if (!_modifier.IsNullOrEmpty())
                {
                    sb.Append(_modifier).Append(' ');
                }

                _oc.Formatter.Format(_partsDispatcher, items, sb);

                // The string is taken here, before the finally block returns the builder to the
                // pool.
                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Any formatting failure is logged and rethrown as FormatterException, with the
                // original as the inner exception.
                var msg = $"Error '{ex.Message}' formatting age text";
                log.Error(msg);

                throw new FormatterException(msg, ex);
            }
            finally
            {
                StringBuilderPool.Return(sb);
            }
        }

        private void InitializeStrings(OutputContext oc)
        {
            // Index 0 of each strings value is the singular word and index 1 the plural.
            _yearsSingle = oc.PropertiesContext.GetStringsValue("strings-age-text.year", 0);
            _yearsPlural = oc.PropertiesContext.GetStringsValue("strings-age-text.year", 1);

            _monthsSingle = oc.PropertiesContext.GetStringsValue("strings-age-text.month", 0);
            _monthsPlural = oc.PropertiesContext.GetStringsValue("strings-age-text.month", 1);

            _weeksSingle = oc.PropertiesContext.GetStringsValue("strings-age-text.week", 0);
            _weeksPlural = oc.PropertiesContext.GetStringsValue("strings-age-text.week", 1);

            _daysSingle = oc.PropertiesContext.GetStringsValue("strings-age-text.day", 0);
            _daysPlural = oc.PropertiesContext.GetStringsValue("strings-age-text.day", 1);

            _lessThan = oc.PropertiesContext.GetStringsValue("strings-age-text.less-than");
            _moreThan = oc.PropertiesContext.GetStringsValue("strings-age-text.more-than");
            _child = oc.PropertiesContext.GetStringsValue("strings-age-text.child");
            _infant = oc.PropertiesContext.GetStringsValue("strings-age-text.infant");
            _stillborn = oc.PropertiesContext.GetStringsValue("strings-age-text.stillborn");
        }

        public static void Initialize()
        {
            _items = null;
        }

        private static void InitializeTextTemplates(OutputContext oc)
        {
            // Index 0 is empty because a bit sum of 0 never reaches FormatAge. Each other index
            // spells its set bits in the order y, m, w, d, so index 5 (1 + 4) is "yw".
            string[] keys =
            {
                string.Empty,
                "strings-age-text.y",
                "strings-age-text.m",
                "strings-age-text.ym",
                "strings-age-text.w",
                "strings-age-text.yw",
                "strings-age-text.mw",
                "strings-age-text.ymw",
                "strings-age-text.d",
                "strings-age-text.yd",
                "strings-age-text.md",
                "strings-age-text.ymd",
                "strings-age-text.wd",
                "strings-age-text.ywd",
                "strings-age-text.mwd",
                "strings-age-text.ymwd"
            };

            for (var i = 0; i < keys.Length; i++)
            {
                var key = keys[i];
                if (key.IsNullOrEmpty())
                {
                    continue;
                }

                var format = oc.PropertiesContext.GetStringsValue(key);

                // Each template is parsed once here and reused for every age formatted.
                _items[i] = oc.BaseParser.ParseFormat(format);
            }
        }

        private static readonly ILogger log = LogManager.GetLogger(MethodBase.GetCurrentMethod());
    }
}
