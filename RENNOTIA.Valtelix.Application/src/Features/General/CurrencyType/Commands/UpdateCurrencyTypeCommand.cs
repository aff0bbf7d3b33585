/*
 * Updates a currency type by rebuilding the whole domain entity from the request, including its
 * Code, and passing it to the repository, so every field is replaced rather than patched. When the
 * edited currency is marked base, the current login info takes its code, name and decimal count
 * and is saved to the web session as serialized JSON, as in the create handler. An edit log entry
 * follows, and the response is a fixed true result.
 */
using System.Text.Json;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.CurrencyType.Params;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;

public class UpdateCurrencyTypeCommand : CurrencyTypeParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class UpdateCurrencyTypeCommandHandler : IRequestHandler<UpdateCurrencyTypeCommand,
    BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public UpdateCurrencyTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper,
        ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCurrencyTypeCommand request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Every field comes from the request, so any field the caller omits is sent to UpdateAsync
        // with its default value.
        var entity = new Domain.Entities.General.CurrencyType(request.Name, request.DecimalCount, request.IsBase,
            request.Summary, request.TaxEquivalentCode, request.Code);

        await unitOfWork.CurrencyTypeRepository.UpdateAsync(entity);
        // Only the IsBase true case touches the session. Clearing IsBase on the current base
        // currency is a case that UpdateCurrencyTypeValidator reports as a failure.
        if (entity.IsBase)
        {
            _tokenHelper.LoginInfo.BaseCurrencyCode = entity.Code;
            _tokenHelper.LoginInfo.BaseCurrencyName = entity.Name;
            _tokenHelper.LoginInfo.BaseCurrencyDecimalCount = entity.DecimalCount;

            await unitOfWork.WebSessionRepository.UpdateAsync(
                JsonSerializer.Serialize(_tokenHelper.LoginInfo).CodeStringDotNet(), _tokenHelper.LoginInfo.SessionId,
                0);
        }

        // The log key is request.Code, which is the same value given to the entity.
        await unitOfWork.CurrencyTypeRepository.InsertLogAsync(_translate.GetValue("ویرایش نوع ارز"), "Edit",
            request.Code.ToString());

        // Unlike the create handler, which uses a named property for its message, this message is
        // looked up by its literal text.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("ارز با موفقیت ویرایش شد"),
        };
    }
}
