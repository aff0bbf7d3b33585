/*
 * Describes a tax: TaxModel adds a description to CodeNameModel, and TaxViewModel bundles it with
 * factor codes and dated detail rows of tax and toll values.
 */
using RENNOTIA.Valtelix.Application.Models;

namespace RENNOTIA.Valtelix.UI.Models
{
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

    public class TaxDetailModel
    {
        public long CodeSl_Tax { get; set; }

        public DateTime? FromDate { get; set; }
        public string FromDateLocal { get; set; }

        public decimal TaxValue { get; set; }

        public decimal TollValue { get; set; }

        public string Description { get; set; }
    }
}
