/*
 * Finds a person's wage ruling that precedes a given code, or their latest ruling when Code is
 * null, by loading the person's rulings and choosing one in memory. The response always carries a
 * DTO, empty when nothing matches.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries;

public class GetLastWageRulingQuery : IRequest<BaseCommandResponse<WageRulingDto>>
{
    public long? Code { get; set; }
    public long PersonnelCode { get; set; }
}


internal sealed class GetLastWageRulingQueryHandler : IRequestHandler<GetLastWageRulingQuery, BaseCommandResponse<WageRulingDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public GetLastWageRulingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<WageRulingDto>> Handle(GetLastWageRulingQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetAllAsync(request.PersonnelCode, null, null, -1);
        var wageRuling = new WageRulingDto();
        if (data.Result.Any())
        {
            // Keeps the highest Code strictly below request.Code, or the highest overall when Code
            // is null: for codes 5, 9 and 12, Code 12 gives 9, null gives 12 and Code 5 gives
            // none.
            wageRuling = data.Result
                .Where(x => x.Code < request.Code || request.Code == null)
                .OrderByDescending(x => x.Code)
                .FirstOrDefault();
        }

        // FirstOrDefault yields null when no code qualifies, so an empty DTO replaces it before
        // GenderName is read.
        if (wageRuling == null)
            wageRuling = new WageRulingDto();

        wageRuling.GenderName = _translate.GetValue(wageRuling.GenderName);

        return new BaseCommandResponse<WageRulingDto>()
        {
            Data = wageRuling
        };
    }
}
