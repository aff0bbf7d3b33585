/*
 * Resolves the full account combination for a subsidiary account by filling in missing detail,
 * cost center and project levels from the fourth-level codes the caller supplies. The handler
 * loads the detail accounts linked to the subsidiary and orders them by the caller's code list.
 * For each level that has links but no given code, it picks the first linked account whose code
 * appears in that list.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query
{
    internal sealed class GetAccountQueryHandler(IUnitOfWorkContext unitOfWorkContext) : IRequestHandler<GetAccountQuery, BaseCommandResponse<AccountDto>>
	{
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

        public async Task<BaseCommandResponse<AccountDto>> Handle(GetAccountQuery request, CancellationToken cancellationToken)
        {
            // Null entries are dropped so the ordering and Contains checks below compare only real
            // codes. The filter is lazy and reruns each time the sequence is enumerated.
            request.FourthLevelAccountCodes = request.FourthLevelAccountCodes.Where(x => x.HasValue);
            // Linked accounts are sorted by their position in the caller's list, so earlier codes
            // win. Codes absent from the list get -1 and sort first, but the Contains filters
            // below skip them. Example: codes [null, 7, 3] with 7 and 3 both at detail level
            // filter to [7, 3], and 7 is picked.
            var result = (await _unitOfWorkContext.GetUnitOfWork().SubsidiaryAccountRepository
                .GetAllLinkedDetailAccount(request.SubsidiaryAccountCode))
                .OrderBy(x => request.FourthLevelAccountCodes.ToList().IndexOf(x.Code));
            var detailAccount = result.Any(x => x.Level == DetailAccountLevel.DetailAccount);
            var costCenterAccount = result.Any(x => x.Level == DetailAccountLevel.CostCenterAccount);
            var projectAccount = result.Any(x => x.Level == DetailAccountLevel.ProjectAccount);

            // Codes given in the request are kept as they are, and names are filled only for
            // levels resolved below.
            var data = new AccountDto()
            {
                SubsidiaryCode = request.SubsidiaryAccountCode,
                DetailCode = request.DetailAccountCode,
                CostCenterCode = request.CostCenterAccountCode,
                ProjectCode = request.ProjectAccountCode
            };
            if (detailAccount)
            {
                // A null or 0 code counts as not chosen. If no listed code matches at this level,
                // the code becomes null rather than staying 0.
                if ((request.DetailAccountCode ?? 0) == 0)
                {
                    var linkedAccount = result.FirstOrDefault(x => x.Level == DetailAccountLevel.DetailAccount &&
                                request.FourthLevelAccountCodes.Contains(x.Code));
                    data.DetailCode = linkedAccount?.Code;
                    data.DetailName = linkedAccount?.Name;
                }
            }
            if (costCenterAccount)
            {
                if ((request.CostCenterAccountCode ?? 0) == 0)
                {
                    var linkedAccount = result.FirstOrDefault(x => x.Level == DetailAccountLevel.CostCenterAccount &&
                                request.FourthLevelAccountCodes.Contains(x.Code));
                    data.CostCenterCode = linkedAccount?.Code;
                    data.CostCenterName = linkedAccount?.Name;
                }
            }
            if (projectAccount)
            {
                if ((request.ProjectAccountCode ?? 0) == 0)
                {
                    var linkedAccount = result.FirstOrDefault(x => x.Level == DetailAccountLevel.ProjectAccount &&
                                request.FourthLevelAccountCodes.Contains(x.Code));
                    data.ProjectCode = linkedAccount?.Code;
                    data.ProjectName = linkedAccount?.Name;
                }
            }



            return new BaseCommandResponse<AccountDto>()
            {
                Data = data
            };
        }
    }
}
