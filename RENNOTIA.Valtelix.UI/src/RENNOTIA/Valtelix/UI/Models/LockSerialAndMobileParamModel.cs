/*
 * Extends LockSerialParamModel with a UserName beside the inherited LockSerial.
 */
namespace RENNOTIA.Valtelix.UI.Models;
public class LockSerialAndMobileParamModel: LockSerialParamModel
{
    public string UserName { get; set; }
}
