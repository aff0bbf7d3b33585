/*
 * Deletes a personnel record. It gets the unit of work from the shared context, calls
 * PersonnelRepository.DeleteAsync with the request Code and returns true with a translated success
 * message.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

internal sealed class DeletePersonnelCommandHandler : IRequestHandler<DeletePersonnelCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;


    public DeletePersonnelCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeletePersonnelCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.PersonnelRepository.DeleteAsync(request.Code);

        // The only result the handler builds is true, returned once DeleteAsync completes. No
        // false path exists here.
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("کارمند با موفقیت حذف شد") };
    }
}
