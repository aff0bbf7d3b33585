/*
 * Fetches one treaty row by its Code through the TreatyRow repository of the current unit of work.
 * It returns the row as the Data of a BaseCommandResponse for the MediatR pipeline.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TreatyRow;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Queries
{

    internal sealed partial class GetTreatyRowQueryHandler : IRequestHandler<GetTreatyRowQuery, BaseCommandResponse<TreatyRowDto>>
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so the handler cannot change which
        /// context it uses after construction.
        /// </summary>
        private readonly IUnitOfWorkContext unitOfWorkContext;

        public GetTreatyRowQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this.unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// The cancellation token is received but not handed on to GetAsync.
        /// </summary>
        public async Task<BaseCommandResponse<TreatyRowDto>> Handle(GetTreatyRowQuery request, CancellationToken cancellationToken)
        {
            // Data carries whatever GetAsync returns. The handler sets no message and adds no
            // check of its own.
            var data = await unitOfWorkContext.GetUnitOfWork().TreatyRowRepository.GetAsync(request.Code);

            return new BaseCommandResponse<TreatyRowDto>
            {
                Data = data
            };
        }
    }
}
