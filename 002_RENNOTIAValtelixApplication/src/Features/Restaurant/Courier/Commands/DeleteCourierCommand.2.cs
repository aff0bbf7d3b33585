using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Courier.Commands;

internal sealed partial class DeleteCourierCommandHandler : IRequestHandler<DeleteCourierCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public DeleteCourierCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }
}
