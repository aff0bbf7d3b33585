/*
 * Lists the default summaries linked to one product code, read through the current unit of work.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries;
public class GetDefaultSummaryByProductQuery : IRequest<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
{
    public long ProductCode { get; set; }
};
internal sealed class GetDefaultSummaryByProductQueryHandler : IRequestHandler<GetDefaultSummaryByProductQuery, BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;

    public GetDefaultSummaryByProductQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        _unitOfWorkContext = unitOfWorkContext;
    }

    public async Task<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>> Handle(GetDefaultSummaryByProductQuery request, CancellationToken cancellationToken)
    {
            // Unlike the digital-menu variant, no database is looked up here: GetUnitOfWork
            // supplies the unit of work. The repository's result is returned as is, with no
            // empty-list fallback or error handling in the handler.
            var data = await _unitOfWorkContext.GetUnitOfWork().DefaultSummaryRepository.GetByProductAsync(request.ProductCode);

            return new BaseCommandResponse<IEnumerable<ShortCodeNameDto>>()
            {
                Data = data
            };
    }
}
