/*
 * Pairs a system name with a numeric long code; holds data only, with no logic.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class LockDocumentParamModel
    {
        public string SystemName { get; set; }

        public long Code { get; set; }
    }
}
