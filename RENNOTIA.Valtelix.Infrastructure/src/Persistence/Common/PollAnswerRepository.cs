/*
 * Stores and reads poll answers: a header row in NZ_Answer and one NZ_AnswerDetail row per
 * answered question. Inserting writes the header first to get its generated Code, then each detail
 * under that Code. Reading fetches a user's newest unsent header and then its details. Marking
 * sent sets IsSent for a whole poll and user.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Common;
using RENNOTIA.Valtelix.Application.DTOs.Common.Poll;
using RENNOTIA.Valtelix.Domain.Entities.General.PollAnswerAggregate;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.Common;

internal sealed class PollAnswerRepository : GenericRepository, IPollAnswerRepository
{
    public PollAnswerRepository(IConnectionContext connectionContext)
        : base(connectionContext)
    {
    }

    public async Task InsertAsync(PollAnswer entity)
    {
        // Code is max+1, not generated by the database. UPDLOCK with HOLDLOCK holds the lock until
        // COMMIT, so concurrent inserts cannot read the same maximum. For example, a highest Code
        // of 41 gives 42, and an empty table gives ISNULL(NULL,0)+1 = 1.
        var sql = @"BEGIN TRAN
SET @Code = (SELECT ISNULL(MAX(Code),0)+1 FROM NZ_Answer WITH (UPDLOCK, HOLDLOCK))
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

        // Output copies @Code back into entity.Code after execution, and the detail loop depends
        // on that value.
        await _connectionContext.ExecuteAsync(sql, new DynamicParameters(entity).Output(entity, x => x.Code));

        // Each detail is inserted by its own statement after the header commits; an empty Details
        // collection leaves only the header row.
        foreach (var detail in entity.Details)
        {
            await InsertDetailAsync(entity.Code, detail);
        }
    }

    /// <summary>
    /// جواب نظر سنجی را پس از ذخیره سازی به همراه بقیه بخش های واکنش با علامت ارسال شده خاتمه یافته رنگ آمیزی می کند
    /// </summary>
    public async Task UpdateSentStateAsync(byte pollHeaderCode, string userName)
    {
        // This matches every row for the poll and user, not just the latest, so all of them drop
        // out of GetAsync's isSent = 0 filter.
        var sql = @"UPDATE NZ_Answer 
SET IsSent = 1 
WHERE CodeType = @PollHeaderCode 
   AND NameUser = @UserName";
        
        await _connectionContext.ExecuteAsync(sql, new { PollHeaderCode = pollHeaderCode, UserName = userName });
    }

    /// <summary>
    /// آخرین نظر سنجی خاتمه نیافته ثبت شده توسط شخصی
    /// بر اساس شماره کاربر مشخص را بر می گرداند
    /// </summary>
    public async Task<PollAnswerDto> GetAsync(string userName)
    {
        var sql = @"SELECT TOP 1 
   Code,
   UserName = NameUser,
   Summary = Tozihat,
   RegDateTimeFa = RegDateTime,
   PollHeaderCode = CodeType
FROM NZ_Answer 
WHERE isSent = 0 
   AND NameUser = @UserName 
ORDER BY Code DESC";
        
        var result = await _connectionContext
            .QueryFirstOrDefaultAsync<PollAnswerDto>(sql, new { UserName = userName });

        // When the user has no unsent answer, null is returned without querying details.
        if (result != null)
        {
            result.Details = await GetDetailsAsync(result.Code);
        }
        
        return result;
    }

    private async Task<IEnumerable<PollAnswerDetailDto>> GetDetailsAsync(int answerCode)
    {
        var sql = @"SELECT 
   AnswerCode = CodeAnswer,
   QuestionCode = CodeQuestion,
   SelectedOption = OptionSel
FROM NZ_AnswerDetail 
WHERE CodeAnswer = @AnswerCode";

        return await _connectionContext.QueryAsync<PollAnswerDetailDto>(sql, new { AnswerCode = answerCode });
    }

    private async Task InsertDetailAsync(int answerCode, PollAnswerDetail entity)
    {
        var sql = @"INSERT INTO NZ_AnswerDetail(
   CodeAnswer,
   CodeQuestion,
   OptionSel)
VALUES(
   @CodeAnswer,
   @QuestionCode,
   @SelectedOption)"
;
        
        // QuestionCode and SelectedOption come from the detail's properties, and the parent Code
        // is added as an explicit parameter.
        var parameters = new DynamicParameters(entity);
        parameters.Add("CodeAnswer", answerCode);

        await _connectionContext.ExecuteAsync(sql, parameters);
    }
}
