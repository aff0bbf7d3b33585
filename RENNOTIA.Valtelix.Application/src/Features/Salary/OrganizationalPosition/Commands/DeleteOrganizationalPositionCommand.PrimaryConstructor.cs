using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Commands;

/// <summary>
/// Command for deleting an organizational position in the Valtelix system.
/// The code field specifies the unique identifier of the organizational position to be deleted.
/// </summary>
public class DeleteOrganizationalPositionCommand : IRequest<BaseCommandResponse<bool>>
{
    public int Code { get; set; }
}
#region Validation
#region Handler
/// <summary>
/// Handler for the <see cref="DeleteOrganizationalPositionCommand"/>.
/// Processes the command to delete an organizational position from the database.
/// </summary>
internal sealed class DeleteOrganizationalPositionCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<DeleteOrganizationalPositionCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteOrganizationalPositionCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // Deletes by code alone without loading the position first, so the repository decides what
        // happens for a code with no row.
        await unitOfWork.OrganizationalPositionRepository.DeleteAsync(request.Code);

        // Data is always true once DeleteAsync completes. A failure reaches the caller only as an
        // exception from the call above.
        return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("پست سازمانی با موفقیت حذف شد") };
    }
}
#endregion
#endregion
