using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.General
{
    /// <summary>
    /// Schedule of a recurring alarm, stored in Gn_Alarm; a user task keeps the alarm's code.
    /// Code 0 asks the repository to assign the next code on insert.
    /// </summary>
    [Table("Gn_Alarm")]
    public class Alarm
    {
        public Alarm(short cycleType, string weekDays, short? monthCount, string fromDateLocal, string fromTime,
            string toDateLocal, string toTime, short? onErrorRepeatTimeUnit, short? onErrorRepeatTimeValue,
            int? userCode, short? repeatTime, short? repeatValue, string? lastExecuteDateLocal = null,
            string? lastExecuteTime = null, int? nextExecuteMinutes = null, long code = 0)
        {
            Code = code;
            CycleType = cycleType;
            WeekDays = weekDays;
            MonthCount = monthCount;
            FromDateLocal = fromDateLocal;
            FromTime = fromTime;
            ToDateLocal = toDateLocal;
            ToTime = toTime;
            OnErrorRepeatTimeUnit = onErrorRepeatTimeUnit;
            OnErrorRepeatTimeValue = onErrorRepeatTimeValue;
            UserCode = userCode;
            RepeatTime = repeatTime;
            RepeatValue = repeatValue;
            LastExecuteDateLocal = lastExecuteDateLocal;
            LastExecuteTime = lastExecuteTime;
            NextExecuteMinutes = nextExecuteMinutes;
            RegDate = DateTime.Now;
        }

        public long Code { get; set; }
        /// <summary>
        /// Stored in AlarmType.
        /// </summary>
        public short CycleType { get; set; }
        /// <summary>
        /// Seven flags, one per week day ("1010000"), stored in LimitStr.
        /// </summary>
        public string WeekDays { get; set; }
        /// <summary>
        /// Stored in Every.
        /// </summary>
        public short? MonthCount { get; set; }
        public string FromDateLocal { get; set; }
        public string FromTime { get; set; }
        public string ToDateLocal { get; set; }
        public string ToTime { get; set; }
        public short? OnErrorRepeatTimeUnit { get; set; }
        public short? OnErrorRepeatTimeValue { get; set; }
        /// <summary>
        /// Stored in CodeUser.
        /// </summary>
        public int? UserCode { get; set; }
        public short? RepeatTime { get; set; }
        public short? RepeatValue { get; set; }
        public string? LastExecuteDateLocal { get; set; }
        public string? LastExecuteTime { get; set; }
        public int? NextExecuteMinutes { get; set; }
        public DateTime RegDate { get; set; }
    }
}
