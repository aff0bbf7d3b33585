/*
 * Loads one fiscal year by code and adds its local-form dates.
 */
using MediatR;
using Utils;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Queries;

public class GetFiscalYearQuery : IRequest<BaseCommandResponse<FiscalYearDto>>
{
    public short Code { get; set; }
}
internal sealed class GetFiscalYearQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetFiscalYearQuery, BaseCommandResponse<FiscalYearDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    public async Task<BaseCommandResponse<FiscalYearDto>> Handle(GetFiscalYearQuery request, CancellationToken cancellationToken)
    {
        var data = await _unitOfWorkContext.GetUnitOfWork().FiscalYearRepository.GetAsync(request.Code);
        // A missing year gives a response whose Data is null rather than an error, so callers must
        // check Data.
        if (data is not null)
        {
            data.FromDateLocal = data.FromDate.GetSystemDate();
            data.ToDateLocal = data.ToDate.GetSystemDate();
        }
        return new BaseCommandResponse<FiscalYearDto>() { Data = data };
    }
}
