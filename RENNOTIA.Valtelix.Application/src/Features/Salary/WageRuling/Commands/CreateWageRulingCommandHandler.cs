/*
 * Creates a wage ruling. The handler optionally resolves a project detail account by id, stamps
 * the current system date, builds the entity from the request's date, status, code and amount
 * fields, inserts it, and returns its code with a translated fixed message. All of this runs on
 * one unit of work taken from the context.
 */
using Utils;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccount;
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.WageRuling;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

internal sealed class CreateWageRulingCommandHandler : IRequestHandler<CreateWageRulingCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public CreateWageRulingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateWageRulingCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Starts as an empty DTO rather than null, so the later Code check works whether or not an
        // account id was supplied.
        var projectAccount = new DetailAccountDto();

        // Only a non-null id triggers the lookup. Without an id, the empty DTO's code reaches the
        // conditional below and becomes null there.
        if (request.ProjectAccountId is not null)
            projectAccount = await unitOfWork.DetailAccountRepository.GetByIdAsync((long)request.ProjectAccountId);

        // The last-edit stamp comes from DateExtensions.GetSystemDate applied to the local clock,
        // not from the request.
        var lastEditDateLocal = DateExtensions.GetSystemDate(DateTime.Now);

        
        // Arguments are positional and many share a type, so their order must match the entity
        // constructor exactly, or swapped amounts or codes would compile and store wrong values.
        // The project account code is passed as null when it is zero or less. For example, a
        // fetched account with code 0 stores null, while code 15 stores 15.
        var wageRuling = new RENNOTIA.Valtelix.Domain.Entities.Salary.WageRuling(
            lastEditDateLocal,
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
            projectAccount.Code <= 0 ? null : projectAccount.Code,
            request.ExemptionTypeCode,
            request.CategoryCode,
            request.ExceptionTypeCode,
            request.PersonnelCode
        );

        await unitOfWork.WageRulingRepository.InsertAsync(wageRuling);

        // Code is read only after InsertAsync completes.
        return new BaseCommandResponse<long>
        {
            Data = wageRuling.Code,
            Message = _translate.GetValue("حکم با موفقیت ثبت شد")
        };
    }
}
