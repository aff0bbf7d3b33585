/*
 * Edits a wage factor by merging the request with the stored record. Handle loads the existing
 * factor by Code, keeps its LatinName, Type and IsAmount, forces receipt printing on for three
 * LatinName values, and builds a new WageFactor from the request's other fields plus two fixed
 * trailing arguments. The entity is then passed to the repository's UpdateAsync, and the response
 * carries Data true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;


namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Commands;

internal sealed class UpdateWageFactorCommandHandler : IRequestHandler<UpdateWageFactorCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITokenHelper _tokenHelper;
    private readonly ITranslate _translate;

    public UpdateWageFactorCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITokenHelper tokenHelper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _tokenHelper = tokenHelper;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateWageFactorCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var isReceiptPrint = request.IsReceiptPrint;
        // The stored factor must be read first because its LatinName, Type and IsAmount are passed
        // to the new entity unchanged; the request cannot alter them.
        var excelWage = await unitOfWork.WageFactorRepository.GetAsync(request.Code);
        // These three factors are always printed on the receipt: a request with IsReceiptPrint
        // false for the factor named TotalAmount still saves true.
        if (excelWage.LatinName is "TotalAmount" or "InsureAmountWork" or "UnemploymentInsureAmount")
            isReceiptPrint = true;

        // The arguments are positional and most are bool, so their order must match the
        // constructor exactly; HasWorkingDaysEffect and HasNewYearRewardEffect come before
        // IsAmount here, unlike their order in the command, and swapping two would silently store
        // the wrong flags. The last two arguments are always null and false, not taken from the
        // request.
        var entity = new Domain.Entities.Salary.WageFactor(
                request.Code
                , request.Name
                , excelWage.LatinName
                , (byte)excelWage.Type
                , request.Priority
                , request.HasExtWork
                , request.HasTax
                , request.HasMonthRate
                , request.HasWorkingDaysEffect
                , request.HasNewYearRewardEffect
                , excelWage.IsAmount
                , request.IsDec
                , request.IsActive
                , request.IsMinute
                , request.IsHour
                , request.IsDay
                , request.HasYearsEffect
                , request.IsContinuous
                , request.IsWelfare
                , request.IsNoEffectInsuranceDailyAmount
                , isReceiptPrint
                , request.HasInsurance
                , request.SubsidiaryAccountCode
                , null
                , false
            );

        await unitOfWork.WageFactorRepository.UpdateAsync(entity);
        return new()
        {
            Data = true,
            Message = _translate.GetValue("عامل حقوق با موفقیت ویرایش شد"),
        };
    }
}
