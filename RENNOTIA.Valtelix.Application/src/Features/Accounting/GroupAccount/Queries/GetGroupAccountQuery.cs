/*
 * Loads a single group account by code and returns it as a GroupAccountDto wrapped in a response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.GroupAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries
{
    public class GetGroupAccountQuery : IRequest<BaseCommandResponse<GroupAccountDto>>
    {
        /// <summary>
        /// Lookup key passed straight to GetAsync.
        /// </summary>
        public long Code { get; set; }
    }


    internal sealed class GetGroupAccountQueryHandler : IRequestHandler<GetGroupAccountQuery, BaseCommandResponse<GroupAccountDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetGroupAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }


        public async Task<BaseCommandResponse<GroupAccountDto>> Handle(GetGroupAccountQuery request, CancellationToken cancellationToken)
        {

            // Whatever GetAsync returns for an unknown code becomes Data as it is; no not-found
            // message is produced here.
            var result = await _unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.GetAsync(request.Code);

            return new BaseCommandResponse<GroupAccountDto>()
            {
                Data = result
            };
        }
    }
}
