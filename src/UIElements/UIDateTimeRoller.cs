/*
 * A date-and-time roller panel: one UIDateTimeValueRoller for each part of its format (year,
 * month, day, hour, minute, second, AM/PM, or day and month merged into one roller of dates). Each
 * item of a roller is the whole date-time that Value becomes when that item is turned to the
 * middle, shown in the part's form; after each change of Value the panel builds every roller's
 * items anew, so the days follow the month and everything stays within MinDate..MaxDate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <exclude/>
    public enum DateTimeValueType
    {
        /// <summary>
        /// The first seven members follow the letters "yMdHmst" in order, and InitializeComponent
        /// casts a letter's position in that string to this enum. DayMonth comes only from the
        /// merged match.
        /// </summary>
        Year,
        Month,
        Day,
        Hour,
        Minute,
        Second,
        AmPm,
        DayMonth
    }

    /// <exclude/>
    public class UIDateTimeValueRoller : UIRoller
    {
        private DateTimeValueType m_valueType;
        private string m_format;
        /// <summary>
        /// This is refreshed on each Show and is used by Key to group minutes by interval.
        /// </summary>
        private int m_minuteInterval = 1;

        public UIDateTimeValueRoller(DateTimeValueType valueType, string format)
        {
            m_valueType = valueType;
            // A one-letter format gets a leading % so DateTime.ToString reads it as a custom part
            // rather than a standard pattern. For example, "d" becomes "%d", the day number, not
            // the short date.
            m_format = format.Length == 1 ? "%" + format : format;
            Title = valueType.ToString();
            // Only years, merged dates and AM/PM stop at their ends; every other part loops round.
            EnableLoopScroll = valueType != DateTimeValueType.Year && valueType != DateTimeValueType.DayMonth && valueType != DateTimeValueType.AmPm;
        }

        public DateTimeValueType ValueType
        {
            get { return m_valueType; }
        }

        /// <summary>Builds the items around the value and turns to it.</summary>
        internal void Show(DateTime value, DateTime min, DateTime max, int minuteInterval, int animationTime)
        {
            m_minuteInterval = minuteInterval;
            List<object> items = new List<object>();
            // These defaults give items 0..59 in steps of 1, which Minute and Second use.
            int current, first = 0, count = 60, step = 1;
            switch (m_valueType)
            {
                case DateTimeValueType.Year:
                    current = value.Year;
                    first = min.Year;
                    // For example, years 2000..2030 give 31 items.
                    count = max.Year - first + 1;
                    break;
                case DateTimeValueType.Month:
                    current = value.Month;
                    first = 1;
                    count = 12;
                    break;
                case DateTimeValueType.Day:
                    current = value.Day;
                    first = 1;
                    // The day count follows the value's month, so February 2024 gives 29 items.
                    count = DateTime.DaysInMonth(value.Year, value.Month);
                    break;
                case DateTimeValueType.DayMonth:
                    // Each date from MinDate to MaxDate is one item, and the current item is its
                    // day offset from MinDate.
                    current = (value.Date - min.Date).Days;
                    count = (max.Date - min.Date).Days + 1;
                    break;
                case DateTimeValueType.Hour:
                    current = value.Hour;
                    // An 'h' in the format means 12-hour display, showing the 12 hours of the
                    // current half-day. For example, 15:00 gives items 12..23, while 24-hour
                    // display gives 0..23.
                    count = m_format.IndexOf('h') < 0 ? 24 : 12;
                    first = count == 24 ? 0 : current / 12 * 12;
                    break;
                case DateTimeValueType.Minute:
                    current = value.Minute;
                    // With an interval of 15, k runs 0, 15, 30, 45. Minute 40 then selects index
                    // 40/15 = 2, the item for minute 30.
                    step = minuteInterval;
                    break;
                case DateTimeValueType.Second:
                    current = value.Second;
                    break;
                default:
                    // AmPm is 0 before noon and 1 after it, giving two items.
                    current = value.Hour / 12;
                    count = 2;
                    break;
            }
            for (int k = first; k < first + count; k += step)
            {
                // Each item is the whole value moved by k - current of this part. For example, at
                // 15:30 in 12-hour mode, k = 12 gives 12:30. Items can fall outside
                // MinDate..MaxDate, and Set clamps a chosen one.
                items.Add(Move(value, k - current));
            }
            Items = items.ToArray();
            // The index counts steps from the first item, as in the minute example above.
            SelectItem((current - first) / step, true, animationTime);
        }

        /// <summary>The date-time turned by n of this part; a day past the month's end comes back to its last.</summary>
        private DateTime Move(DateTime value, int n)
        {
            switch (m_valueType)
            {
                case DateTimeValueType.Year: return value.AddYears(n);
                case DateTimeValueType.Month: return value.AddMonths(n);
                case DateTimeValueType.Hour: return value.AddHours(n);
                case DateTimeValueType.Minute: return value.AddMinutes(n);
                case DateTimeValueType.Second: return value.AddSeconds(n);
                case DateTimeValueType.AmPm: return value.AddHours(12 * n);
            }
            // Day and DayMonth move by days. Because k stays within 1..DaysInMonth, a Day item
            // stays within the same month.
            return value.AddDays(n);
        }

        /// <summary>What the roller shows of a date-time; equal keys mean the same item.</summary>
        private long Key(DateTime value)
        {
            switch (m_valueType)
            {
                case DateTimeValueType.Year: return value.Year;
                // The year is part of the month's key, so only the same month of the same year
                // matches DefaultValue.
                case DateTimeValueType.Month: return value.Year * 12 + value.Month;
                case DateTimeValueType.Hour: return value.Hour;
                // The interval groups minutes. For example, with 15 the minutes 30..44 share key
                // 2.
                case DateTimeValueType.Minute: return value.Minute / m_minuteInterval;
                case DateTimeValueType.Second: return value.Second;
                case DateTimeValueType.AmPm: return value.Hour / 12;
            }
            return value.Date.Ticks;
        }

        public override string GetItemText(int index)
        {
            // The text uses the current culture and this part's own format.
            return ((DateTime)Items[index]).ToString(m_format);
        }

        protected override Color GetItemColor(int index)
        {
            // The roller must sit directly in a UIDateTimeRoller, or this cast throws.
            UIDateTimeRoller panel = (UIDateTimeRoller)Parent;
            DateTime value = (DateTime)Items[index];
            bool day = m_valueType == DateTimeValueType.Day || m_valueType == DateTimeValueType.DayMonth;
            // The default-value colour takes precedence over the Saturday and Sunday colours.
            if (Key(value) == Key(panel.DefaultValue))
            {
                return panel.DefaultValueColor;
            }
            if (day && value.DayOfWeek == DayOfWeek.Saturday)
            {
                return panel.SaturdayColor;
            }
            return day && value.DayOfWeek == DayOfWeek.Sunday ? panel.SundayColor : ForeColor;
        }
    }

    /// <exclude/>
    public class UIDateTimeRoller : UIRollerPanel
    {
        /// <summary>
        /// This is the animation time, in ms, used when a turned roller sets Value.
        /// </summary>
        private const int SettleTime = 150;
        private DateTimePickerFormat m_format = DateTimePickerFormat.Long;
        private string m_customFormat = string.Empty;
        private bool m_enableMergedDayMonthRoller;
        private DateTime m_minDate = DateTimePicker.MinimumDateTime;
        private DateTime m_maxDate = DateTimePicker.MaximumDateTime;
        private DateTime m_value = DateTime.Now;
        private DateTime m_defaultValue = DateTime.Now;
        private int m_minuteInterval = 1;
        private Color m_defaultValueColor = Color.Blue;
        private Color m_saturdayColor = Color.DarkGreen;
        private Color m_sundayColor = Color.Red;
        /// <summary>
        /// Format setters rebuild only after the first InitializeComponent, so they can be set
        /// first in any order.
        /// </summary>
        private bool m_initialized;
        /// <summary>
        /// This is true while Set rebuilds the rollers, so their own selection changes do not call
        /// Set again.
        /// </summary>
        private bool m_updating;

        public DateTimePickerFormat Format
        {
            get { return m_format; }
            set { m_format = value; Rebuild(); }
        }

        public string CustomFormat
        {
            get { return m_customFormat; }
            set { m_customFormat = value; Rebuild(); }
        }

        public bool EnableMergedDayMonthRoller
        {
            get { return m_enableMergedDayMonthRoller; }
            set { m_enableMergedDayMonthRoller = value; Rebuild(); }
        }

        public DateTime MinDate
        {
            get { return m_minDate; }
            set { m_minDate = value; Set(m_value, 0); }
        }

        public DateTime MaxDate
        {
            get { return m_maxDate; }
            set { m_maxDate = value; Set(m_value, 0); }
        }

        public DateTime Value
        {
            get { return m_value; }
            set { Set(value, 0); }
        }

        public DateTime DefaultValue
        {
            get { return m_defaultValue; }
            set { m_defaultValue = value; Invalidate(); }
        }

        public int MinuteInterval
        {
            get { return m_minuteInterval; }
            // The interval is at least 1, so Key never divides by zero and Show's loop always
            // advances.
            set { m_minuteInterval = Math.Max(1, value); Set(m_value, 0); }
        }

        public Color DefaultValueColor
        {
            get { return m_defaultValueColor; }
            set { m_defaultValueColor = value; Invalidate(); }
        }

        public Color SaturdayColor
        {
            get { return m_saturdayColor; }
            set { m_saturdayColor = value; Invalidate(); }
        }

        public Color SundayColor
        {
            get { return m_sundayColor; }
            set { m_sundayColor = value; Invalidate(); }
        }

        /// <summary>Builds one roller for each part of the format and turns them to Value.</summary>
        public void InitializeComponent()
        {
            m_initialized = true;
            foreach (UIRoller roller in Rollers)
            {
                roller.Dispose();
            }
            Rollers.Clear();
            DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
            string format = m_format == DateTimePickerFormat.Custom ? m_customFormat : m_format == DateTimePickerFormat.Short ? info.ShortDatePattern
                : m_format == DateTimePickerFormat.Time ? info.LongTimePattern : info.LongDatePattern;
            Match merged = m_enableMergedDayMonthRoller ? Regex.Match(format, @"(d{3,}\W+)?(M+ d+|d+ M+)") : Match.Empty;
            for (int i = 0, n; i < format.Length; i += n)
            {
                char c = format[i];
                for (n = 1; i + n < format.Length && format[i + n] == c; n++)
                {
                }
                int type = "yMdHmst".IndexOf(c == 'h' ? 'H' : c);
                if (merged.Success && i == merged.Index)
                {
                    Rollers.Add(new UIDateTimeValueRoller(DateTimeValueType.DayMonth, merged.Value));
                    n = merged.Length;
                }
                else if (type >= 0 && !(c == 'd' && n > 2) && GetDateTimeRoller((DateTimeValueType)type) == null)
                {
                    Rollers.Add(new UIDateTimeValueRoller((DateTimeValueType)type, format.Substring(i, n)));
                }
            }
            Set(m_value, 0);
        }

        private void Rebuild()
        {
            if (m_initialized)
            {
                InitializeComponent();
            }
        }

        /// <summary>The roller of that part, or null when the format has none.</summary>
        public UIDateTimeValueRoller GetDateTimeRoller(DateTimeValueType type)
        {
            // The first roller of that type is returned. InitializeComponent relies on this to
            // skip a part the format repeats, such as a second "HH".
            foreach (UIDateTimeValueRoller roller in Rollers)
            {
                if (roller.ValueType == type)
                {
                    return roller;
                }
            }
            return null;
        }

        /// <summary>Sets Value and turns the rollers to it over animationTime ms.</summary>
        public void Set(DateTime value, int animationTime)
        {
            // The value is clamped to MinDate..MaxDate before anything else.
            value = value < m_minDate ? m_minDate : value > m_maxDate ? m_maxDate : value;
            // The clamped value is compared with the old one, so a clamp that returns the same
            // value raises no event.
            bool changed = value != m_value;
            m_value = value;
            m_updating = true;
            foreach (UIDateTimeValueRoller roller in Rollers)
            {
                // Every roller is rebuilt, not just the one turned. For example, a changed month
                // updates the Day roller's count.
                roller.Show(value, m_minDate, m_maxDate, m_minuteInterval, animationTime);
            }
            m_updating = false;
            if (changed)
            {
                // The base method is called directly with the panel as sender, so this override's
                // Set path is not taken.
                base.OnSelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>A turned roller sets Value to its middle item.</summary>
        protected override void OnSelectionChanged(object sender, EventArgs e)
        {
            if (!m_updating)
            {
                // SelectedItem is already a whole DateTime built by Show. For example, turning the
                // month roller one step sets Value to that item's date, and Set then rebuilds
                // every roller.
                Set((DateTime)((UIRoller)sender).SelectedItem, SettleTime);
            }
        }
    }
}
