/*
 * Creates a correspondent, either as an audience record or as a full correspondent linked to an
 * accounting detail account. Handle sends audience requests to CreateAudienceAsync, which only
 * builds and inserts the entity. Otherwise it first makes sure a detail account exists: it creates
 * one through CreateDetailAccountCommand, or it updates the given one's MaxDebit through
 * UpdateDetailAccountCommand. Only after that does it build the entity with that detail account
 * code. Both paths insert through the unit of work's CorrespondentRepository and return the
 * entity's Code.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Attribute;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Correspondent;
using RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccount.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;
using System.Text.Json.Serialization;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.Correspondent.Commands
{
    /// <summary>
    /// Adds accounting fields to CorrespondentParamDto; DetailAccountGroupCode, DetailAccountCode
    /// and DefaultCurrencyCode are read only on the non-audience path.
    /// </summary>
    [CacheInvalidate("Audiencelated")]
    public class CreateCorrespondentCommand : CorrespondentParamDto, IRequest<BaseCommandResponse<long>>
    {
        public long? DetailAccountGroupCode { get; set; }
        /// <summary>
        /// When this is null, the handler creates a detail account and writes its code back here,
        /// so handling the request changes the request object.
        /// </summary>
        public long? DetailAccountCode { get; set; }

        public long DefaultCurrencyCode { get; set; }
        public bool IsAudience { get; set; }
    }

    internal sealed class CreateCorrespondentCommandHandler : IRequestHandler<CreateCorrespondentCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        private readonly IMediator _mediator;

        public CreateCorrespondentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, IMediator mediator)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
            _mediator = mediator;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateCorrespondentCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Checked first, so an audience request skips all detail-account work.
            if (request.IsAudience)
            {
                return await CreateAudienceAsync(request);
            }


            if (!request.DetailAccountCode.HasValue)
            {
                // The name is FirstName, followed by a space and LastName when LastName is not
                // empty: "North" and "Trading" give "North Trading", and an empty LastName gives
                // just "North". A null DetailAccountGroupCode becomes group 0.
                var detailAccountDto = (await _mediator.Send(new CreateDetailAccountCommand()
                {
                    Name = request.FirstName + (request.LastName.IsNotEmpty() ? " " + request.LastName : ""),
                    GroupCode = request.DetailAccountGroupCode.GetValueOrDefault(),
                    CurrencyTypeCode = request.DefaultCurrencyCode,
                    MaxDebit = request.MaxDebit
                }, cancellationToken)).Data;
                request.DetailAccountCode = detailAccountDto.Code;
            }
            else if (request.DetailAccountCode != null)
            {
                var info = await unitOfWork.DetailAccountRepository.GetByCodeAsync(request.DetailAccountCode.Value);
                await _mediator.Send(new UpdateDetailAccountCommand
                {
                    Code = request.DetailAccountCode.Value,
                    Name = info.Name,
                    MaxDebit = request.MaxDebit,
                    CurrencyTypeCode = info.CurrencyTypeCode,
                    Id = info.Id
                });
            }


            Domain.Entities.General.Correspondent entity;
            // Must come after the detail-account step, because the entity takes
            // request.DetailAccountCode, which is filled in above for new accounts.
            entity = new Domain.Entities.General.Correspondent(request.FirstName, request.LastName, request.GroupCode, request.Summary, request.MobileNo, request.MobileNo2, request.BirthDate, request.IsSupplier, request.IsCustomer, request.IsMarketer, request.IsPersonnel, request.AccessPrice1, request.AccessPrice2, request.AccessPrice3, request.AccessPrice4, request.AccessPrice5, request.AccessPrice6, request.Type, request.BankAccountNumber, request.EconomicCode, request.Tel, request.Tel2, request.Tel3, request.PicThumb, request.Email, request.NationalCode, request.IsActive, request.PostalCode, request.Address, request.CityCode, request.ZoneCode, request.Lat, request.Lng, request.DetailAccountCode, request.DetailAccountGroupCode, request.Code, request.CountryCode);


            await unitOfWork.CorrespondentRepository.InsertAsync(entity);


            // Uses the same name formatting as the detail account, placed into the translated
            // insert-success format string.
            return new BaseCommandResponse<long>() { Data = entity.Code, Message = string.Format(_translate.Format_Customer_InsertSuccessfully, request.FirstName + (request.LastName.IsNotEmpty() ? " " + request.LastName : "")) };
        }

        /// <summary>
        /// Uses the shorter entity constructor, which takes no supplier, customer, marketer,
        /// personnel, access price, bank account or detail account values and passes four literal
        /// true arguments instead. The success message goes through _translate.GetValue with a
        /// fixed key.
        /// </summary>
        private async Task<BaseCommandResponse<long>> CreateAudienceAsync(CreateCorrespondentCommand request)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            Domain.Entities.General.Correspondent entity;

            entity = new Domain.Entities.General.Correspondent(request.FirstName, request.LastName, request.GroupCode, request.Summary, request.MobileNo, request.MobileNo2, request.BirthDate, request.Type, request.EconomicCode, request.Tel, request.Tel2, request.Tel3, request.PicThumb, request.Email, request.NationalCode, request.IsActive, request.PostalCode, request.Address, request.CityCode, request.ZoneCode, request.Lat, request.Lng, true, true, true, true, request.Code, request.CountryCode);

            await unitOfWork.CorrespondentRepository.InsertAsync(entity);

            return new BaseCommandResponse<long>() { Data = entity.Code, Message = _translate.GetValue("مخاطب با موفقیت ایجاد شد") };
        }
    }
}
