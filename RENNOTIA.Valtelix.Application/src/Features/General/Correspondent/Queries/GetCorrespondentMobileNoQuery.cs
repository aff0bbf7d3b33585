/*
 * Returns only the mobile number of the correspondent with the given code, as read by the
 * repository's GetMobileNo, in a response whose Data may be null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class GetCorrespondentMobileNoQuery : IRequest<BaseCommandResponse<string?>>
    {
        public long Code { get; set; }
    }

    internal sealed class GetCorrespondentMobileNoQueryHandler : IRequestHandler<GetCorrespondentMobileNoQuery,
        BaseCommandResponse<string?>>
    {

        private IUnitOfWorkContext _unitOfWorkContext;

        public GetCorrespondentMobileNoQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this._unitOfWorkContext = unitOfWorkContext;
        }

        /// <summary>
        /// The cancellation token is accepted but not forwarded to the repository call.
        /// </summary>
        public async Task<BaseCommandResponse<string?>> Handle(GetCorrespondentMobileNoQuery request,
            CancellationToken cancellationToken)
        {
            // entity holds the mobile string itself, not a correspondent object.
            var entity = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetMobileNo(request.Code);

            return new BaseCommandResponse<string?>()
            {
                Data = entity
            };
        }
    }
}
