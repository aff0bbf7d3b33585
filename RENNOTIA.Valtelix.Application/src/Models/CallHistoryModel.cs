namespace RENNOTIA.Valtelix.Application.Models
{
    /// <summary>
    /// One call of the CallHistory table: the phone line and number, its state, the device that
    /// reported it and when, with the time also in the Persian calendar.
    /// </summary>
    public class CallHistoryModel
    {
        public long Id { get; set; }
        public int Line { get; set; }
        public string PhoneNumber { get; set; }
        public CallStatus Status { get; set; }
        public int DeviceId { get; set; }
        public DateTime Timestamp { get; set; }
        public string TimeShamsi { get; set; }
    }
}
