/*
 * Creates a currency type and, when it is marked as base, brings the caller's stored session in
 * line with it. The handler builds the domain entity from the request and inserts it. For a base
 * currency it then copies the code, name and decimal count into the login info, serializes that
 * info to JSON, encodes it with CodeStringDotNet and writes it to the web session found by
 * SessionId. A log entry tagged Ins and a response carrying the code finish the flow.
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

public class CreateCurrencyTypeCommand :
    CurrencyTypeParamDto,
    IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateCurrencyTypeCommandHandler
    (IUnitOfWorkContext unitOfWorkContext,
        ITokenHelper tokenHelper,
        ITranslate translate)
    : IRequestHandler<CreateCurrencyTypeCommand, BaseCommandResponse<long>>
{
    public async Task<BaseCommandResponse<long>> Handle(
        CreateCurrencyTypeCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();

        var entity = new Domain.Entities.General.CurrencyType(
            request.Name,
            request.DecimalCount,
            request.IsBase,
            request.Summary,
            request.TaxEquivalentCode);

        // entity.Code is read only after this insert, and the session, the log and the response
        // all use that value.
        await unitOfWork.CurrencyTypeRepository.InsertAsync(entity);

        if (entity.IsBase)
        {
            tokenHelper.LoginInfo.BaseCurrencyCode = entity.Code;
            tokenHelper.LoginInfo.BaseCurrencyName = entity.Name;
            tokenHelper.LoginInfo.BaseCurrencyDecimalCount = entity.DecimalCount;

            // The login info is changed in memory before it is serialized, so the stored session
            // and any later tokenHelper reads in this request hold the same values.
            var data = JsonSerializer
                .Serialize(tokenHelper.LoginInfo)
                .CodeStringDotNet();

            await unitOfWork.WebSessionRepository
                .UpdateAsync(data, tokenHelper.LoginInfo.SessionId, 0);
        }

        await unitOfWork.CurrencyTypeRepository.InsertLogAsync(
            translate.GetValue("ایجاد نوع ارز"),
            "Ins",
            entity.Code.ToString());

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = translate.InsertCurrencyWasSuccessful,
        };
    }
}
