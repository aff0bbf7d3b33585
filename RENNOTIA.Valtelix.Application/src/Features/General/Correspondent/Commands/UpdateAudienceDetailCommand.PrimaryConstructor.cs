/*
 * Links a correspondent to a detail account group and a detail account, and can create the account
 * first. Handle rejects a code of zero or less before any unit of work is opened. A
 * DetailAccountCode of -1 means a new account is needed. The correspondent's name is read through
 * a query, an account is created in the requested group with the login's base currency, and its
 * new code is stored on the correspondent. Any other code is stored as given.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

public class UpdateAudienceDetailCommand : IRequest<BaseCommandResponse<bool>>
{
    public AudienceDetailDto Data { get; set; }
}

public sealed class UpdateAudienceDetailCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    IMediator mediator,
    ITokenHelper tokenHelper
    )
    : IRequestHandler<UpdateAudienceDetailCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateAudienceDetailCommand request,
        CancellationToken cancellationToken)
    {
        BaseCommandResponse<bool> response = new();
        // Codes such as 0 or -5 return Data = false with a fixed message, and nothing is written.
        if (request.Data.Code <= 0)
        {
            response.Data = false;
            response.Message = "کد مخاطب نمی تواند 0 و یا کمتر باشد";
            return response;
        }

        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // -1 acts as a request to create a new detail account rather than as a real account code.
        if (request.Data.DetailAccountCode == -1)
        {
            var detailAccount = await mediator
                .Send(new CreateDetailAccountCommand
                {
                    Name = (await mediator.Send(new Features.General.Correspondent.Queries.GetCorrespondentQuery()
                    {
                        Code = request.Data.Code
                    }))?.Data?.Name ?? "بدون نام",
                    GroupCode = request.Data.DetailAccountGroupCode,
                    CurrencyTypeCode = tokenHelper.LoginInfo.BaseCurrencyCode,
                    MaxDebit = 0
                }, cancellationToken);
            // The created account's code replaces the -1 sentinel, so detailAccount.Data must be
            // non-null here.
            var newAudienceDetailDto = new AudienceDetailDto
            {
                Code = request.Data.Code,
                DetailAccountGroupCode = request.Data.DetailAccountGroupCode,
                DetailAccountCode = detailAccount.Data.Code
            };
            await unitOfWork.CorrespondentRepository.UpdateAudienceDetailAsync(
                newAudienceDetailDto);
        }
        else
        {
            // Only the code, group code and account code are copied, so no other field on
            // request.Data reaches the repository.
            var audienceDetailDto = new AudienceDetailDto
            {
                Code = request.Data.Code,
                DetailAccountGroupCode = request.Data.DetailAccountGroupCode,
                DetailAccountCode = request.Data.DetailAccountCode
            };
            await unitOfWork.CorrespondentRepository.UpdateAudienceDetailAsync(audienceDetailDto);
        }

        return new BaseCommandResponse<bool>
            { Data = true, Message = translate.GetValue("ویرایش مخاطب با موفقیت انجام شد") };
    }
}
