/*
 * Lists fund-transfer requests of one type and selection criteria, using the filter, sort and page
 * number inherited from FilterModel. The handler passes these to the repository, then fills each
 * returned row's local-date fields from its stored dates. The converted result set is wrapped in a
 * command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Queries;

public class GetAllFundTransferRequestQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<FundTransferRequestDto>>>
{
    public FundTransferRequestType Type { get; set; }
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetAllFundTransferRequestQueryHandler : IRequestHandler<GetAllFundTransferRequestQuery, BaseCommandResponse<ResultSet<FundTransferRequestDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetAllFundTransferRequestQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<ResultSet<FundTransferRequestDto>>> Handle(GetAllFundTransferRequestQuery request, CancellationToken cancellationToken)
    {
        // Sort and page number go straight to the repository, and no paging is applied in this
        // handler.
        var data = await _unitOfWorkContext.GetUnitOfWork().FundTransferRequestRepository.GetAllAsync(request.Type, request.SelectionCriteria,
            request.Filter, request.Sort, request.PageNo);

        foreach (var dto in data.Result)
        {
            // DateLocal is converted from Date for every row, because it is the row's main date.
            dto.DateLocal = DateExtensions.GetSystemDate(dto.Date);
            // A null TrsDocumentDate leaves TrsDocumentDateLocal null instead of converting it.
            dto.TrsDocumentDateLocal = dto.TrsDocumentDate?.GetSystemDate();
        }

        return new BaseCommandResponse<ResultSet<FundTransferRequestDto>>
        {
            Data = data
        };
    }
}
