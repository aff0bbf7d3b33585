/*
 * Mediator request to delete one treaty row, identified by its long Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;

public class DeleteTreatyRowCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
