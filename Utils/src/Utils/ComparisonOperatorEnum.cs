using System.ComponentModel.DataAnnotations;

namespace Utils
{
    public enum ComparisonOperatorEnum
    {
        /// <summary>
        /// Display names hold the SQL operators; StartsWith, EndsWith and Contains are LIKE and the
        /// query builder adds the '%' around the value.
        /// </summary>
        [Display(Name = "=")]
        Equal,
        [Display(Name = "<>")]
        NotEqual,
        [Display(Name = ">")]
        GreaterThan,
        [Display(Name = ">=")]
        GreaterThanOrEqualTo,
        [Display(Name = "<")]
        LessThan,
        [Display(Name = "<=")]
        LessThanOrEqualTo,
        [Display(Name = "IS NULL")]
        IsNull,
        [Display(Name = "IS NOT NULL")]
        IsNotNull,
        [Display(Name = "LIKE")]
        StartsWith,
        [Display(Name = "LIKE")]
        EndsWith,
        [Display(Name = "LIKE")]
        Contains
    }
}
