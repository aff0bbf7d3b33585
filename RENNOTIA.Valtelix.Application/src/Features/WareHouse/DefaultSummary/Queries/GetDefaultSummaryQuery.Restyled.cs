/*
 * Loads a single default summary by its short Code and returns it as a DefaultSummaryDto.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DefaultSummary;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries;
public class GetDefaultSummaryQuery : IRequest<BaseCommandResponse<DefaultSummaryDto>>
{
    public short Code { get; set; }
};
internal sealed class GetDefaultSummaryQueryHandler : IRequestHandler<GetDefaultSummaryQuery, BaseCommandResponse<DefaultSummaryDto>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDefaultSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<DefaultSummaryDto>> Handle(GetDefaultSummaryQuery request, CancellationToken cancellationToken)
    {
            // The repository result is placed in Data unchecked, so whatever GetAsync returns for
            // an unknown Code reaches the caller in that form, with no failure message added here.
            var data = await _unitOfWorkContext.GetUnitOfWork().DefaultSummaryRepository.GetAsync(request.Code);

            return new BaseCommandResponse<DefaultSummaryDto>()
            {
                Data = data
            };
    }
}
