/*
 * Returns only the mobile number of the correspondent with the given Code, read by the
 * repository's GetMobileNo and placed unchanged in Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class GetCorrespondentMobileNoQuery : IRequest<BaseCommandResponse<string>>
    {
        public long Code { get; set; }
    }

    internal sealed class GetCorrespondentMobileNoQueryHandler : IRequestHandler<GetCorrespondentMobileNoQuery, BaseCommandResponse<string>>
    {
        IUnitOfWorkContext _unitOfWorkContext;

        public GetCorrespondentMobileNoQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<string>> Handle(GetCorrespondentMobileNoQuery request, CancellationToken cancellationToken)
        {
            // No null or empty check is made here, so the caller receives whatever GetMobileNo
            // returns for a missing correspondent or number.
            var result = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetMobileNo(request.Code);
            return new BaseCommandResponse<string>()
            {
                Data = result
            };
        }
    }
}
