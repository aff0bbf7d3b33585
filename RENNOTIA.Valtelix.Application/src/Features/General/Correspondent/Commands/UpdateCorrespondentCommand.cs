/*
 * Updates a correspondent from the full parameter DTO, after first reading the stored record.
 * Audience correspondents are rebuilt through a shorter Correspondent constructor in
 * UpdateAudienceAsync and saved with nothing else touched. Other correspondents are rebuilt with
 * access prices and bank account, then saved. Their linked detail account's name and MaxDebit are
 * then brought in line through UpdateDetailAccountCommand when either has changed.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

/// <summary>
/// The command carries the CacheInvalidate attribute with its key as written and takes all its
/// fields from CorrespondentParamDto.
/// </summary>
[CacheInvalidate("Audiencelated")]
public class UpdateCorrespondentCommand : CorrespondentParamDto, IRequest<BaseCommandResponse<bool>>
{
}


internal sealed class UpdateCorrespondentCommandHandler : IRequestHandler<UpdateCorrespondentCommand, BaseCommandResponse<bool>>
{
    private IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    private readonly IMediator _mediator;

    public UpdateCorrespondentCommandHandler(IUnitOfWorkContext unitOfWorkContext, 
        ITranslate translate, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateCorrespondentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Code is nullable here, so calling Value on a request without a code throws
        // InvalidOperationException before anything is read.
        var correspondent = await unitOfWork.CorrespondentRepository.GetAsync(request.Code.Value, true);
        /// مخاطب
        if (correspondent!.IsAudience)
        {
            // Audience records return early, so the detail-account sync below runs only for
            // non-audience correspondents.
            return await UpdateAudienceAsync(request);
        }


        // The stored record is replaced by an entity built from the request, with two constructor
        // positions passed as null.
        var correspondentItem = new Domain.Entities.General.Correspondent(request.FirstName, request.LastName,
            request.GroupCode, request.Summary, request.MobileNo, request.MobileNo2, request.BirthDate,
            request.IsSupplier, request.IsCustomer, request.IsMarketer, request.IsPersonnel,
            request.AccessPrice1, request.AccessPrice2, request.AccessPrice3,
            request.AccessPrice4, request.AccessPrice5, request.AccessPrice6, request.Type,
            request.BankAccountNumber, request.EconomicCode, request.Tel, request.Tel2, request.Tel3,
            request.PicThumb, request.Email, request.NationalCode, request.IsActive, request.PostalCode,
            request.Address, request.CityCode, request.ZoneCode, request.Lat, request.Lng, null, null,
            request.Code, request.CountryCode);


        await unitOfWork.CorrespondentRepository.UpdateAsync(correspondentItem);

        // The detail account is found by the DetailAccountCode already stored on the
        // correspondent, not by any value from the request.
        var detailAccount = await unitOfWork.DetailAccountRepository.GetByCodeAsync(correspondent.DetailAccountCode);
        // The account name is FirstName, plus a space and LastName when LastName is not empty.
        // FirstName "A" with LastName "B" gives "A B", and with an empty LastName it gives "A".
        var name = request.FirstName + (request.LastName.IsNotEmpty() ? " " + request.LastName : "");
        // The update is sent only when the name or MaxDebit differs. The account's current
        // CurrencyTypeCode and Id are passed back so those stay the same.
        if (detailAccount.Name != name || detailAccount.MaxDebit != request.MaxDebit)
        {
            await _mediator.Send(new UpdateDetailAccountCommand
            {
                Name = request.FirstName + (request.LastName.IsNotEmpty() ? " " + request.LastName : ""),
                Code = correspondent.DetailAccountCode,
                MaxDebit = request.MaxDebit,
                CurrencyTypeCode = detailAccount?.CurrencyTypeCode ?? 0,
                Id = detailAccount?.Id
            }, cancellationToken);
        }

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = string.Format(_translate.Format_CustomerWithCode_Edit, request.Code)
        };
    }


    /// <summary>
    /// Uses a Correspondent constructor overload that takes no access prices, bank account or
    /// MaxDebit, so those request values are not passed for audience records.
    /// </summary>
    private async Task<BaseCommandResponse<bool>> UpdateAudienceAsync(UpdateCorrespondentCommand request)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var correspondentItem = new Domain.Entities.General.Correspondent(
            request.FirstName, request.LastName, request.GroupCode,
            request.Summary, request.MobileNo, request.MobileNo2, request.BirthDate,
            request.Type, request.EconomicCode, request.Tel, request.Tel2,
            request.Tel3, request.PicThumb, request.Email, request.NationalCode, request.IsActive,
            request.PostalCode, request.Address, request.CityCode, request.ZoneCode, request.Lat,
            request.Lng, request.IsSupplier, request.IsCustomer, request.IsMarketer, request.IsPersonnel,
            request.Code, request.CountryCode);


        await unitOfWork.CorrespondentRepository.UpdateAsync(correspondentItem);

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("ویرایش مخاطب با موفقیت انجام شد")
        };
    }

}
