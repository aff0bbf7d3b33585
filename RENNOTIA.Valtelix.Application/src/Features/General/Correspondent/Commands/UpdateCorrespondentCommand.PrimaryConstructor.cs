/*
 * Updates a correspondent along one of two paths, chosen by the stored record's IsAudience flag.
 * For an audience, the entity is rebuilt with the shorter constructor and saved, and accounting is
 * not touched. Otherwise the full entity is saved, including the price-access flags and bank
 * account. The linked detail account is then updated through a mediator command, but only when its
 * name or MaxDebit differs from the request.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

/// <summary>
/// The request carries every CorrespondentParamDto field and adds nothing; the attribute tags it
/// with the cache key shown.
/// </summary>
[CacheInvalidate("Audiencelated")]
public class UpdateCorrespondentCommand : CorrespondentParamDto, IRequest<BaseCommandResponse<bool>>
{
}

internal sealed class UpdateCorrespondentCommandHandler(
    IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate,
    IMediator mediator)
    : IRequestHandler<UpdateCorrespondentCommand, BaseCommandResponse<bool>>
{
    public async System.Threading.Tasks.Task<BaseCommandResponse<bool>> Handle(UpdateCorrespondentCommand request,
        System.Threading.CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // The stored record supplies IsAudience and DetailAccountCode, which the request does not
        // decide.
        var correspondent = await unitOfWork.CorrespondentRepository.GetAsync((long)request.Code, true);
        if (correspondent.IsAudience)
        {
            return await UpdateAudienceAsync(request);
        }
        // Arguments are positional up to Lng, so their order must match this constructor overload;
        // code and countryCode are passed by name.
        var correspondentEntity = new Domain.Entities.General.Correspondent(
            request.FirstName,
            request.LastName,
            request.GroupCode,
            request.Summary,
            request.MobileNo,
            request.MobileNo2,
            request.BirthDate,
            request.IsSupplier,
            request.IsCustomer,
            request.IsMarketer,
            request.IsPersonnel,
            request.AccessPrice1,
            request.AccessPrice2,
            request.AccessPrice3,
            request.AccessPrice4,
            request.AccessPrice5,
            request.AccessPrice6,
            request.Type,
            request.BankAccountNumber,
            request.EconomicCode,
            request.Tel,
            request.Tel2,
            request.Tel3,
            request.PicThumb,
            request.Email,
            request.NationalCode,
            request.IsActive,
            request.PostalCode,
            request.Address,
            request.CityCode,
            request.ZoneCode,
            request.Lat,
            request.Lng,
            code: request.Code,
            countryCode: request.CountryCode
        );
        await unitOfWork.CorrespondentRepository.UpdateAsync(correspondentEntity);

        // The account is found by the stored DetailAccountCode, so its current name and MaxDebit
        // can be compared with the request.
        var detailAccount = await unitOfWork.DetailAccountRepository
            .GetByCodeAsync(correspondent.DetailAccountCode);
        // FirstName "X" with an empty LastName gives "X"; with LastName "Y" it gives "X Y", the
        // form compared against the account name.
        var fullName = request.FirstName + (request.LastName.IsNotEmpty() ? " " + request.LastName : "");
        // When neither the name nor MaxDebit changed, no update command is sent, so saving other
        // fields causes no accounting write.
        if (detailAccount.Name != fullName || detailAccount.MaxDebit != request.MaxDebit)
        {
            // CurrencyTypeCode and Id come from the existing account, so only Name and MaxDebit
            // change; Name repeats the fullName expression.
            await mediator.Send(new UpdateDetailAccountCommand
            {
                Name = request.FirstName + (request.LastName.IsNotEmpty() ? " " + request.LastName : ""),
                Code = correspondent.DetailAccountCode,
                MaxDebit = request.MaxDebit,
                CurrencyTypeCode = detailAccount?.CurrencyTypeCode ?? 0,
                Id = detailAccount?.Id
            }, cancellationToken);
        }

        // The success message is the translated format string filled with the correspondent code.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(translate.Format_CustomerWithCode_Edit, request.Code)
        };
    }

    /// <summary>
    /// Audience path: it uses a different constructor overload, with the role flags after Lng and
    /// no access prices, bank account number or MaxDebit. It also opens its own unit of work from
    /// the context.
    /// </summary>
    private async Task<BaseCommandResponse<bool>> UpdateAudienceAsync(UpdateCorrespondentCommand request)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        var correspondentEntity = new Domain.Entities.General.Correspondent(
            request.FirstName,
            request.LastName,
            request.GroupCode,
            request.Summary,
            request.MobileNo,
            request.MobileNo2,
            request.BirthDate,
            request.Type,
            request.EconomicCode,
            request.Tel,
            request.Tel2,
            request.Tel3,
            request.PicThumb,
            request.Email,
            request.NationalCode,
            request.IsActive,
            request.PostalCode,
            request.Address,
            request.CityCode,
            request.ZoneCode,
            request.Lat,
            request.Lng,
            request.IsSupplier,
            request.IsCustomer,
            request.IsMarketer,
            request.IsPersonnel,
            request.Code,
            request.CountryCode
        );
        await unitOfWork.CorrespondentRepository.UpdateAsync(correspondentEntity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = translate.GetValue("ویرایش مخاطب با موفقیت انجام شد")
        };
    }
}
