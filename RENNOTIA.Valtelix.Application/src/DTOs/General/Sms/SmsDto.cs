/*
 * Holds one SMS record: its code, number, text and state, its registration and send or receive
 * moments as separate local-date and time strings, plus error text, request id and name.
 */
using RENNOTIA.Valtelix.Application.Enums.General.Sms;

namespace RENNOTIA.Valtelix.Application.DTOs.General.Sms;

public class SmsDto
{
    public long Code { get; set; }
    public string MobileNo { get; set; }
    public string Message { get; set; }
    public string RegDateLocal { get; set; }
    public string RegTime { get; set; }
    public SmsState State { get; set; }
    public string SendReceiveDateLocal { get; set; }
    public string SendReceiveTime { get; set; }
    public string Error { get; set; }
    public string ReqId { get; set; }
    public string Name { get; set; }
}
