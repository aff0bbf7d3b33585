/*
 * AlarmModel holds one alarm's fields for display. ChangeStateAlarmParamModel carries only an
 * alarm Code and the new IsPinned value, so a request to change the pin state needs no other alarm
 * data.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class AlarmModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string DateSarResid { get; set; }
        public string Code_Chek { get; set; }
        public string Mablagh { get; set; }
        public string ChkNo { get; set; }
        public string Date_Sodor { get; set; }
        public bool IsDaryaft { get; set; }
        public string Color { get; set; }
        public bool IsPinned { get; set; }
        public bool IsSaw { get; set; }
        public int AlarmType { get; set; }
        public string KeyValues { get; set; }
    }
    public class ChangeStateAlarmParamModel
    {
        public long Code { get; set; }
        public bool IsPinned { get; set; }
    }
}
