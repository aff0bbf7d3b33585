/*
 * Result of an SMS send: a success count, per-recipient entries with send status, mobile number
 * and ReqID, and R_ fields for overall success, code, error and message.
 */
using System.Collections.Generic;

namespace RENNOTIA.Valtelix.Application.Models;

public class SmsServiceResultModel
{
    public int SuccessCount { get; set; }
    public IEnumerable<ServiceDetailResultModel> DataList { get; set; }
    public bool R_Success { get; set; }
    public int R_Code { get; set; }
    public string R_Error { get; set; }
    public string R_Message { get; set; }
}
public class ServiceDetailResultModel
{
    public short SendStatus { get; set; }
    public string Mobile { get; set; }
    public string ReqID { get; set; }
}
