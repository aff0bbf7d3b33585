/*
 * Looks up a correspondent by mobile number through the repository and returns the result in a
 * response whose Data may be null.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class GetCorrespondentByMobileNoQuery : IRequest<BaseCommandResponse<CorrespondentsDto?>>
    {
        public string MobileNo { get; set; }
      
    }

    internal sealed class GetCorrespondentByMobileNoQueryHandler : IRequestHandler<GetCorrespondentByMobileNoQuery,
        BaseCommandResponse<CorrespondentsDto?>>
    {

        private IUnitOfWorkContext _unitOfWorkContext;

        /// <summary>
        /// The parameter has the same name as the field, so this. is needed. Without it, the
        /// assignment would write the parameter to itself and leave the field null.
        /// </summary>
        public GetCorrespondentByMobileNoQueryHandler(IUnitOfWorkContext _unitOfWorkContext)
        {
            this._unitOfWorkContext = _unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CorrespondentsDto?>> Handle(GetCorrespondentByMobileNoQuery request,
            CancellationToken cancellationToken)
        {
            // The number is passed exactly as given, with no leading-zero normalisation here.
            var item = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetByMobileNoAsync(request.MobileNo);

            return new BaseCommandResponse<CorrespondentsDto?>
            {
                Data = item
            };
        }
    }
}
