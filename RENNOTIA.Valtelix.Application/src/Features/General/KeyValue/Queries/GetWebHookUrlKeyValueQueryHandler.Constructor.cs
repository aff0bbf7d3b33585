/*
 * Constructs the partial webhook URL query handler, which answers with a string, by keeping the
 * supplied unit-of-work context in a readonly field.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.KeyValue.Queries;

internal sealed partial class GetWebHookUrlKeyValueQueryHandler : IRequestHandler<GetWebHookUrlKeyValueQuery, BaseCommandResponse<string>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetWebHookUrlKeyValueQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        // Because the field and the parameter share a name, this is what makes the assignment
        // reach the field rather than the parameter.
        this.unitOfWorkContext = unitOfWorkContext;
    }
}
