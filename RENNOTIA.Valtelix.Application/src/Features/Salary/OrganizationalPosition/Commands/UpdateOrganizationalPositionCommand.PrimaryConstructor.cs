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
using RENNOTIA.Valtelix.Application.DTOs.Salary.OrganizationalPosition.Params;

namespace RENNOTIA.Valtelix.Application.Features.Salary.OrganizationalPosition.Commands;

/// <summary>
/// Command for updating an existing organizational position in the Valtelix system.
/// Inherits all properties from <see cref="OrganizationalPositionParamDto"/>.
/// </summary>
public class UpdateOrganizationalPositionCommand : OrganizationalPositionParamDto, IRequest<BaseCommandResponse<bool>>;
#region Validation
#region Handler
/// <summary>
/// Handler for the <see cref="UpdateOrganizationalPositionCommand"/>.
/// Processes the command to update an existing organizational position in the database.
/// </summary>
internal sealed class UpdateOrganizationalPositionCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<UpdateOrganizationalPositionCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateOrganizationalPositionCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // A fresh entity is built from the request instead of loading the stored one. Every value
        // the constructor takes is replaced by request values, matched by Code.
        var item = new Domain.Entities.Salary.OrganizationalPosition(request.Name, request.Code);

        await unitOfWork.OrganizationalPositionRepository.UpdateAsync(item);

        // Data is true whenever UpdateAsync returns without throwing, and no affected-row count is
        // checked.
        return new BaseCommandResponse<bool> { Data = true, Message = translate.GetValue("پست سازمانی با موفقیت ویرایش شد") };
    }
}
#endregion
#endregion
