using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.SubsidiaryAccount;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using System;
using System.Threading;
using System.Threading.Tasks;
namespace RENNOTIA.Valtelix.Application.Features.Accounting.SubsidiaryAccount.Queries
{
    /// <summary>
    /// Paged, filtered list of subsidiary accounts. Filter, Sort and PageNo come from FilterModel.
    /// Account codes left null are passed on as null.
    /// </summary>
    public class GetSubsidiaryAccountItemsQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>>
    {
        public long? LedgerAccountCode { get; set; }
        public long? LinkedDetailAccountGroupCode { get; set; }
        public long? DetailAccountCode { get; set; }
        public bool? IsActive { get; set; }
    }
    internal sealed class GetSubsidiaryAccountItemsQueryHandler : IRequestHandler<GetSubsidiaryAccountItemsQuery, BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        public GetSubsidiaryAccountItemsQueryHandler(IUnitOfWorkContext unitOfWorkContext)
        {
            _unitOfWorkContext = unitOfWorkContext;
        }
        public async Task<BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>> Handle(GetSubsidiaryAccountItemsQuery request, CancellationToken cancellationToken)
        {

            // A missing IsActive is sent as true. Omitting the flag and sending true give the same
            // result, so callers wanting inactive items must send false.
            var result = await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository.GetItemsAsync(request.LedgerAccountCode, request.LinkedDetailAccountGroupCode,
                request.DetailAccountCode,
                   request.IsActive ?? true, request.Filter, request.Sort, request.PageNo);

            return new BaseCommandResponse<ResultSet<SubsidiaryAccountItemDto>>
            {
                Data = result
            };

        }
    }
}
