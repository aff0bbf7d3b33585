/*
 * Reads and writes the TblMoainShenavar link table, which pairs a subsidiary code (CodeMoain) with
 * floating group codes (CodeShenavar), using Dapper over the connection context inherited from
 * GenericRepository. Three queries of the same shape list every group of one kind (detail account,
 * cost center, project) from its own view. Each row says whether the group is linked to the given
 * subsidiary, counts TblDetail rows and child rows, and is tagged with a DetailAccountLevel value.
 * The other methods list, test, insert and delete link rows.
 */
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using Dapper;
using RENNOTIA.Valtelix.Domain.Entities.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class SubsidiaryFloatingRepository : GenericRepository, ISubsidiaryFloatingRepository
{
    public SubsidiaryFloatingRepository(IConnectionContext connectionContext) : base(connectionContext)
    {
    }

    public async Task<IEnumerable<DetailAccountGroupDto>> GetAllDetailAccountGroupRelevantToSubsidiaryAccountAsync(long? subsidiaryCode)
    {
        // When ToLong of the code is not above zero the WHERE clause is left out, so groups linked
        // to any subsidiary come back; DISTINCT keeps a group linked to several subsidiaries to
        // one row, and Level comes from the view's Ko_State column.
        var sql = @"SELECT DISTINCT Code = Li.CodeShenavar
      ,Vm.Name
      ,Level = Vm.Ko_State  
  FROM TblMoainShenavar Li 
 INNER JOIN VTblMoain Vm ON Vm.Code = Li.CodeShenavar 
 " + (subsidiaryCode.ToLong() > 0 ? $"WHERE CodeMoain = {subsidiaryCode}" : "");

        return await _connectionContext.QueryAsync<DetailAccountGroupDto>(sql);
    }

    public async Task<IEnumerable<DetailAccountGroupDto>> GetDetailFloatingGroupRelevantToSubsidiaryAccountAsync(long subsidiaryCode, long? branchCode)
    {
        // Every group in the view is returned, because the subsidiary filter sits in the ON clause
        // of the left join; HasLink is 1 only where a link row pairs the group with this
        // subsidiary.
        var sql = @"SELECT Code
      ,Name
      ,SanadCount = ISNULL(SanadCount,0)
      ,ChildCount
      ,HasLink = CASE WHEN Mo.CodeMoain IS NULL THEN 0 ELSE 1 END
      ,Level = @DetailAccountGroupLevel 
  FROM VtblMoain_Shenavar Vm 
  LEFT JOIN TblMoainShenavar Mo ON Mo.CodeShenavar = Vm.Code AND Mo.CodeMoain = @SubsidiaryCode
  LEFT JOIN (
              SELECT DISTINCT SanadCount = COUNT(*)
                    ,Moain_No
                    ,TAFSIL = LEFT(Hasab_No,6) 
                FROM TblDetail 
               GROUP BY Moain_No, LEFT(Hasab_No,6) 
            )Dt ON Tafsil = Vm.Code 
               AND Moain_No = @SubsidiaryCode 
  LEFT JOIN (
              SELECT C.Codemoain
                    ,ChildCount = COUNT(*) 
                FROM VTblTafzili_Control C 
               INNER JOIN Tbltafzili T ON T.Code = C.Code 
               " + (branchCode.ToLong() > 0 ? "WHERE (T.CodeShobeh IS NULL OR T.CodeShobeh = @BranchCode)" : "") + @"
               GROUP BY C.codemoain 
            )Sh ON Sh.CodeMoain = Vm.Code";

        // Level is the enum cast to int, so every row of this query carries the detail-account
        // level whatever the view holds.
        return await _connectionContext.QueryAsync<DetailAccountGroupDto>(sql, new
        {
            DetailAccountGroupLevel = (int)DetailAccountLevel.DetailAccount,
            SubsidiaryCode = subsidiaryCode,
            BranchCode = branchCode
        });
    }

    /// <summary>
    /// Same shape as the detail query, but it reads VTblMoain_MHazineh and matches TblDetail on the
    /// first six characters of Mhazineh_NO; the ChildCount subquery is the same VTblTafzili_Control
    /// count.
    /// </summary>
    public async Task<IEnumerable<DetailAccountGroupDto>> GetCostCenterGroupRelevantToSubsidiaryAccountAsync(long subsidiaryCode, long? branchCode)
    {
        var sql = @"SELECT Code
      ,Name
      ,SanadCount = ISNULL(SanadCount,0)
      ,ChildCount
      ,HasLink = CASE WHEN Mo.CodeMoain IS NULL THEN 0 ELSE 1 END
      ,Level = @DetailAccountGroupLevel 
 FROM VTblMoain_MHazineh Vm 
 LEFT JOIN TblMoainShenavar Mo ON Mo.CodeShenavar = Vm.Code AND Mo.CodeMoain = @SubsidiaryCode
 LEFT JOIN (
             SELECT DISTINCT SanadCount = COUNT(*)
                   ,Moain_No
                   ,Mhazineh = LEFT(Mhazineh_NO,6) 
               FROM TblDetail 
              GROUP BY Moain_No, LEFT(Mhazineh_NO,6) 
           )Dt ON Mhazineh = Vm.Code 
              AND Moain_No = @SubsidiaryCode 
  LEFT JOIN (
              SELECT C.Codemoain
                    ,ChildCount = COUNT(*) 
                FROM VTblTafzili_Control C 
               INNER JOIN Tbltafzili T ON T.Code = C.Code 
               " + (branchCode.ToLong() > 0 ? "WHERE (T.CodeShobeh IS NULL OR T.CodeShobeh = @BranchCode)" : "") + @"
               GROUP BY C.codemoain 
            )Sh ON Sh.CodeMoain = Vm.Code";

        // Rows are tagged with the cost-center level.
        return await _connectionContext.QueryAsync<DetailAccountGroupDto>(sql, new
        {
            DetailAccountGroupLevel = (int)DetailAccountLevel.CostCenter,
            SubsidiaryCode = subsidiaryCode,
            BranchCode = branchCode
        });
    }

    /// <summary>
    /// Project variant: VTblMoain_Project rows matched on the first six characters of Project_No;
    /// the alias spelled Haslink still fills HasLink because Dapper matches column names
    /// case-insensitively.
    /// </summary>
    public async Task<IEnumerable<DetailAccountGroupDto>> GetProjectGroupRelevantToSubsidiaryAccountAsync(long subsidiaryCode, long? branchCode)
    {
        var sql = @"SELECT Code
      ,Name
      ,SanadCount = ISNULL(SanadCount,0)
      ,ChildCount
      ,Haslink = CASE WHEN Mo.CodeMoain IS NULL THEN 0 ELSE 1 END
      ,Level = @DetailAccountGroupLevel 
  FROM VTblMoain_Project Vm 
  LEFT JOIN TblMoainShenavar Mo ON Mo.CodeShenavar = Vm.Code AND Mo.CodeMoain = @SubsidiaryCode
  LEFT JOIN (
              SELECT DISTINCT SanadCount = COUNT(*)
                    ,Moain_No
                    ,Project = LEFT(Project_No,6) 
                FROM TblDetail 
               GROUP BY Moain_No, LEFT(Project_No,6) 
            )Dt ON Project = Vm.Code 
               AND Moain_No = @SubsidiaryCode 
  LEFT JOIN (
              SELECT C.Codemoain
                    ,ChildCount = COUNT(*) 
                FROM VTblTafzili_Control C 
               INNER JOIN Tbltafzili T ON T.Code = C.Code 
               " + (branchCode.ToLong() > 0 ? "WHERE (T.CodeShobeh IS NULL OR T.CodeShobeh = @BranchCode)" : "") + @"
               GROUP BY C.codemoain 
            )Sh ON Sh.CodeMoain = Vm.Code";

        // Rows are tagged with the project level.
        return await _connectionContext.QueryAsync<DetailAccountGroupDto>(sql, new
        {
            DetailAccountGroupLevel = (int)DetailAccountLevel.Project,
            SubsidiaryCode = subsidiaryCode,
            BranchCode = branchCode
        });
    }

    /// <summary>
    /// Returns the CodeShenavar of each link row for the subsidiary; the long value is written
    /// straight into the SQL text.
    /// </summary>
    public async Task<IEnumerable<long>> GetFloatingCodesAsync(long subsidiaryCode)
    {
        var sql = $@"SELECT CodeShenavar
  FROM TblMoainShenavar 
 WHERE CodeMoain = {subsidiaryCode}";

        return await _connectionContext.QueryAsync<long>(sql);
    }

    /// <summary>
    /// True when the floating code is linked to any subsidiary at all, not to one in particular.
    /// </summary>
    public async Task<bool> IsExistsAsync(long floatingCode)
    {
        var sql = $@"SELECT COUNT(*) 
  FROM TblMoainShenavar 
 WHERE CodeShenavar = {floatingCode}";

        return await _connectionContext.ExecuteScalarAsync<long>(sql) > 0;
    }

    public async Task CreateAsync(TblMoainShenavar entity)
    {
        var sql = @"INSERT INTO TblMoainShenavar
           (CodeMoain
           ,CodeShenavar)
     VALUES
           (@CodeMoain
           ,@CodeShenavar)";

        await _connectionContext.ExecuteAsync(sql, entity);
    }

    /// <summary>
    /// Removes every link row of the subsidiary, whichever floating codes they hold.
    /// </summary>
    public async Task DeleteAsync(long subsidiaryCode)
    {
        var sql = $@"DELETE TblMoainShenavar 
 WHERE CodeMoain = {subsidiaryCode} ";

        await _connectionContext.ExecuteAsync(sql, null);
    }
    
    /// <summary>
    /// Only links of this subsidiary whose code is in the list are removed; Dapper expands the list
    /// into one parameter per element for the IN clause.
    /// </summary>
    public async Task DeleteAsync(long subsidiaryCode, List<long> floatingCodes)
    {
        var sql = @"DELETE TblMoainShenavar 
 WHERE CodeMoain = @SubsidiaryCode 
   AND CodeShenavar IN @FloatingCodes";

        await _connectionContext.ExecuteAsync(sql, new { SubsidiaryCode = subsidiaryCode, FloatingCodes = floatingCodes });
    }
}
