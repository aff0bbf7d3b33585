/*
 * Gives the create-request handler a unit-of-work context and a translator, passed to its
 * constructor and kept in readonly fields; the handler answers CreateRequestCommand with a
 * response carrying a long.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Production;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;

internal sealed partial class CreateRequestCommandHandler : IRequestHandler<CreateRequestCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public CreateRequestCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }
}
