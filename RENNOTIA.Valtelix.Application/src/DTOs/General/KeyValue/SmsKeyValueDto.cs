/*
 * SMS service settings: service name, username, password, tel number and signature as strings;
 * nullable checks are off.
 */
using RENNOTIA.Shared.Common.Enums;
using RENNOTIA.Shared.Common.Models;

#nullable disable

namespace RENNOTIA.Valtelix.Application.DTOs.General.KeyValue;

public class SmsKeyValueDto
{
    public string Service { get; set; }

    public string Username { get; set; }

    public string Password { get; set; }

    public string Tel { get; set; }

    public string Signature { get; set; }
}
