/*
 * Fetches one contract type detail by its code. The handler gets a unit of work and calls the
 * repository's GetAsync with the request's code. It then wraps the returned DTO in a response.
 */
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
    using RENNOTIA.Valtelix.Application.Responses;

    public class GetContractTypeDetailQuery : IRequest<BaseCommandResponse<ContractTypeDetailDto>>
    {
        /// <summary>
        /// Code is passed to GetAsync without any range check in this handler.
        /// </summary>
        public long Code { get; set; }
    }

    /// <summary>
    /// GetContractTypeDetailQueryHandler
    /// </summary>
    internal sealed class GetContractTypeDetailQueryHandler : IRequestHandler<GetContractTypeDetailQuery, BaseCommandResponse<ContractTypeDetailDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetContractTypeDetailQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ContractTypeDetailDto>> Handle(GetContractTypeDetailQuery request, CancellationToken cancellationToken)
        {
            // Data holds whatever the repository returns for this code.
            ContractTypeDetailDto result = await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.GetAsync(request.Code);
            // Only Data is set, and no message is added to the response.
            return new BaseCommandResponse<ContractTypeDetailDto>
            {
                Data = result
            };
        }
    }
}
