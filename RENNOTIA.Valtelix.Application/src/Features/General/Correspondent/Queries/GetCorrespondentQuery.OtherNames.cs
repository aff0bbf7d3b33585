/*
 * Loads one correspondent by Code into a CorrespondentDto through the repository's GetAsync and
 * returns it as Data. A lookup that finds nothing is passed on unchanged.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public sealed class GetCorrespondentQuery : IRequest<BaseCommandResponse<CorrespondentDto>>
    {
        public long Code { get; set; }
    }

    internal sealed class GetCorrespondentQueryHandler : IRequestHandler<GetCorrespondentQuery, BaseCommandResponse<CorrespondentDto>>
    {
        IUnitOfWorkContext _unitOfWorkContext;

        public GetCorrespondentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<CorrespondentDto>> Handle(GetCorrespondentQuery request, CancellationToken cancellationToken)
        {
            // Passes true as GetAsync's second argument, where the balance and turnover handlers
            // pass false.
            var result = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.GetAsync(request.Code, true);

            return new BaseCommandResponse<CorrespondentDto>()
            {
                Data = result
            };
        }
    }
}
