/*
 * Describes one year period using both string dates and nullable DateTime bounds; nothing in the
 * class keeps the two forms in step, and Active is a plain flag.
 */
using System;

namespace RENNOTIA.Valtelix.UI.Models
{
    public class YearParamModel
    {
        public long Code { get; set; }
        public string Name { get; set; }
        public string FromDatePersian { get; set; }
        public string ToDatePersian { get; set; }
        public Nullable<System.DateTime> FromDate { get; set; }
        public Nullable<System.DateTime> ToDate { get; set; }
        public bool Active { get; set; }
    }
}
