/*
 * Creates a currency type. The handler builds a domain entity from the request with a null code
 * and inserts it. When the new currency is marked as base, it copies the currency's code, name and
 * decimal count into the current login info and writes that info back to the web session store. It
 * then records an insert log entry keyed by the entity's code and returns that code as Data.
 */
using System.Text.Json;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType.Params;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;

public class CreateCurrencyTypeCommand : CurrencyTypeParamDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateCurrencyTypeCommandHandler : IRequestHandler<CreateCurrencyTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public CreateCurrencyTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper,
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateCurrencyTypeCommand request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The final null is the code argument; the update handler passes request.Code in this
        // position instead.
        var entity = new Domain.Entities.General.CurrencyType(request.Name, request.DecimalCount, request.IsBase,
            request.Summary, request.TaxEquivalentCode, null);
        // entity.Code is read only after this insert, for the session copy, the log entry and the
        // returned Data.
        await unitOfWork.CurrencyTypeRepository.InsertAsync(entity);
        // Only a currency flagged as base changes the session; a non-base currency leaves the
        // login info untouched.
        if (entity.IsBase)
        {
            // The in-memory login info is changed first and then serialized whole. This makes the
            // stored session carry the new base currency code, name and decimal count, and the
            // rate list query rounds with that decimal count.
            _tokenHelper.LoginInfo.BaseCurrencyCode = entity.Code;
            _tokenHelper.LoginInfo.BaseCurrencyName = entity.Name;
            _tokenHelper.LoginInfo.BaseCurrencyDecimalCount = entity.DecimalCount;

            await unitOfWork.WebSessionRepository.UpdateAsync(
                JsonSerializer.Serialize(_tokenHelper.LoginInfo).CodeStringDotNet(), _tokenHelper.LoginInfo.SessionId,
                0);
        }

        // The log entry uses the action tag "Ins" and the new code as text.
        await unitOfWork.CurrencyTypeRepository.InsertLogAsync(_translate.GetValue("ایجاد نوع ارز"), "Ins",
            entity.Code.ToString());

        return new BaseCommandResponse<long>()
        {
            Data = entity.Code,
            Message = _translate.InsertCurrencyWasSuccessful,
        };
    }
}
