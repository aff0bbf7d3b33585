/*
 * Finds the wage ruling just before a given one for a personnel record, or the latest one when no
 * Code is given. The handler loads all of that person's rulings and keeps those with a Code below
 * request.Code. It takes the highest of them, falls back to an empty DTO when none qualifies, and
 * translates GenderName before returning the result in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries
{
    public class GetLastWageRulingQuery: IRequest<BaseCommandResponse<WageRulingDto>>
    {
        public long? Code { get; set; }
        public long PersonnelCode { get; set; }
    }
    internal sealed class GetLastWageRulingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<GetLastWageRulingQuery, BaseCommandResponse<WageRulingDto>>
    {
        public async Task<BaseCommandResponse<WageRulingDto>> Handle(GetLastWageRulingQuery request, CancellationToken cancellationToken)
        {
            // The call passes no filter, no sort and a page number of -1, and the filtering below
            // works in memory on whatever rulings this returns.
            var resultSet = await unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetAllAsync(request.PersonnelCode, null, null, -1);
            WageRulingDto lastItem = new();
            if (resultSet.Result.Any())
            {
                lastItem = resultSet
                            .Result
                            .Where(x => x.Code < request.Code || request.Code == null)
                            .OrderByDescending(x => x.Code)
                            .FirstOrDefault()!;
            }
            // FirstOrDefault yields null when no ruling has a Code below request.Code; the empty
            // DTO keeps the GenderName line and the caller from receiving null.
            if (lastItem == null)
            {
                lastItem = new WageRulingDto();
            }
            lastItem.GenderName = translate.GetValue(lastItem.GenderName);

            return new BaseCommandResponse<WageRulingDto>() { Data = lastItem };
        }
    }
}
