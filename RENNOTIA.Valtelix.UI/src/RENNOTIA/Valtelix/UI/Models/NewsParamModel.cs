/*
 * Filter requests built on the shared filter models: one for bulletins, with an active-only flag,
 * and one that narrows by ProvinceCode.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class GetBulletinListParamModel : FilterParamModel
    {
        public bool OnlyIsActive { get; set; }
    }
    public class ProvinceCodeComboParamModel : FilterComboParamModel
    {
        public long ProvinceCode { get; set; }
    }
}
