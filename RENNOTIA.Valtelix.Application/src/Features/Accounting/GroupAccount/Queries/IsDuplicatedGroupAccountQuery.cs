/*
 * Asks the repository whether a group account name or code is already in use and returns the
 * answer as a boolean response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.GroupAccount.Queries
{
    public class IsDuplicatedGroupAccountQuery : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Both values are nullable and reach IsDuplicatedAsync as given, so a check by name alone
        /// sends a null Code.
        /// </summary>
        public string? Name { get; set; }
        public long? Code { get; set; }


    }


    internal sealed class IsDuplicatedGroupAccountQueryHandler : IRequestHandler<IsDuplicatedGroupAccountQuery, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public IsDuplicatedGroupAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }


        public async Task<BaseCommandResponse<bool>> Handle(IsDuplicatedGroupAccountQuery request, CancellationToken cancellationToken)
        {
            // The handler adds no logic; the meaning of true or false is decided by
            // IsDuplicatedAsync.
            var result = await _unitOfWorkContext.GetUnitOfWork().GroupAccountRepository.IsDuplicatedAsync(request.Name, request.Code);

            return new BaseCommandResponse<bool>()
            {
                Data = result
            };
        }
    }
}
