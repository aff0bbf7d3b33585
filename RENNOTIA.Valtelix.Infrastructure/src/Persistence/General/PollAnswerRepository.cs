/*
 * Stores poll answers in NZ_Answer and their per-question choices in NZ_AnswerDetail, and reads
 * back a user's latest unsent answer with its choices. Inserts must run header first: the header
 * SQL computes the next Code and returns it into entity.Code, and each detail insert then uses
 * that value as its CodeAnswer. Reads follow the same link back, loading details by the header's
 * Code.
 */
using Dapper;

using System.Linq.Expressions;

using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Common;
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Domain.Entities.General.PollAnswerAggregate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.General;

internal sealed class PollAnswerRepository : GenericRepository, IPollAnswerRepository
{
    public PollAnswerRepository(IConnectionContext connectionContext) : base(connectionContext) { }

    #region Insert
    public async Task InsertAsync(PollAnswer entity)
    {
        // The next Code is the maximum plus one (1 on an empty table, 42 after 41); UPDLOCK and
        // HOLDLOCK inside the transaction make a concurrent run of the same statement wait instead
        // of reading the same maximum.
        string sql = @"BEGIN TRAN
SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM NZ_Answer WITH (UPDLOCK, HOLDLOCK) )
INSERT INTO NZ_Answer(
   Code,
   NameUser,
   Tozihat,
   RegDateTime,
   CodeType,
   IsSent)
VALUES(
   @Code,
   @UserName,
   @Summary,
   @RegDateTimeFa,
   @PollHeaderCode,
   @IsSent)
COMMIT TRAN";

        // The Output mapping writes the generated Code back into entity.Code once the command
        // ends, which the detail loop below depends on; details run as separate commands after the
        // header commits.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

        // Insert Details
        foreach (var detail in entity.Details)
        {
            await InsertDetailAsync(entity.Code, detail);
        }
    }
    #endregion Insert

    #region Update
    /// <summary>
    /// Marks every answer by this user for the given poll header as sent, not just the latest one.
    /// </summary>
    public async Task UpdateSentStateAsync(byte pollHeaderCode, string userName)
    {
        string sql = $@"UPDATE NZ_Answer 
SET IsSent = 1 
WHERE CodeType = {pollHeaderCode} 
   AND NameUser = @UserName";

        await _connectionContext.ExecuteAsync(sql, new { UserName = userName });
    }
    #endregion Update

    #region Get
    public async Task<PollAnswerDto?> GetAsync(string userName)
    {
        // Takes the user's unsent answer with the highest Code; aliases map the table's columns
        // onto the DTO's property names.
        string sql = @"SELECT TOP 1 
   Code,
   UserName = NameUser,
   Summary = Tozihat,
   RegDateTimeFa = RegDateTime,
   PollHeaderCode = CodeType
FROM NZ_Answer 
WHERE isSent = 0 
   AND NameUser = @UserName 
ORDER BY Code DESC";

        // Null when the user has no unsent answer, and details are loaded only for a found header.
        var result = await _connectionContext.QueryFirstOrDefaultAsync<PollAnswerDto>(sql, new { UserName = userName });

        if (result != null)
        {
            result.Details = await GetDetailsAsync(result.Code);
        }

        return result;
    }

    /// <summary>
    /// Loads the choices stored under one answer Code, mapping the columns onto the DTO names.
    /// </summary>
    private async Task<IEnumerable<PollAnswerDetailDto>> GetDetailsAsync(int answerCode)
    {
        string sql = $@"SELECT 
   AnswerCode = CodeAnswer,
   QuestionCode = CodeQuestion,
   SelectedOption = OptionSel
FROM NZ_AnswerDetail 
WHERE CodeAnswer = {answerCode}";

        return await _connectionContext.QueryAsync<PollAnswerDetailDto>(sql);
    }
    #endregion Get

    #region Insert Detail
    private async Task InsertDetailAsync(int answerCode, PollAnswerDetail entity)
    {
        // The header Code is written into the SQL text, while QuestionCode and SelectedOption are
        // bound from the detail entity.
        string sql = $@"INSERT INTO NZ_AnswerDetail(
   CodeAnswer,
   CodeQuestion,
   OptionSel)
VALUES(
   {answerCode},
   @QuestionCode,
   @SelectedOption)";

        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity));
    }
    #endregion Insert Detail
}
