/*
 * Gives the single production request query handler the unit-of-work context it reads through,
 * passed in at construction; the handler replies with a RequestDto.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Queries;

internal sealed partial class GetRequestQueryHandler : IRequestHandler<GetRequestQuery, BaseCommandResponse<RequestDto>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetRequestQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }
}
