/*
 * Identifies the client device: its type, name and version, and the Valtelix module in use.
 */
using RENNOTIA.Valtelix.Application.Enums;

namespace RENNOTIA.Valtelix.Application.Models;

public class DeviceDetailsModel
{
    public DeviceType DeviceType { get; set; }
    public string DeviceName { get; set; }
    public string DeviceVersion { get; set; }
    public ValtelixModule Module { get; set; }
}
