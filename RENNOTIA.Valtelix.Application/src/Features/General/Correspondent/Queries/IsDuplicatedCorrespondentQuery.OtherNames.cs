/*
 * Asks the repository's IsDuplicatedAsync whether FullName counts as a duplicate, passing Code
 * along, and returns that bool as Data.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries
{
    public class IsDuplicatedCorrespondentQuery : IRequest<BaseCommandResponse<bool>>
    {
        public string FullName { get; set; }
        /// <summary>
        /// Nullable and forwarded unchanged; the handler checks neither this nor FullName.
        /// </summary>
        public long? Code { get; set; }
    }

    internal sealed class IsDuplicatedCorrespondentQueryHandler : IRequestHandler<IsDuplicatedCorrespondentQuery, BaseCommandResponse<bool>>
    {
        IUnitOfWorkContext _unitOfWorkContext;

        public IsDuplicatedCorrespondentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedCorrespondentQuery request, CancellationToken cancellationToken)
        {
            bool result = await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.IsDuplicatedAsync(request.FullName, request.Code);

            return new BaseCommandResponse<bool>()
            {
                Data = result
            };
        }
    }
}
