/*
 * Holds a toll and a tax as whole-number long values.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class TollTaxOldModel
    {
        public long Toll { get; set; }

        public long Tax { get; set; }
    }
}
