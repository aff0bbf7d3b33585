/*
 * Input for a detail account: a nullable Id, name, Latin name, currency type code, and nullable
 * MaxDebit and MaxCredit amounts.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;

public class DetailAccountParamDto
{
        public long? Id { get; set; }
        public string Name { get; set; }
        public string LatinName { get; set; }
        public long CurrencyTypeCode { get; set; }
        public decimal? MaxDebit { get; set; }
        public decimal? MaxCredit { get; set; }
}
