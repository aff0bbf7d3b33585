/*
 * Supplies year and month choice lists as CodeNameModel entries, plus the current year as an int
 * and the current month as a string.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class PersianMonthViewModel
    {
        public List<CodeNameModel> Years { get; set; }
        public List<CodeNameModel> Months { get; set; }
        public int CurrentYear { get; set; }
        public string CurrentMonth { get; set; }
    }
}
