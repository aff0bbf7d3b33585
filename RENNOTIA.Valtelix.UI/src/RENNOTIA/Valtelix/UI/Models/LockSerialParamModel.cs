/*
 * Wraps a single LockSerial string; LockSerialAndMobileParamModel builds on it.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class LockSerialParamModel
{
    public string LockSerial { get; set; }
}
