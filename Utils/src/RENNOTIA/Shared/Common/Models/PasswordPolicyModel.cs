/*
 * Holds a password rule: a policy type plus length bounds that default to 1 and 20 characters.
 */
using RENNOTIA.Shared.Common.Enums;

namespace RENNOTIA.Shared.Common.Models
{
    public class PasswordPolicyModel
    {
        /// <summary>
        /// نوع یالیسی
        /// </summary>
        public PasswordPolicyType PolicyType { get; set; }

        /// <summary>
        /// کمترین تعداد کاراکتر مجاز 
        /// </summary>
        public int MinLength { get; set; } = 1;

        /// <summary>
        /// بزرگترین تعداد کاراکتر مجاز
        /// </summary>
        public int MaxLength { get; set; } = 20;
    }
}
