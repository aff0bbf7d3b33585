/*
 * Creates a correspondent and, for a non-audience record, ties it to a detail account first. An
 * audience request is diverted to CreateAudienceAsync, which inserts the entity with all four role
 * flags set and no detail account. Otherwise the handler either creates a new detail account
 * through the mediator and writes its code back into the request, or, when a code is supplied,
 * loads that detail account and pushes the request's MaxDebit onto it. The entity is then built
 * from the request and inserted, and its Code is returned with a translated success message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;
using System;
using System.Collections.Generic;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands;

[CacheInvalidate("Audiencelated")]
public class CreateCorrespondentCommand : CorrespondentParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Sets the group for a newly created detail account, and GetValueOrDefault passes 0 when it is
    /// null. The value is also stored on the entity.
    /// </summary>
    public long? DetailAccountGroupCode { get; set; }
    /// <summary>
    /// Null means a new detail account is created and its code is written back here. A value means
    /// that existing account is updated instead.
    /// </summary>
    public long? DetailAccountCode { get; set; }
    /// <summary>
    /// Used only as the currency of a newly created detail account. The update branch keeps the
    /// existing account's currency.
    /// </summary>
    public long DefaultCurrencyCode { get; set; }
    /// <summary>
    /// Means create a non-accounting entity
    /// </summary>
    public bool IsAudience { get; set; }
}

internal sealed class CreateCorrespondentCommandHandler : IRequestHandler<CreateCorrespondentCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private ITranslate _translate;
    private readonly IMediator _mediator;
    public CreateCorrespondentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
    {
        this._unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
        _mediator = mediator;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateCorrespondentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        if (request.IsAudience)
        {
            return await CreateAudienceAsync(request);
        }

        if (request.DetailAccountCode == null)
        {
            // The display name adds a space and the last name only when LastName is not empty, so
            // "A" with "B" gives "A B" and "A" with an empty last name gives "A". The success
            // message below uses the same rule.
            var response = await _mediator.Send(new CreateDetailAccountCommand
            {
                GroupCode = request.DetailAccountGroupCode.GetValueOrDefault(),
                Name = request.FirstName + (request.LastName.IsNotEmpty() ? " " + request.LastName : ""),
                CurrencyTypeCode = request.DefaultCurrencyCode,
                MaxDebit = request.MaxDebit
            }, cancellationToken);
            var data = response.Data;
            // Writing the new code back into the request lets the entity constructor below pick it
            // up through request.DetailAccountCode.
            request.DetailAccountCode = data.Code;
        }
        else
        {
            // The existing account's name and currency are passed back unchanged, so the update
            // only changes MaxDebit.
            var dto = await unitOfWork.DetailAccountRepository.GetByCodeAsync(request.DetailAccountCode.Value);
            await _mediator.Send(new UpdateDetailAccountCommand
            {
                Code = request.DetailAccountCode.Value,
                Name = dto.Name,
                MaxDebit = request.MaxDebit,
                CurrencyTypeCode = dto.CurrencyTypeCode,
                Id = dto.Id
            });
        }
        // Role flags, access prices and both detail-account codes come from the request.
        // requestCode carries the caller's Code.
        var entity = new Domain.Entities.General.Correspondent(
            firstName: request.FirstName,
            lastName: request.LastName,
            groupCode: request.GroupCode,
            summary: request.Summary,
            mobileNo: request.MobileNo,
            mobileNo2: request.MobileNo2,
            birthDate: request.BirthDate,
            isSupplier: request.IsSupplier,
            isCustomer: request.IsCustomer,
            isMarketer: request.IsMarketer,
            isPersonnel: request.IsPersonnel,
            accessPrice1: request.AccessPrice1,
            accessPrice2: request.AccessPrice2,
            accessPrice3: request.AccessPrice3,
            accessPrice4: request.AccessPrice4,
            accessPrice5: request.AccessPrice5,
            accessPrice6: request.AccessPrice6,
            type: request.Type,
            bankAccountNumber: request.BankAccountNumber,
            economicCode: request.EconomicCode,
            tel: request.Tel,
            tel2: request.Tel2,
            tel3: request.Tel3,
            picThumb: request.PicThumb,
            email: request.Email,
            nationalCode: request.NationalCode,
            isActive: request.IsActive,
            postalCode: request.PostalCode,
            address: request.Address,
            cityCode: request.CityCode,
            zoneCode: request.ZoneCode,
            lat: request.Lat,
            lng: request.Lng,
            detailAccountCode: request.DetailAccountCode,
            detailAccountGroupCode: request.DetailAccountGroupCode,
            requestCode: request.Code,
            countryCode: request.CountryCode
        );

        // The response below reads entity.Code after this insert.
        await unitOfWork.CorrespondentRepository.InsertAsync(entity);


        // The message fills the translated Format_Customer_InsertSuccessfully pattern with the
        // full name.
        return new BaseCommandResponse<long>()
        {
            Data = entity.Code,
            Message = string.Format(_translate.Format_Customer_InsertSuccessfully, request.FirstName + (request.LastName.IsNotEmpty() ? " " + request.LastName : ""))
        };
    }

    /// <summary>
    /// No detail account is created or updated on this path, so the request's DetailAccountCode,
    /// DetailAccountGroupCode, DefaultCurrencyCode, MaxDebit and access prices are not used.
    /// </summary>
    private async Task<BaseCommandResponse<long>> CreateAudienceAsync(CreateCorrespondentCommand request)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The leading values are positional and must stay in the constructor's parameter order.
        // isSupplier, isCustomer, isMarketer and isPersonnel are forced to true whatever the
        // request says.
        var entity = new Domain.Entities.General.Correspondent(
            request.FirstName
            , request.LastName,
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
            isSupplier: true,
            isCustomer: true,
            isMarketer: true,
            isPersonnel: true,
            requestCode: request.Code,
            countryCode: request.CountryCode
        );
        await unitOfWork.CorrespondentRepository.InsertAsync(entity);

        return new BaseCommandResponse<long>()
        {
            Data = entity.Code,
            Message = _translate.GetValue("مخاطب با موفقیت ایجاد شد")
        };
    }
}
