/*
 * Fetches one correspondent by code as a CorrespondentDto through the repository's GetAsync and
 * returns it in a response.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public sealed class GetCorrespondentQuery : IRequest<BaseCommandResponse<CorrespondentDto>>
    {
        public long Code { get; set; }
    }

    internal sealed class GetCorrespondentQueryHandler : IRequestHandler<GetCorrespondentQuery,
        BaseCommandResponse<CorrespondentDto>>
    {

        private IUnitOfWorkContext _unitOfWorkContext;

        public GetCorrespondentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this._unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CorrespondentDto>> Handle(GetCorrespondentQuery request,
            CancellationToken cancellationToken)
        {
            // Passes true as the second GetAsync argument, whereas the balance and turnover
            // handlers call GetAsync with the code alone. The returned value becomes the response
            // Data directly.
            var entity = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAsync(request.Code, true);

            return new BaseCommandResponse<CorrespondentDto>()
            {
                Data = entity
            };
        }
    }
}
