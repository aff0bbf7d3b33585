/*
 * Reads an uploaded spreadsheet of personnel performance into DTOs for preview. It loads the
 * performance-type wage factors and all personnel, then walks the sheet row by row. Column 0 is
 * read as the personnel equivalent code and matched against each person's EquivalentCode. For each
 * matched person and each wage factor, it looks for up to four columns named after the factor: the
 * bare name for the amount, and the name plus the day, hour or minute suffix. This is the same
 * naming the sample export in this feature uses for its headers. Nothing is written; it only
 * returns the rows found.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Salary;
using RENNOTIA.Valtelix.Application.DTOs.Salary.Personnel;
using RENNOTIA.Valtelix.Application.DTOs.Salary.PersonnelPerformance;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageFactor;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.PersonnelPerformance.Queries
{

    internal sealed class ImportExcelPersonnelPerformanceQueryHandler : IRequestHandler<ImportExcelPersonnelPerformanceQuery, BaseCommandResponse<ResultSet<PersonnelPerformanceDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public ImportExcelPersonnelPerformanceQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<PersonnelPerformanceDto>>> Handle(ImportExcelPersonnelPerformanceQuery request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            var wageFactorRepository = unitOfWork.WageFactorRepository;

            // Select is deferred, so this sequence is rebuilt, and each name converted again,
            // every time the loop below enumerates it for a matched row.
            var wageFactors = (await wageFactorRepository.GetItemsAsync(type: Enums.Salary.WageFactor.WageFactorType.Performance))
                .Result
                .Select(x => new Models.CodeNameModel
                {
                    Code = x.Code,
                    Name = x.Name.ConvertArabicToPersian(),
                });

            var personnels = (await unitOfWork.PersonnelRepository.GetAllAsync()).Result;


            var excel = request.File.ImportExcel(hasHeader: false);

            var result = new List<PersonnelPerformanceDto>();

            for (int row = 0; row < excel.Rows.Count; row++)
            {
                // A cell that does not parse as a number yields -1, and that row is skipped.
                var equivalentCode = excel.Rows[row][0].ToLong(-1);

                if (equivalentCode != -1)
                {

                    // The match compares strings, so a sheet value of 0123 parses to 123 and
                    // matches only the EquivalentCode "123".
                    var personnel = personnels
                        .FirstOrDefault(x => x.EquivalentCode == equivalentCode.ToString());

                    if (personnel != null)
                    {
                        foreach (var wageFactor in wageFactors)
                        {

                            string amountColumnName = wageFactor.Name;
                            string dayColumnName = wageFactor.Name + " روز";
                            string hourColumnName = wageFactor.Name + " ساعت";
                            string minuteColumnName = wageFactor.Name + " دقیقه";

                            bool existsAmountColumn = excel.Columns.Contains(amountColumnName);
                            bool existsDayColumn = excel.Columns.Contains(dayColumnName);
                            bool existsHourColumn = excel.Columns.Contains(hourColumnName);
                            bool existsMinuteColumn = excel.Columns.Contains(minuteColumnName);

                            // If none of the four columns exists in the sheet, that wage factor is
                            // skipped for every row.
                            if (existsAmountColumn || existsDayColumn || existsHourColumn || existsMinuteColumn)
                            {
                                // A column that exists always yields a value, with 0 when the cell
                                // cannot be read. A blank cell gives 0, not null. Only a missing
                                // column gives null.
                                long? amount = existsAmountColumn ? excel.Rows[row][amountColumnName].ToLong(0) : null;
                                var day = existsDayColumn ? excel.Rows[row][dayColumnName].ToShort(0) : (short?)null;
                                var hour = existsHourColumn ? excel.Rows[row][hourColumnName].ToShort(0) : (short?)null;
                                var minute = existsMinuteColumn ? excel.Rows[row][minuteColumnName].ToShort(0) : (short?)null;

                                // Given the conversions above, this holds whenever at least one of
                                // the four columns exists. A present factor therefore produces a
                                // DTO even when all its cells are blank.
                                if (amount.HasValue || day.HasValue || hour.HasValue || minute.HasValue)
                                    result.Add(new PersonnelPerformanceDto
                                    {
                                        PersonnelCode = personnel.Code,
                                        PersonnelName = personnel.Name,
                                        EquivalentCode = equivalentCode,
                                        Amount = amount,
                                        Day = day,
                                        Hour = hour,
                                        Minute = minute,
                                        Type = wageFactor.Code.ToShort(-1),
                                        TypeName = wageFactor.Name
                                    });
                            }
                        }
                    }
                }
            }

            return new BaseCommandResponse<ResultSet<PersonnelPerformanceDto>>
            {
                Data = new ResultSet<PersonnelPerformanceDto>
                {
                    Result = result,
                    RecordCount = result.Count,
                }
            };
        }

    }

}
