namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

/// <summary>
/// Holds the SMTP sender address, display name, server, port and password; Port is an int and reads
/// 0 until set.
/// </summary>
public class EmailKeyValueDto
{
    public string SenderEmailAddress { get; set; }
    public int Port { get; set; }
    public string Name { get; set; }
    public string SmtpServer { get; set; }
    public string Password { get; set; }
}
