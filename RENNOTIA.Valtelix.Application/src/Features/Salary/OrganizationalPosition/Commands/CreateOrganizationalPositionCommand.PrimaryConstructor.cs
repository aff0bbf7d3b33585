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
/// Command for creating a new organizational position in the Valtelix system.
/// Inherits all properties from <see cref="OrganizationalPositionParamDto"/>.
/// </summary>
public class CreateOrganizationalPositionCommand : OrganizationalPositionParamDto, IRequest<BaseCommandResponse<long>>;
#region Validation
#region Handler
/// <summary>
/// Handler for the <see cref="CreateOrganizationalPositionCommand"/>.
/// Processes the command to create a new organizational position in the database.
/// </summary>
internal sealed class CreateOrganizationalPositionCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<CreateOrganizationalPositionCommand, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(CreateOrganizationalPositionCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The code comes from the request rather than being generated here, so the caller chooses
        // the key.
        var entity = new Domain.Entities.Salary.OrganizationalPosition(request.Name, request.Code);

        // No separate save call follows, so persistence rests on InsertAsync and the unit of work
        // behind it.
        await unitOfWork.OrganizationalPositionRepository.InsertAsync(entity);

        // The int Code widens to long for the response. It echoes the code that was requested.
        return new BaseCommandResponse<long> { Data = entity.Code, Message = translate.GetValue("پست سازمانی با موفقیت ثبت شد") };
    }
}
#endregion
#endregion
