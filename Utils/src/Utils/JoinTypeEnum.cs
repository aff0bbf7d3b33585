using System.ComponentModel.DataAnnotations;

namespace Utils
{
    public enum JoinTypeEnum
    {
        /// <summary>
        /// Display names hold the SQL keywords written before the joined table.
        /// </summary>
        [Display(Name = "INNER JOIN")]
        InnerJoin,
        [Display(Name = "LEFT JOIN")]
        LeftJoin,
        [Display(Name = "RIGHT JOIN")]
        RightJoin,
        [Display(Name = "FULL JOIN")]
        FullJoin,
        [Display(Name = "CROSS JOIN")]
        CrossJoin
    }
}
