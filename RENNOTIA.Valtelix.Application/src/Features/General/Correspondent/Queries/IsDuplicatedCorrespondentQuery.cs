/*
 * Asks the repository whether a correspondent with the given full name counts as a duplicate and
 * returns the answer as a boolean response.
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
        /// Optional. It stays null when not set and is passed straight through to
        /// IsDuplicatedAsync.
        /// </summary>
        public long? Code { get; set; }
    }

    internal sealed class IsDuplicatedCorrespondentQueryHandler : IRequestHandler<IsDuplicatedCorrespondentQuery, BaseCommandResponse<bool>>
    {
        
        private IUnitOfWorkContext _unitOfWorkContext;

        public IsDuplicatedCorrespondentQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            this._unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedCorrespondentQuery request,
            CancellationToken cancellationToken)
        {
            // The named arguments keep fullName and code matched to the right parameters even if
            // the repository signature orders them differently.
            var isDuplicate =
                await _unitOfWorkContext.GetUnitOfWork().CorrespondentRepository.IsDuplicatedAsync(fullName: request.FullName, code: request.Code);
            return new BaseCommandResponse<bool>
            {
                Data = isDuplicate
            };
        }
    }
}
