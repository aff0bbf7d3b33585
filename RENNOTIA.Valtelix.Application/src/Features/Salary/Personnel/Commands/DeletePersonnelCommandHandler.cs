/*
 * Handles deletion by passing the request's Code straight to the personnel repository's
 * DeleteAsync, then reports success with Data set to true and a translated message. The handler
 * has no branch for a refused delete. The checks on whether removal is allowed are in
 * DeletePersonnelCommandValidator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

namespace RENNOTIA.Valtelix.Application.Features.Salary.Personnel.Commands;

internal sealed class DeletePersonnelCommandHandler : IRequestHandler<DeletePersonnelCommand,
    BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public DeletePersonnelCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeletePersonnelCommand request, CancellationToken cancellationToken)
    {
        await _unitOfWorkContext.GetUnitOfWork().PersonnelRepository.DeleteAsync(request.Code);

        // Data is true whenever DeleteAsync returns without throwing.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("کارمند با موفقیت حذف شد")
        };
    }
}
