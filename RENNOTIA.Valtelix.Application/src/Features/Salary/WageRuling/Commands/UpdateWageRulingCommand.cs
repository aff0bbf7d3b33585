/*
 * Updates a wage ruling by rebuilding the full WageRuling entity from the request and passing it
 * to WageRulingRepository.UpdateAsync. The command reuses every field of WageRulingParamDto and
 * adds Code. When a project account id is given, the handler first loads that detail account, so
 * the entity stores the account's Code rather than the incoming id.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories.Accounting;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;
using WageRulingEntity = RENNOTIA.Valtelix.Domain.Entities.Salary.WageRuling;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

public class UpdateWageRulingCommand : WageRulingParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Code is the only member added to WageRulingParamDto, and it is passed as the entity
    /// constructor's final argument.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class UpdateWageRulingCommandHandler : IRequestHandler<UpdateWageRulingCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateWageRulingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(UpdateWageRulingCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Starts from an empty DTO so that the Code test in the constructor call still has an
        // object to read when no project account id is sent.
        DetailAccountDto detailAccount = new();
        // For example, a ProjectAccountId of 5 loads detail account 5. If that account's Code is
        // 12 the entity gets 12, and a Code of 0 or below is stored as null.
        if (request.ProjectAccountId is not null)
            detailAccount = await unitOfWork.DetailAccountRepository.GetByIdAsync(request.ProjectAccountId!.Value);

        // The first argument is the current local time run through DateExtensions.GetSystemDate.
        // The arguments are positional and many share a type, so their order must follow the
        // entity constructor exactly.
        var wageRuling = new WageRulingEntity(DateExtensions.GetSystemDate(DateTime.Now), request.RulingNumber,
            request.FromDateLocal, request.ToDateLocal,
            request.MaritalStatus, request.EducationTypeCode, request.OrganizationalPositionCode,
            request.InsuranceJobCode, request.ChildrenCount, request.WorkshopCode,
            request.ServiceLocationCode, request.Summary, request.EmploymentTypeCode,
            request.FieldOfStudy, request.HousingState, request.TransportState,
            request.InsuranceType, request.BaseAmount, request.BaseYearsAmount,
            request.ChildrensAmount, request.MarriageAmount, request.CouponAmount,
            request.HousingAmount, request.TransferAmount, request.BadWeatherAmount,
            request.WorkPlaceExtAmount, request.BadWorkConditionAmount, request.AbsorbAmount,
            request.EtcExtAmount1, request.EtcExtAmount2, request.EtcExtAmount3,
            request.EtcExtAmount4, request.EtcExtAmount5, request.EtcExtAmount6,
            request.EtcExtAmount7, request.EtcExtAmount8, request.AmountHour,
            request.TuitionAmount, request.StandByAmount, request.EffortAmount,
            request.ContractCode, request.TreatyRowCode, detailAccount.Code <= 0 ? null : detailAccount.Code,
            request.ExemptionTypeCode, request.CategoryCode, request.ExceptionTypeCode,
            null, request.Code);

        await unitOfWork.WageRulingRepository.UpdateAsync(wageRuling);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("حکم با موفقیت ویرایش شد"),
        };
    }
}
