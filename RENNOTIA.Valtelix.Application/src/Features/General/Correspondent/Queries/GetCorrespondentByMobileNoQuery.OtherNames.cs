/*
 * Looks up correspondents by mobile number through the repository's GetByMobileNoAsync and puts
 * whatever comes back, null included, into the response's Data without further checks.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class GetCorrespondentByMobileNoQuery : IRequest<BaseCommandResponse<CorrespondentsDto>>
    {
        public string MobileNo { get; set; }        
    }

    internal sealed class GetCorrespondentByMobileNoQueryHandler : IRequestHandler<GetCorrespondentByMobileNoQuery, BaseCommandResponse<CorrespondentsDto>>
    {
        private IUnitOfWorkContext _unitOfWorkContext;

        /// <summary>
        /// The constructor parameter has the same name as the field, so the this. prefix is what
        /// assigns the field.
        /// </summary>
        public GetCorrespondentByMobileNoQueryHandler(IUnitOfWorkContext _unitOfWorkContext)
        {
            this._unitOfWorkContext = _unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CorrespondentsDto>> Handle(GetCorrespondentByMobileNoQuery request, CancellationToken cancellationToken)
        {
            // The mobile number is passed exactly as given, with none of the leading-zero handling
            // that the list import applies.
            var result = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetByMobileNoAsync(request.MobileNo);

            return new BaseCommandResponse<CorrespondentsDto>()
            {
                Data = result
            };
        }
    }
}
