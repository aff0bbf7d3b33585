/*
 * Lists SQL statement kinds, each with a Display name holding its keyword text, plus None.
 */
using System.ComponentModel.DataAnnotations;

namespace Utils
{
    public enum DmlEum
    {
        [Display(Name = "DELETE FROM")]
        Delete,
        [Display(Name = "INSERT INTO")]
        Insert,
        [Display(Name = "SELECT")]
        Select,
        [Display(Name = "UPDATE")]
        Update,
        [Display(Name = "NONE")]
        None
    }
}
