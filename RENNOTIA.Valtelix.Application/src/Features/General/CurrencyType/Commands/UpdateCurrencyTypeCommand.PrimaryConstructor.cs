/*
 * Saves the edited fields of an existing currency type. When the edited type is the base, the
 * handler also pushes its code, name and decimal count into the caller's login info and stored web
 * session, as the create handler does. The entity is rebuilt from the request with request.Code,
 * updated, logged with the Edit tag, and a translated success message is returned.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType.Params;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;

public class UpdateCurrencyTypeCommand
    : CurrencyTypeParamDto,
        IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class UpdateCurrencyTypeCommandHandler
    (IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper,
        ITranslate translate)
    : IRequestHandler<UpdateCurrencyTypeCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(
        UpdateCurrencyTypeCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        // The entity is built from the request alone, with request.Code as the last argument, so
        // no stored copy is read before the update.
        var entity = new Domain.Entities.General.CurrencyType(request.Name, request.DecimalCount,
            request.IsBase, request.Summary, request.TaxEquivalentCode, request.Code);

        await unitOfWork.CurrencyTypeRepository.UpdateAsync(entity);

        // The session is refreshed only when IsBase is true. Clearing IsBase on the current base
        // is refused earlier by UpdateCurrencyTypeValidator.
        if (entity.IsBase)
        {
            tokenHelper.LoginInfo.BaseCurrencyCode = entity.Code;
            tokenHelper.LoginInfo.BaseCurrencyName = entity.Name;
            tokenHelper.LoginInfo.BaseCurrencyDecimalCount = entity.DecimalCount;

            var data = JsonSerializer
                .Serialize(tokenHelper.LoginInfo)
                .CodeStringDotNet();

            await unitOfWork.WebSessionRepository
                .UpdateAsync(data, tokenHelper.LoginInfo.SessionId, 0);
        }
        
        await unitOfWork.CurrencyTypeRepository.InsertLogAsync(
            translate.GetValue("ویرایش نوع ارز"),
            "Edit",
            request.Code.ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("ارز با موفقیت ویرایش شد"),
        };
    }
}
