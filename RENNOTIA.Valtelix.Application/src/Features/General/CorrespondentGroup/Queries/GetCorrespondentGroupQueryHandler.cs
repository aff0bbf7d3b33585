/*
 * Fetches one correspondent group's details by its code from the current unit of work. The
 * repository's result is returned as Data, with no message and no check on what came back.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CorrespondentGroup;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CorrespondentGroup.Queries;

internal sealed class
    GetCorrespondentGroupQueryHandler : IRequestHandler<GetCorrespondentGroupQuery,
    BaseCommandResponse<CorrespondentGroupDetailDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetCorrespondentGroupQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<CorrespondentGroupDetailDto>> Handle(GetCorrespondentGroupQuery request,
        CancellationToken cancellationToken)
    {
        // The request's Code is the only lookup key passed to the repository.
        var detailDto = await _unitOfWorkContext.GetUnitOfWork().CorrespondentGroupRepository.GetAsync(request.Code);

        return new BaseCommandResponse<CorrespondentGroupDetailDto> { Data = detailDto };
    }
}
