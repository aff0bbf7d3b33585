/*
 * Requests one detail account by Code or Id; both are nullable, so either can be left unset.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Queries;

public class GetDetailAccountQuery : IRequest<BaseCommandResponse<DetailAccountDto>>
{
    public long? Code { get; set; }
    public long? Id { get; set; }
}
