using System.ComponentModel.DataAnnotations;

namespace Utils
{
    public enum ApplyTypeEnum
    {
        /// <summary>
        /// Display names hold the SQL keywords written before the applied sub-query.
        /// </summary>
        [Display(Name = "OUTER APPLY")]
        OuterApply,
        [Display(Name = "CROSS APPLY")]
        CrossApply
    }
}
