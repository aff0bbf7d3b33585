/*
 * Pairs a required subsidiary account code and name with detail, cost center and project codes.
 * Those three codes are nullable, so an unset level stays null rather than zero.
 */
namespace RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;

public class AccountDto
{
  public long SubsidiaryCode { get; set; }
        public string SubsidiaryName { get; set; }
        public long? DetailCode { get; set; }
        public string DetailName { get; set; }
        public long? CostCenterCode { get; set; }
        public string CostCenterName { get; set; }
        public long? ProjectCode { get; set; }
        public string ProjectName { get; set; }
}
