/*
 * Carries one item code together with a quantity, with no checks on either value.
 */
namespace RENNOTIA.Shared.Common.Models
{
    public class LockDetailModel
    {
        /// <summary>
        /// کد کالا
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// تعداد
        /// </summary>
        public int Qty { get; set; }
    }
}
