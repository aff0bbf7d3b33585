/*
 * Deletes a currency type by code and records the deletion in the currency type log, with the tag
 * Del and the code as text, before reporting success.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;

public class DeleteCurrencyTypeCommand :
    IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteCurrencyTypeCommandHandler
    (IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    : IRequestHandler<DeleteCurrencyTypeCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(
        DeleteCurrencyTypeCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        
        // Data is set to true whatever DeleteAsync returns. A failure surfaces only if the
        // repository throws, and a throw also skips the log entry below.
        await unitOfWork.CurrencyTypeRepository.DeleteAsync(request.Code);
        await unitOfWork.CurrencyTypeRepository.InsertLogAsync(
            translate.GetValue("حذف نوع ارز"),
            "Del",
            request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.DeleteCurrencyWasSuccessful,
        };
    }
}
