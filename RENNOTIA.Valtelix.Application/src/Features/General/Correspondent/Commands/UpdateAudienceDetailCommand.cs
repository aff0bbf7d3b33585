/*
 * Stores which detail-account group and code an audience correspondent uses. The handler rejects a
 * correspondent code that is not positive. It then either creates a new detail account through
 * MediatR, when DetailAccountCode is -1, or keeps the code it was given. In both cases it writes
 * only the correspondent code, group code and account code through UpdateAudienceDetailAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Correspondent.Queries;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;
/// <summary>
/// Data.Code must be positive. Setting Data.DetailAccountCode to -1 asks for a new detail account
/// instead of naming an existing one.
/// </summary>
public class UpdateAudienceDetailCommand : IRequest<BaseCommandResponse<bool>>
{
    public AudienceDetailDto Data { get; set; }
}



/// <summary>
/// Handles UpdateAudienceDetailCommand. It stores an audience contact's detail-account group and
/// code, and creates the detail account first when the request asks for a new one.
/// </summary>
public sealed class UpdateAudienceDetailCommandHandler : IRequestHandler<UpdateAudienceDetailCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;
    private readonly ITokenHelper _tokenHelper;

    public UpdateAudienceDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator, 
	    ITokenHelper tokenHelper)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateAudienceDetailCommand request, CancellationToken cancellationToken)
    {
        var response = new BaseCommandResponse<bool>();

        // Zero or negative codes return Data false with a fixed Persian message before any unit of
        // work is taken. This message is not passed through _translate.
        if (request.Data.Code <= 0)
        {
            response.Data = false;
            response.Message = "کد مخاطب نمی تواند 0 و یا کمتر باشد";
            return response;
        }

        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        if (request.Data.DetailAccountCode == -1)
        {
            // The new account's name comes from GetCorrespondentQuery and falls back to a fixed
            // Persian placeholder when the query result or its Data is null. The account uses the
            // logged-in user's base currency and a MaxDebit of 0. Its Code then replaces -1 in the
            // stored detail.
            var detailAccount = (await _mediator.Send(new CreateDetailAccountCommand
            {
                Name = (await _mediator.Send(new GetCorrespondentQuery { 
                Code = request.Data.Code}))?.Data?.Name ?? "بدون نام",
                GroupCode = request.Data.DetailAccountGroupCode,
                CurrencyTypeCode = _tokenHelper.LoginInfo.BaseCurrencyCode,
                MaxDebit = 0
            }, cancellationToken)).Data;

           

            // Only these three fields are copied, so other values on request.Data never reach the
            // repository.
            var audienceDetail = new AudienceDetailDto
            {
                Code = request.Data.Code,
                DetailAccountGroupCode = request.Data.DetailAccountGroupCode,
                DetailAccountCode = detailAccount.Code,
            };

            await unitOfWork.CorrespondentRepository.UpdateAudienceDetailAsync(audienceDetail);
        }
        else
        {
            // The supplied account code is stored unchanged, and no detail account is created.
            var audienceDetail = new AudienceDetailDto
            {
                Code = request.Data.Code,
                DetailAccountGroupCode = request.Data.DetailAccountGroupCode,
                DetailAccountCode = request.Data.DetailAccountCode,
            };

            await unitOfWork.CorrespondentRepository.UpdateAudienceDetailAsync(audienceDetail);
        }

        // Success is reported with Data true once the repository update returns.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("ویرایش مخاطب با موفقیت انجام شد")
        };
    }
}
