/*
 * Gives the update-request handler a unit-of-work context and a translator, passed to its
 * constructor and kept in readonly fields; the handler answers UpdateRequestCommand with a bool
 * response.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Production.Request;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;

internal sealed partial class UpdateRequestCommandHandler : IRequestHandler<UpdateRequestCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public UpdateRequestCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }
}
