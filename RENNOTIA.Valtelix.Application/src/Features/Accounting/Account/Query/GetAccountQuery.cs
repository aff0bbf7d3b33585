/*
 * MediatR request for one account, identified by a required subsidiary code plus optional detail,
 * cost-center and project codes and a collection of nullable fourth-level codes, answered with an
 * AccountDto.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.Account;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.Account.Query;

public class GetAccountQuery : IRequest<BaseCommandResponse<AccountDto>>
{
    public long SubsidiaryAccountCode { get; set; }
    public long? DetailAccountCode { get; set; }
    public long? CostCenterAccountCode { get; set; }
    public long? ProjectAccountCode { get; set; }
    public IEnumerable<long?> FourthLevelAccountCodes { get; set; }
}
