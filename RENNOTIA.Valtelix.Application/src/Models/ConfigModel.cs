/*
 * Plain settings object for the application: paging, upload and export limits, deployment flags,
 * mail, backup and external service addresses, stored user names and passwords, logging switches
 * and session timing. It is a settable property bag with two initialized values, SessionTimeout
 * and SessionIdExpireTime.
 */
using Microsoft.Extensions.Configuration;
using Utils;

namespace RENNOTIA.Valtelix.Application.Models;

public class ConfigModel
{
    public long PageSize { get; set; }
    public long UploadSize { get; set; }
    public long ExportExcelLimit { get; set; }
    public bool IsCloud { get; set; }
    public bool IsMelroria { get; set; }
    public bool IsDemo { get; set; }
    public string EmailSender           { get; set; }
    public string EmailPassword         { get; set; }
    public string EmailHost             { get; set; }
    /// <summary>
    /// The port is held as text, not as a number.
    /// </summary>
    public string EmailPort             { get; set; }
    public bool EmailEnableSsl        { get; set; }
    public string BackupSqlIp           { get; set; }
    public string BackupSharedName      { get; set; }
    public string BackupUserName        { get; set; }
    public string BackupPassword        { get; set; }
    public string TalrozaUser            { get; set; }
    public string TalrozaPassword        { get; set; }

    public string InternalUsername      { get; set; }
    public string InternalPassword      { get; set; }
    public string LoginHelpText         { get; set; }
    public string LoginHelpLink         { get; set; }
    public string InitDataBasePath      { get; set; }
    public string ExeToWebAddress       { get; set; }
    public string LockSerial            { get; set; }
    public string TalrozaToken { get; set; }
    public string SuiteAddress          { get; set; }
    public string TaxPayersAddress      { get; set; }
    public string SMSAddress      { get; set; }
    
    /// <summary>
    /// Logging, ReportLogging and ErrorLog are separate switches, each set on its own.
    /// </summary>
    public bool Logging { get; set; }
    public bool ReportLogging { get; set; }
    public bool Wallet { get; set; }
    public bool ErrorLog { get; set; }
    public string DebugIp { get; set; }
    public string AdminSystem { get; set; }
    public bool IsFinss { get; set; }
    public string SsoAddress { get; set; }
    public string SsoClientId { get; set; }
    /// <summary>
    /// آدرس برای ارتباط با وب سرویس های خارجی
    /// </summary>
    public string ApiAddress { get; set; }

    public string EdeskAddress { get; set; }
    /// <summary>
    /// Starts at 20; any assigned value replaces it.
    /// </summary>
    public int SessionTimeout { get; set; } = 20;
    /// <summary>
    /// Starts at 60; any assigned value replaces it.
    /// </summary>
    public int SessionIdExpireTime { get; set; } = 60;
    public string AILockSerials { get; set; }
}
