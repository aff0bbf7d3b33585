/*
 * Describes a value-added entry with an optional code, a string amount, an int type, and an
 * optional document type and year. The view model adds the document type name.
 */
namespace RENNOTIA.Valtelix.UI.Models
{
    public class ValueAddedModel
    {
        public long? Code { get; set; }

        public string Name { get; set; }

        public string Amount { get; set; }

        public int Type { get; set; }

        public long? DocumentTypeCode { get; set; }

        public int? Year { get; set; }

        public string Summery { get; set; }
    }

    public class ValueAddedViewModel : ValueAddedModel
    {
        public string DocumentTypeName { get; set; }

        public long __RC { get; set; }

        public int __RowNo_ { get; set; }
    }
}
