/*
 * Loads one workshop row from HD_Workshop by code and maps it onto WorkshopDto, joining account
 * and person lookup tables to add a display name beside each stored code.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Workshop;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Salary;

internal sealed partial class WorkshopRepository : GenericRepository, IWorkshopRepository
{

    /// <summary>
    /// Yields the first matching row, or null when no workshop has this code.
    /// </summary>
    public async Task<WorkshopDto?> GetAsync(long code)
    {
        var sql = GetSql(code: code);
        return await _connectionContext.QueryFirstOrDefaultAsync<WorkshopDto>(sql);
    }

    /// <summary>
    /// Tbltafzili is joined three times under separate aliases because the workshop stores three
    /// distinct codes for it (detail, insurance and tax), and TblMoain twice, for insurance and
    /// tax. LEFT JOINs keep the workshop when any lookup row is missing. A null code drops the
    /// WHERE filter and selects every workshop.
    /// </summary>
    private string GetSql(long? code = null)
    {
        string sql = $@"SELECT 
   W.Code,
   W.Name,
   W.Address,
   W.CityCode,
   Tel = W.TelNo,
   InsuranceDetailAccountCode = W.CodeTasfzilCompanyInsure,
   InsuranceDetailAccountName = C_Tf.Name,
   InsuranceSubsidiaryAccountCode =  W.CodeMoainCompanyInsure,
   InsuranceSubsidiaryAccountName = C_Mo.Name,
   InsuranceBranchCode = W.InsurBranch,
   DetailAccountCode = W.AccDlCode,
   DetailAccountName = Tf.Name,
   CorrespondentCode = W.Responsible,
   CorrespondentName = Th.FullNameFamil,
   Summary = W.Description,
   TaxSubsidiaryAccountCode = W.CodeMoainCompanyTax,
   TaxSubsidiaryAccountName = Mo3.Name,
   TaxDetailAccountCode = W.CodeTafzilCompanyTax,
   TaxDetailAccountName = Tf3.Name
FROM HD_Workshop W
LEFT JOIN Tbltafzili Tf ON W.AccDlCode = Tf.Code
LEFT JOIN Tbltafzili C_Tf ON W.CodeTasfzilCompanyInsure = C_Tf.Code
LEFT JOIN TblMoain C_Mo ON W.CodeMoainCompanyInsure = C_Mo.Code
LEFT JOIN Tbltafzili Tf3 ON W.CodeTafzilCompanyTax = Tf3.Code
LEFT JOIN TblMoain Mo3 ON W.CodeMoainCompanyTax = Mo3.Code
LEFT JOIN TarafHV Th ON W.Responsible = Th.Code
WHERE 1=1
   {(code.HasValue ? $"AND W.Code={code}" : "")}";
        return sql;
    }
}
