/*
 * Describes a shift type: its times (including a second time pair for split shifts), rules for
 * ignoring or calculating late, short and overtime, break and meal settings, and a colour kept as
 * a number. The one method turns that number into a "#RRGGBB" string. The fallback used when the
 * shift code is 0 overrides any stored colour.
 */
using System.Drawing;

namespace Models.Workflow
{
    public class ShiftTypeDto
    {
        public int ShiftCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? TimeRuleCode { get; set; }
        public string ShiftTimeFrom { get; set; }
        public string ShiftTimeTo { get; set; }
        public double? ShiftColor { get; set; }
        public int? Over { get; set; }
        public int? Short { get; set; }
        public int? IgnoreShort { get; set; }
        public bool? Closed { get; set; }
        public bool? SplitShift { get; set; }
        public string ShiftTimeFrom2 { get; set; }
        public string ShiftTimeTo2 { get; set; }
        public double? WorkingHours { get; set; }
        public bool? ExtendToNextDay { get; set; }
        public byte? CalculateExtraHoursWayCode { get; set; }
        public string OutTimeForCalculationExtraHours { get; set; }
        public string OutTimeForCalculationExtraHoursSplitShift { get; set; }
        public byte? ShiftTimeTypeCode { get; set; }
        public byte? SplitShiftTypeCode { get; set; }

        public double? MaximumWorkingHours { get; set; }
        public bool? IgnoreMinutesBeforeTimeIn { get; set; }
        public double? IgnoreCalculateOverTimeIfLessThan { get; set; }
        public double? BreakMinutes { get; set; }
        public double? RemoveFractionOfWorkingHoursUntil { get; set; }
        public double? IgnoreLateTimeIfLessThan { get; set; }
        public double? IgnoreShortTimeIfLessThan { get; set; }
        public bool? DoNotDiscountLateOfExtraTime { get; set; }
        public bool? IgnoreSplit1 { get; set; }
        public bool? IgnoreSplit2 { get; set; }
        public bool? IgnoreSplit3 { get; set; }
        public int? Meal { get; set; }
        public byte? CalculateShortHoursWayCode { get; set; }
        public bool? IgnoreRepetitionIn { get; set; }
        public double? IgnoreLateTimeIfLessThan2 { get; set; }
        public double? IgnoreCalculateOverTimeIfMoreThan { get; set; }
        /// <summary>
        /// Splits ShiftColor into three bytes, treating it as high*65536 + middle*256 + low. The
        /// low byte becomes red and the high byte becomes blue. For example, 16711680 gives high
        /// 255, middle 0, low 0, so the result is "#0000FF".
        /// </summary>
        public string ConvertColorToHex()
        {
            // A null colour counts as 0, which gives "#000000" unless the fallback below applies.
            var shiftColor = this.ShiftColor ?? 0;
            // The int casts truncate, so any fractional part of the stored value is dropped in
            // each byte.
            var highByte = (int)((shiftColor) / (256 * 256));
            var middleByte = (int)((shiftColor - highByte * (256 * 256)) / 256);
            var lowByte = (int)((shiftColor - (highByte * (256 * 256)) - (middleByte * 256)));
            // Color.FromArgb throws ArgumentException when a component falls outside 0 to 255.
            // That happens for values above 16777215 or below 0.
            var converted = Color.FromArgb(0, lowByte, middleByte, highByte);
            var hex = converted.R.ToString("X2") + converted.G.ToString("X2") + converted.B.ToString("X2");
            // When ShiftCode is 0 the fixed string "#348dc9" is returned, whatever ShiftColor
            // holds. Any other code returns the converted colour.
            if (ShiftCode != 0)
                return "#" + hex;
            else
                return "#348dc9";
        }
    }
}
