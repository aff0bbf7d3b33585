/*
 * Holds a workshop's registration details, the accounts its insurance and tax are posted to, and
 * the correspondent code linked to it. The constructor copies every argument as given, and the
 * Code is supplied by the caller.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A workshop registered with the insurance office, stored in HD_Workshop, with the accounts
    /// its insurance and tax are posted to.
    /// </summary>
    [Table("HD_Workshop")]
    public class Workshop
    {
        /// <summary>
        /// cityCode is the only optional argument and defaults to null, so a caller that omits it
        /// leaves the workshop without a city.
        /// </summary>
        public Workshop(long code, string name, long insuranceSubsidiaryAccountCode, long? insuranceDetailAccountCode,
            long taxSubsidiaryAccountCode, long? taxDetailAccountCode, long? detailAccountCode, long correspondentCode,
            string insuranceBranchCode, string summary, string tel, string address, int? cityCode = null)
        {
            Code = code;
            Name = name;
            InsuranceSubsidiaryAccountCode = insuranceSubsidiaryAccountCode;
            InsuranceDetailAccountCode = insuranceDetailAccountCode;
            TaxSubsidiaryAccountCode = taxSubsidiaryAccountCode;
            TaxDetailAccountCode = taxDetailAccountCode;
            DetailAccountCode = detailAccountCode;
            CorrespondentCode = correspondentCode;
            InsuranceBranchCode = insuranceBranchCode;
            Summary = summary;
            Tel = tel;
            Address = address;
            CityCode = cityCode;
        }

        public long Code { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public int? CityCode { get; set; }
        public string Tel { get; set; }
        /// <summary>
        /// The branch code is kept as text, not as a number.
        /// </summary>
        public string InsuranceBranchCode { get; set; }
        /// <summary>
        /// Insurance and tax each need a subsidiary account, because those codes are non-nullable,
        /// while their detail accounts may be null. DetailAccountCode is a third, separate nullable
        /// account.
        /// </summary>
        public long InsuranceSubsidiaryAccountCode { get; set; }
        public long? InsuranceDetailAccountCode { get; set; }
        public long TaxSubsidiaryAccountCode { get; set; }
        public long? TaxDetailAccountCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public long CorrespondentCode { get; set; }
        public string Summary { get; set; }
    }
}
