/*
 * Fetches the action data for fund-transfer requests of one type. The handler forwards the type,
 * the selection criteria, and the action footer and filter from ActionFooterModel to the
 * repository. It returns the repository's DTO unchanged in a command response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.FundTransferRequest;
using RENNOTIA.Valtelix.Application.Enums.Treasury;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.FundTransferRequest.Queries;

public class GetFundTransferRequestActionQuery : ActionFooterModel, IRequest<BaseCommandResponse<FundTransferRequestActionDto>>
{
    public FundTransferRequestType Type { get; set; }
    public string? SelectionCriteria { get; set; }
}

internal sealed class GetFundTransferRequestActionQueryHandler : IRequestHandler<GetFundTransferRequestActionQuery, BaseCommandResponse<FundTransferRequestActionDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetFundTransferRequestActionQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<FundTransferRequestActionDto>> Handle(GetFundTransferRequestActionQuery request, CancellationToken cancellationToken)
    {
        // Unlike the list query, no sort or page number is passed here and no dates are converted
        // to local form.
        var data = await _unitOfWorkContext.GetUnitOfWork().FundTransferRequestRepository.GetAllActionAsync(request.Type, request.ActionFooter, request.SelectionCriteria, request.Filter);

        return new BaseCommandResponse<FundTransferRequestActionDto>
        {
            Data = data
        };
    }
}
