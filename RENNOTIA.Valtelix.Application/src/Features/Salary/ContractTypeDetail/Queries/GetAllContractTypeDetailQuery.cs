/*
 * Returns contract type detail rows, filtered, sorted and paged by the request's FilterModel
 * fields and optionally limited to one contract type. The handler passes these values unchanged to
 * ContractTypeDetailRepository.GetAllAsync and wraps the ResultSet it returns.
 */
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Queries
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
    using RENNOTIA.Valtelix.Application.Models;
    using RENNOTIA.Valtelix.Application.Responses;

    public class GetAllContractTypeDetailQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<ContractTypeDetailDto>>>
	{
		/// <summary>
		/// A null value is passed on as is, and the repository decides what that means for the rows
		/// returned.
		/// </summary>
		public int? ContractTypeCode { get; set; }
	}

    /// <summary>
    /// GetAllContractTypeDetailQueryHandler
    /// </summary>
    internal sealed class GetAllContractTypeDetailQueryHandler : IRequestHandler<GetAllContractTypeDetailQuery, BaseCommandResponse<ResultSet<ContractTypeDetailDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;

        public GetAllContractTypeDetailQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }

        public async Task<BaseCommandResponse<ResultSet<ContractTypeDetailDto>>> Handle(GetAllContractTypeDetailQuery request, CancellationToken cancellationToken)
        {
            // The arguments follow the repository's order of contract type, filter, sort and page
            // number. Nothing here checks or changes them.
            ResultSet<ContractTypeDetailDto> results = await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.GetAllAsync(request.ContractTypeCode, request.Filter, request.Sort, request.PageNo);
            return new BaseCommandResponse<ResultSet<ContractTypeDetailDto>>
            {
                Data = results
            };
        }
    }
}
