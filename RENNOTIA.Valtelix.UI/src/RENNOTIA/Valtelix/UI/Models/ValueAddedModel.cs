/*
 * Holds value-added, toll and tax types. ValueAddedModel keeps its Amount as a string and its Type
 * as an int, and TaxViewModel groups one TaxModel with factor codes and TaxDetailModel entries.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models
{
    /// <summary>
    /// Toll and Tax are longs here, unlike the nullable decimals on ProductPriceModel, so a decimal
    /// assigned to them needs a cast that drops its fraction.
    /// </summary>
    public class TollTaxOldModel
    {
        public long Toll { get; set; }
        public long Tax { get; set; }
    }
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
        public long __RC {get; set;}
        public int __RowNo_ { get; set; }
        
    }
    
    public class TaxModel : CodeNameModel
    {
        public string Description { get; set; }
    }

    public class TaxViewModel
    {
        public TaxModel Tax { get; set; }
        public List<long> TaxFactorCodeList { get; set; }
        public List<TaxDetailModel> TaxDetailList { get; set; }
    }
}
