/*
 * Reads and writes survey questions and their answer options through Dapper calls on the shared
 * connection context, with questions in Club_Question and options in Club_QuestionOptions keyed by
 * QuestionId. Reads that return full questions run one batch with two SELECTs, read both result
 * sets in order, then attach each option to its question in memory by matching QuestionId to Id.
 * Writes handle the question row first, then loop over its options one statement at a time, so the
 * question id is known before any option row needs it. The last two methods look up which options
 * already appear in Club_SurveyResponseDetail.
 */
using Dapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.DTOs.CustomerClub.Survey;
using RENNOTIA.Valtelix.Application.Features.CustomerClub.Survey.Questions.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.CustomerClub.SurveyAggregate;
using RENNOTIA.Valtelix.Infrastructure.Helper;
using RENNOTIA.Shared.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Infrastructure.Persistence.CustomerClub.Survey
{
    /// <summary>
    /// The connection context goes to the base class, which exposes it as _connectionContext for
    /// every query below.
    /// </summary>
    public class QuestionRepository(IConnectionContext connectionContext)
       : GenericRepository(connectionContext), IQuestionRepository
    {
        public async Task<bool> DeleteByIdentityAsync(int identity)
        {
            var sqlOptions = "DELETE FROM Club_QuestionOptions WHERE QuestionId = @Id;";
            var sql = "DELETE FROM Club_Question WHERE Id = @Id;";

            // Option rows are removed first so that none is left pointing at a question id that no
            // longer exists.
            await _connectionContext.ExecuteAsync(sqlOptions, new { Id = identity });

            // The result reflects only the question delete: true when at least one Club_Question
            // row was removed, even if no options were deleted.
            return (await _connectionContext.ExecuteAsync(sql, new { Id = identity }) > 0);
        }

        public async Task<ResultSet<QuestionDto>> GetDataAsync(GetAllQuestionsDataQuery data)
        {
            // An empty filter becomes " WHERE 1=1 ", so a WHERE clause is always handed on to
            // GetAllAsync.
            if (data.Filter.IsEmpty())
                data.Filter = " WHERE 1=1 ";

            string columns = "";
            // With SmallSize only Id and QuestionTitle are selected, so every other QuestionDto
            // field keeps its default value.
            if (data.SmallSize)
            {
                columns = @"
                           [Id],
                           [QuestionTitle]
                           ";
            }
            else
            {
                columns = @"
                           [Id],
                           [QuestionTitle],
                           [QuestionText],
                           [IsMultiSelect],
                           [Rating],
                           CASE [Rating]
                               WHEN 1 THEN N'پنج ستاره'
                               WHEN 2 THEN N'پنج قلب'
                               WHEN 3 THEN N'ایموجی'
                               WHEN 4 THEN N'اعداد یک تا پنج'
                               WHEN 5 THEN N'اعداد یک تا ده'
                               WHEN 6 THEN N'گزینه دار'
                               WHEN 7 THEN N'تشریحی'
                               ELSE N'نامشخص'
                           END AS RatingTypeName,
                           [IsRequired],
                           [AnswerMaxLength],
                           [AnswerMinLength]
                           ";
            }
            // The column list is built from fixed text only; paging, sorting and the filter are
            // applied by GetAllAsync.
            string query = $@"SELECT 
{columns}     
FROM [dbo].[Club_Question]";

            // استفاده از متد GetAllAsync عمومی
            return await GetAllAsync<QuestionDto>(
                query,
                data.Filter,
                data.PageNo,
                data.Sort);
        }
        /// <summary>
        /// Returns null when no row has the id; otherwise returns the question with any options
        /// from the second result set.
        /// </summary>
        public async Task<QuestionDto?> GetByIdAsync(int id)
        {
            var sql = @"SELECT 
      [Id],
      [QuestionTitle],
      [QuestionText],
      [IsMultiSelect],
      [Rating],
      CASE [Rating]
          WHEN 1 THEN N'پنج ستاره'
          WHEN 2 THEN N'پنج قلب'
          WHEN 3 THEN N'ایموجی'
          WHEN 4 THEN N'اعداد یک تا پنج'
          WHEN 5 THEN N'اعداد یک تا ده'
          WHEN 6 THEN N'گزینه دار'
          WHEN 7 THEN N'تشریحی'
          ELSE N'نامشخص'
      END AS RatingTypeName,
      [IsRequired],
      [AnswerMaxLength],
      [AnswerMinLength]
FROM [dbo].[Club_Question] WHERE Id = @Id;
        SELECT * FROM Club_QuestionOptions WHERE QuestionId = @Id;";

            // Both SELECTs run in one round trip, and the reader must be consumed in order:
            // question first, then options.
            await using var multi = await _connectionContext.QueryMultipleDataAsync(sql, new { Id = id });

            // A missing row gives null, and the method returns early without reading the options
            // set.
            var question = await multi.ReadSingleOrDefaultAsync<QuestionDto>();
            if (question == null)
                return null;

            var options = (await multi!.ReadAsync<QuestionOptionDto>()).ToList();

            if (options.Any())
            {
                question.Options.AddRange(options);
            }
            return question;
        }
        /// <summary>
        /// Both SELECTs use the same list, so only options of the requested questions come back;
        /// ids with no matching row are simply absent from the result.
        /// </summary>
        public async Task<List<QuestionDto>> GetByIdsAsync(List<int> ids)
        {
            // A null or empty list returns an empty result without touching the database.
            if (ids == null || !ids.Any())
                return new List<QuestionDto>();

            var sql = @"
    SELECT 
        [Id],
        [QuestionTitle],
        [QuestionText],
        [IsMultiSelect],
        [Rating],
        CASE [Rating]
            WHEN 1 THEN N'پنج ستاره'
            WHEN 2 THEN N'پنج قلب'
            WHEN 3 THEN N'ایموجی'
            WHEN 4 THEN N'اعداد یک تا پنج'
            WHEN 5 THEN N'اعداد یک تا ده'
            WHEN 6 THEN N'گزینه دار'
            WHEN 7 THEN N'تشریحی'
            ELSE N'نامشخص'
        END AS RatingTypeName,
        [IsRequired],
        [AnswerMaxLength],
        [AnswerMinLength]
    FROM [dbo].[Club_Question] 
    WHERE Id IN @Ids;

    SELECT * 
    FROM Club_QuestionOptions 
    WHERE QuestionId IN @Ids;";

            // Dapper expands the list parameter into one parameter per id, so for ids 3 and 8, IN
            // @Ids becomes IN (@Ids1,@Ids2).
            await using var multi = await _connectionContext.QueryMultipleDataAsync(sql, new { Ids = ids });

            var questions = (await multi.ReadAsync<QuestionDto>()).ToList();
            var options = (await multi.ReadAsync<QuestionOptionDto>()).ToList();

            // For example, with options whose QuestionId values are 3, 3 and 8, question 3 gets
            // two options and question 8 gets one; questions with no options keep an empty list.
            foreach (var question in questions)
            {
                var questionOptions = options.Where(o => o.QuestionId == question.Id).ToList();
                question.Options.AddRange(questionOptions);
            }
            return questions;
        }
        /// <summary>
        /// Loads every question and every option with no filter, then groups the options per
        /// question in memory.
        /// </summary>
        public async Task<IEnumerable<QuestionDto>?> GetAllAsync()
        {
            var sql = @"SELECT 
[Id],
[QuestionTitle],
[QuestionText],
[IsMultiSelect],
[Rating],
CASE [Rating]
    WHEN 1 THEN N'پنج ستاره'
    WHEN 2 THEN N'پنج قلب'
    WHEN 3 THEN N'ایموجی'
    WHEN 4 THEN N'اعداد یک تا پنج'
    WHEN 5 THEN N'اعداد یک تا ده'
    WHEN 6 THEN N'گزینه دار'
    WHEN 7 THEN N'تشریحی'
    ELSE N'نامشخص'
END AS RatingText,
[IsRequired],
[AnswerMaxLength],
[AnswerMinLength]
FROM [dbo].[Club_Question];
SELECT * FROM Club_QuestionOptions;";

            // No parameters are needed because neither SELECT has a WHERE clause.
            await using var multi = await _connectionContext.QueryMultipleDataAsync(sql!, null);

            var questionRows = (await multi.ReadAsync<QuestionDto>()).ToList();

            var options = (await multi!.ReadAsync<QuestionOptionDto>()).ToList();

            // Each question scans the whole option list, so the work grows with questions times
            // options.
            foreach (var q in questionRows)
            {
                var questionOptions = options
                    .Where(o => o.QuestionId == q.Id)
                    ;
                q.Options.AddRange(questionOptions);
            }
            return questionRows;
        }
        /// <summary>
        /// The predicate is turned into a WHERE clause and its parameters, so values reach SQL as
        /// parameters rather than as text.
        /// </summary>
        public async Task<IEnumerable<Question>> GetAsync(
       System.Linq.Expressions.Expression<Func<Question, bool>> predicate,
       Dictionary<string, string>? aliasMap = null)
        {
            // تبدیل Expression به SQL و پارامترها
            var (whereSql, parameters) = ExpressionToSqlConverter.Convert<Question>(predicate, aliasMap);

            // Rows map to the Question entity, ordered by Id; options are not loaded here.
            string sql = $@"SELECT 
      [Id],
      [QuestionTitle],
      [QuestionText],
      [IsMultiSelect],
      [Rating],
      CASE [Rating]
          WHEN 1 THEN N'پنج ستاره'
          WHEN 2 THEN N'پنج قلب'
          WHEN 3 THEN N'ایموجی'
          WHEN 4 THEN N'اعداد یک تا پنج'
          WHEN 5 THEN N'اعداد یک تا ده'
          WHEN 6 THEN N'گزینه دار'
          WHEN 7 THEN N'تشریحی'
          ELSE N'نامشخص'
      END AS RatingText,
      [IsRequired],
      [AnswerMaxLength],
      [AnswerMinLength]
FROM [dbo].[Club_Question]
{whereSql}
ORDER BY Id";

            return await _connectionContext.QueryAsync<Question>(sql, parameters);
        }
        /// <summary>
        /// SCOPE_IDENTITY returns the id made by this insert, and it is written back to entity.Id
        /// before any option is inserted, because each option row needs it as QuestionId.
        /// </summary>
        public async Task InsertAsync(Question entity)
        {
            // درج سؤال و دریافت شناسه
            entity.Id = await _connectionContext.ExecuteScalarAsync<int>(
                "INSERT INTO Club_Question (QuestionTitle, QuestionText, IsMultiSelect, Rating, IsRequired,AnswerMaxLength,AnswerMinLength)\r\nVALUES (@QuestionTitle, @QuestionText, @IsMultiSelect, @Rating, @IsRequired,@AnswerMaxLength,@AnswerMinLength);\r\nSELECT CAST(SCOPE_IDENTITY() as int);",
                entity);

            // اگر سؤال گزینه دارد، درج گزینه‌ها
            foreach (var option in entity.Options)
            {
                // Options are inserted one by one; the generated option ids are not read back into
                // the entity.
                await _connectionContext.ExecuteAsync(

                    @"  INSERT INTO Club_QuestionOptions (QuestionId, Text,OrderNo)
  VALUES (@QuestionId, @Text,@OrderNo);",
                    new { QuestionId = entity.Id, option.Text, option.OrderNo });
            }
        }

        /// <summary>
        /// Syncs stored options with entity.Options by Id. For example, with stored ids 5, 6 and 7
        /// and entity options 5 (new text), 7 (unchanged) and 0: 6 is deleted, 5 is updated, 7 is
        /// skipped and the Id 0 option is inserted.
        /// </summary>
        public async Task<bool> UpdateAsync(Question entity)
        {
            // بروزرسانی مشخصات سؤال
            int affectedRows = await _connectionContext.ExecuteAsync(
                @"  UPDATE Club_Question 
  SET QuestionTitle = @QuestionTitle,
      QuestionText = @QuestionText,
      IsMultiSelect = @IsMultiSelect,
      Rating = @Rating,
      IsRequired = @IsRequired,
      AnswerMaxLength=@AnswerMaxLength,
      AnswerMinLength=@AnswerMinLength
  WHERE Id = @Id;",
                entity);

            // بروزرسانی گزینه‌ها:
            var existingOptions = (await _connectionContext.QueryAsync<QuestionOption>(
                "SELECT * FROM Club_QuestionOptions WHERE QuestionId = @Id", new { Id = entity.Id }))
                .ToList();

            // حذف گزینه‌هایی که دیگر نیستند
            var toDelete = existingOptions.Where(eo => !entity.Options.Any(o => o.Id == eo.Id)).ToList();
            // Any stored option whose Id is absent from entity.Options is deleted, one statement
            // per row.
            if (toDelete.Any())
            {
                string deleteSql = "DELETE FROM Club_QuestionOptions WHERE Id = @Id;";
                foreach (var del in toDelete)
                {
                    await _connectionContext.ExecuteAsync(deleteSql, new { del.Id });
                }
            }

            // بروزرسانی گزینه‌هایی که قبلاً وجود داشته‌اند
            var toUpdate = existingOptions.Where(eo => entity.Options.Any(o => o.Id == eo.Id)).ToList();
            // Only options that exist both in storage and on the entity reach this update.
            string updateSql = "UPDATE Club_QuestionOptions SET Text = @Text,OrderNo=@OrderNo WHERE Id = @Id;";
            foreach (var upd in toUpdate)
            {
                // Single throws if entity.Options holds the same Id twice.
                var entityOption = entity.Options.Single(o => o.Id == upd.Id);
                // Rows whose Text and OrderNo both match are skipped, so no write is issued for
                // them.
                if (entityOption.Text != upd.Text || entityOption.OrderNo != upd.OrderNo)
                {
                    await _connectionContext.ExecuteAsync(updateSql, new { entityOption.Text, entityOption.OrderNo, upd.Id });
                }
            }

            // درج گزینه‌های جدید (فرض: گزینه با Id=0 جدید است)
            var newOptions = entity.Options.Where(o => o.Id == 0).ToList();
            // Only Id 0 means new; an entity option with a nonzero Id that is not stored is
            // neither inserted nor updated.
            string insertSql = "INSERT INTO Club_QuestionOptions (QuestionId, Text,OrderNo) VALUES (@QuestionId, @Text,@OrderNo);";
            foreach (var opt in newOptions)
            {
                await _connectionContext.ExecuteAsync(insertSql, new { QuestionId = entity.Id, opt.Text, opt.OrderNo });
            }

            // The result covers only the question row update, not the option changes.
            return affectedRows > 0;
        }

        /// <summary>
        /// Tells whether any of the given options has been chosen in a response to this question.
        /// </summary>
        public async Task<bool> IsOptionInResult(List<int> optionIds, int questionId)
        {
            // TOP(1) stops at the first match, because only whether a row exists matters.
            var sql = @"  SELECT TOP(1) Id FROM Club_SurveyResponseDetail WHERE QuestionOptionsId in @Ids AND QuestionId=@QuestionId ";
            var result = await _connectionContext.QueryFirstOrDefaultAsync<int?>(sql, new { Ids = optionIds, QuestionId = questionId });
            // No row gives a null int, which yields false.
            return result.HasValue;

        }
        /// <summary>
        /// Returns the options among the given ids that already appear in responses to this
        /// question.
        /// </summary>
        public async Task<List<QuestionOptionDto>> CheckOptionExistInResult(List<int> optionIds, int questionId)
        {
            // Only Text is selected, so each returned DTO carries just the option text, and
            // DISTINCT collapses options with the same text.
            var sql = @"  SELECT DISTINCT sr.Text FROM Club_QuestionOptions sr
  INNER JOIN Club_SurveyResponseDetail q ON sr.Id=q.QuestionOptionsId
  WHERE sr.Id IN @Ids AND q.QuestionId=@QuestionId ";
            return (await _connectionContext.QueryAsync<QuestionOptionDto>(sql, new { Ids = optionIds, QuestionId = questionId })).ToList();

        }

    }
}
