/*
 * Inserts, updates, deletes and reads standard description rows in Hs_StdSummery, each optionally
 * linked to a subsidiary account code (CodeMoein). An insert gets its Code from the database
 * identity and writes it back to the entity. GetSql is shared by single-row and list reads, which
 * add the account name through a left join. InsertLogAsync records changes under this entity's
 * translated title.
 */
using AutoMapper;
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.StandardDescription;

using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Domain.Entities.Accounting;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Accounting;

internal sealed class StandardDescriptionRepository : GenericRepository, IStandardDescriptionRepository
{
    #region Ctor

    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public StandardDescriptionRepository(
        IConnectionContext connectionContext,
        ITokenHelper tokenHelper,
        ITranslate translate) : base(connectionContext)
    {
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    #endregion

    #region Methods

    public async Task InsertAsync(StandardDescription entity)
    {
        // SCOPE_IDENTITY returns the identity created by this INSERT in the same scope. The Output
        // registration then copies @Code into entity.Code.
        var sql = @"INSERT INTO Hs_StdSummery(
   Summery,
   CodeMoein) 
VALUES(
   @Summary,
   @SubsidiaryAccountCode)
SET @Code = SCOPE_IDENTITY()";

        await _connectionContext.ExecuteAsync(
                 sql,
                  new DynamicParameters(entity).Output(entity,x=>x.Code));
    }

    
    public async Task UpdateAsync(StandardDescription entity)
    {
        var sql = @"UPDATE Hs_StdSummery 
SET Summery = @Summary,
   CodeMoein = @SubsidiaryAccountCode
WHERE Code = @Code";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }

    /// <summary>
    /// The code is written directly into the SQL as a number. If no row matches, nothing is
    /// deleted.
    /// </summary>
    public async Task DeleteAsync(long code)
    {
        var sql = $@"DELETE FROM Hs_StdSummery WHERE Code = {code}";

        await _connectionContext.ExecuteAsync(sql);
    }

    /// <summary>
    /// Returns null when no row has the given code.
    /// </summary>
    public async Task<StandardDescriptionDto?> GetAsync(long code)
    {
        var sql = GetSql(code);

        return await _connectionContext.QueryFirstOrDefaultAsync<StandardDescriptionDto>(sql);
    }

    /// <summary>
    /// Passing a subsidiary account code also returns descriptions that have no account, so
    /// descriptions without an account appear under every account.
    /// </summary>
    public async Task<ResultSet<StandardDescriptionDto>> GetAllAsync(
        long? subsidiaryAccountCode,
        string? filter = null,
        string? sort = null,
        int pageNo = -1)
    {
        var sql = GetSql(subsidiaryAccountCode: subsidiaryAccountCode);

        var resultSet = await GetAllAsync<StandardDescriptionDto>(
            sql,
            filter: filter,
            pageNo: pageNo,
            sort: sort);

        return resultSet;
    }

    /// <summary>
    /// The log key field name is "Code", which matches the single-column key used by DeleteAsync
    /// and GetAsync.
    /// </summary>
    public async Task InsertLogAsync(string description, string operationName, string keyValue)
    {
        await InsertGeneralLogAsync(description,
                                    operationName,
                                    _tokenHelper.LoginInfo.UserCode.ToInt(),
                                    keyValue,
                                    "Code",
                                    _translate.GetValue("شرح استاندارد حسابداری"), "");
    }

    #endregion

    #region Private Method

    /// <summary>
    /// The LEFT JOIN keeps descriptions whose CodeMoein has no matching Tblmoain row; their
    /// SubsidiaryAccountName is null. With no arguments, all rows are returned.
    /// </summary>
    private static string GetSql(
        long? code = null,
        long? subsidiaryAccountCode = null)
    {
        var sql = $@"SELECT 
   St.Code,
   SubsidiaryAccountCode = St.CodeMoein,
   SubsidiaryAccountName = Mo.Name,
   Summary = St.Summery
FROM Hs_StdSummery St 
LEFT JOIN Tblmoain Mo ON Mo.Code = St.CodeMoein 
WHERE (1=1) 
   {(code is not null ? $"AND St.Code={code}" : "")}
   {(subsidiaryAccountCode is not null ? $" AND (St.CodeMoein IS NULL OR St.CodeMoein = {subsidiaryAccountCode})" : "")}";

        return sql;
    }

    #endregion
}
