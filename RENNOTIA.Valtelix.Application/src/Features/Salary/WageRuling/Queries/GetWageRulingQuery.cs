/*
 * Loads a single wage ruling by its Code and returns it with GenderName passed through the
 * translation service, so the caller receives a localized label.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Queries;

public class GetWageRulingQuery : IRequest<BaseCommandResponse<WageRulingDto>>
{
    public long Code { get; set; }
}


internal sealed class GetWageRulingQueryHandler : IRequestHandler<GetWageRulingQuery, BaseCommandResponse<WageRulingDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public GetWageRulingQueryHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<WageRulingDto>> Handle(GetWageRulingQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().WageRulingRepository.GetAsync(request.Code);

        // GetAsync must return a record here, because the result is dereferenced directly and,
        // unlike the last-ruling query, no empty DTO stands in. The stored GenderName is used as
        // the translation key.
        data.GenderName = _translate.GetValue(data.GenderName);

        return new BaseCommandResponse<WageRulingDto>()
        {
            Data = data
        };
    }
}
