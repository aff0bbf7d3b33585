/*
 * Loads a single default summary by its short code. The request goes through the current unit of
 * work's repository, and the repository's result is wrapped as the response data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.DefaultSummary;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Queries
{
    public class GetDefaultSummaryQuery: IRequest<BaseCommandResponse<DefaultSummaryDto>>
    {
        public short Code { get; set; }
    }

    internal sealed class GetDefaultSummaryQueryHandler : IRequestHandler<GetDefaultSummaryQuery, BaseCommandResponse<DefaultSummaryDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;


        public GetDefaultSummaryQueryHandler(IUnitOfWorkContext unitOfWorkContext) => _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<DefaultSummaryDto>> Handle(GetDefaultSummaryQuery request
            , CancellationToken cancellationToken)
        {
            // The code is not validated here. Whatever GetAsync returns for an unknown code
            // becomes the response data unchanged.
            var data = await _unitOfWorkContext.GetUnitOfWork().DefaultSummaryRepository.GetAsync(request.Code);

            return new BaseCommandResponse<DefaultSummaryDto>() { Data = data };
        }



    }


}
