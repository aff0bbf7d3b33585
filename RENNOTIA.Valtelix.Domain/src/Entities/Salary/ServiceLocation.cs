using System.ComponentModel.DataAnnotations.Schema;

namespace RENNOTIA.Valtelix.Domain.Entities.Salary
{
    /// <summary>
    /// A place of service (cost center), stored in HD_CostCenter. A missing Code or Id is stored as
    /// zero, and the repository then gives it the table's maximum plus one.
    /// </summary>
    [Table("HD_CostCenter")]
    public class ServiceLocation
    {
        public ServiceLocation(long? detailAccountCode, long? taxDetailAccountCode, string name, int? cityCode,
            decimal? exemption, byte? state, int? id, int? code)
        {
            DetailAccountCode = detailAccountCode;
            TaxDetailAccountCode = taxDetailAccountCode;
            Name = name;
            CityCode = cityCode;
            Exemption = exemption;
            State = state;
            Id = id ?? 0;
            Code = code ?? 0;
        }

        public int Code { get; set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public long? DetailAccountCode { get; set; }
        public long? TaxDetailAccountCode { get; set; }
        public int? CityCode { get; set; }
        public decimal? Exemption { get; set; }
        public byte? State { get; set; }
    }
}
