/*
 * Updates an existing wage ruling. The handler resolves the optional project account to a detail
 * account, then builds a new domain WageRuling from every request field plus the current system
 * date and the request's code. It hands that entity to the repository's UpdateAsync and returns
 * true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;

using RENNOTIA.Valtelix.Application.Responses;

using RENNOTIA.Valtelix.Domain.Entities.Salary;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

public class UpdateWageRulingCommand:WageRulingParamDto,IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class UpdateWageRulingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateWageRulingCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateWageRulingCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        // When ProjectAccountId is null, this empty DetailAccountDto is kept, and its Code then
        // decides which project account reaches the entity.
        var detailAccount=new DetailAccountDto();
        if (request.ProjectAccountId is not null)
             detailAccount = await unitOfWork.DetailAccountRepository.GetByIdAsync((long)request.ProjectAccountId);

        // The ruling's date is taken from the server clock through GetSystemDate, not from the
        // request.
        var systemDate = DateTime.Now.GetSystemDate();
        // Arguments are positional and many share types, so their order must match the WageRuling
        // constructor exactly; only code is named. A detail account code of 0 or less becomes
        // null, for example when no project account was sent.
        var domain=new  Domain.Entities.Salary.WageRuling(systemDate,
            request.RulingNumber,
            request.FromDateLocal,
            request.ToDateLocal,
            request.MaritalStatus,
            request.EducationTypeCode,
            request.OrganizationalPositionCode,
            request.InsuranceJobCode,
            request.ChildrenCount,
            request.WorkshopCode,
            request.ServiceLocationCode,
            request.Summary,
            request.EmploymentTypeCode,
            request.FieldOfStudy,
            request.HousingState,
            request.TransportState,
            request.InsuranceType,
            request.BaseAmount,
            request.BaseYearsAmount,
            request.ChildrensAmount,
            request.MarriageAmount,
            request.CouponAmount,
            request.HousingAmount,
            request.TransferAmount,
            request.BadWeatherAmount,
            request.WorkPlaceExtAmount,
            request.BadWorkConditionAmount,
            request.AbsorbAmount,
            request.EtcExtAmount1,
            request.EtcExtAmount2,
            request.EtcExtAmount3,
            request.EtcExtAmount4,
            request.EtcExtAmount5,
            request.EtcExtAmount6,
            request.EtcExtAmount7,
            request.EtcExtAmount8,
            request.AmountHour,
            request.TuitionAmount,
            request.StandByAmount,
            request.EffortAmount,
            request.ContractCode,
            request.TreatyRowCode,
            detailAccount.Code>0?detailAccount.Code:null,
            request.ExemptionTypeCode,
            request.CategoryCode,
            request.ExceptionTypeCode,
            code:request.Code);
        // The entity is built fresh from the request rather than loaded from storage, so which
        // stored fields change is decided by UpdateAsync.
        await unitOfWork.WageRulingRepository.UpdateAsync(domain);
        return new BaseCommandResponse<bool>{Data = true,Message = translate.GetValue("حکم با موفقیت ویرایش شد")};
    }
}
