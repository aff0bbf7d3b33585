/*
 * Handles a delete-workshop request by deleting the workshop with the request's code through the
 * unit of work's repository, then reports success with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Workshop.Commands;

internal sealed partial class DeleteWorkshopCommandHandler : IRequestHandler<DeleteWorkshopCommand,
    BaseCommandResponse<bool>>
{

    public async Task<BaseCommandResponse<bool>> Handle(DeleteWorkshopCommand request,
        CancellationToken cancellationToken)
    {
        // Any exception from the repository propagates, so the success response is built only
        // after the delete completes.
        await unitOfWorkContext.GetUnitOfWork().WorkshopRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Message = translate.GetValue("کارگاه با موفقیت حذف شد"),
            Data = true
        };
    }
}
