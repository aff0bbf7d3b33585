/*
 * Defines a mediator query for production requests, returned as RequestDto rows in a ResultSet. It
 * combines the shared FilterModel options with a remaining-only flag and optional product and
 * product-property codes. The handler keeps the unit-of-work context it opens repositories from.
 */
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Queries;

public class GetAllRequestQuery : FilterModel, IRequest<BaseCommandResponse<ResultSet<RequestDto>>>
{
    public bool HasRemained { get; set; }

    public long? ProductCode { get; set; }

    public long? ProductPropertyCode { get; set; }
}

internal sealed partial class GetAllRequestQueryHandler : IRequestHandler<GetAllRequestQuery, BaseCommandResponse<ResultSet<RequestDto>>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;

    public GetAllRequestQueryHandler(IUnitOfWorkContext unitOfWorkContext)
    {
        this.unitOfWorkContext = unitOfWorkContext;
    }
}
