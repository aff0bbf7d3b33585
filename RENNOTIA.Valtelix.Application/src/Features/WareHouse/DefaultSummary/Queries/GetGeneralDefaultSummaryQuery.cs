/*
 * Returns the general default summaries as code-and-name pairs. The request carries no parameters,
 * and the list comes from GetGeneralAsync on the current unit of work's repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries
{
    public class GetGeneralDefaultSummaryQuery: IRequest<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
    { }

    internal sealed class GetGeneralDefaultSummaryQueryHandler : IRequestHandler<GetGeneralDefaultSummaryQuery, BaseCommandResponse<IEnumerable<ShortCodeNameDto>>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;


        public GetGeneralDefaultSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext) => _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<IEnumerable<ShortCodeNameDto>>> Handle(GetGeneralDefaultSummaryQuery request
            , CancellationToken cancellationToken)
        {
            // With no filter or paging, the full result of GetGeneralAsync is returned in one
            // response.
            var data = await _unitOfWorkContext.GetUnitOfWork().DefaultSummaryRepository.GetGeneralAsync();

            return new BaseCommandResponse<IEnumerable<ShortCodeNameDto>>() { Data = data };
        }



    }


}
