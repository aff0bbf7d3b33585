using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;

/// <summary>
/// Deletes the detail account by code and writes a "Del" log entry. The links that forbid the
/// delete are checked by DeleteDetailAccountValidator.
/// </summary>
internal sealed class DeleteDetailAccountCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteDetailAccountCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(DeleteDetailAccountCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.DetailAccountRepository.DeleteAsync(request.Code);

        // Written only after DeleteAsync returns without throwing.
        await unitOfWork.DetailAccountRepository.InsertLogAsync(translate.DeleteTafsil, "Del", request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(translate.Format_TafsilWithCode_Deleted, request.Code)
        };
    }
}
