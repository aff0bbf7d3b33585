/*
 * Returns the default summaries that the repository treats as general, as code-name pairs, for a
 * request that carries no parameters.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries;
public class GetGeneralDefaultSummaryQuery : IRequest<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
{
};
internal sealed class GetGeneralDefaultSummaryQueryHandler : IRequestHandler<GetGeneralDefaultSummaryQuery, BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetGeneralDefaultSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>> Handle(GetGeneralDefaultSummaryQuery request, CancellationToken cancellationToken)
    {
            // GetGeneralAsync decides which summaries count as general. Among these files, the
            // product-assignment command's handler writes the IsGeneral flag through
            // UpdateIsGeneralAsync.
            var data = await _unitOfWorkContext.GetUnitOfWork().DefaultSummaryRepository.GetGeneralAsync();

            return new BaseCommandResponse<IEnumerable<ShortCodeNameDto>>()
            {
                Data = data
            };
    }
}
