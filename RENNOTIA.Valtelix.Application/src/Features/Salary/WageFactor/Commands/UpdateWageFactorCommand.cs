/*
 * Updates a wage factor. The handler loads the stored factor by Code, takes the editable settings
 * from the request and keeps LatinName, Type and IsAmount from the stored record. It then writes a
 * newly built entity through the repository. Receipt printing is forced on for three factors
 * picked by their LatinName, whatever the request says. Data is true on success, with a translated
 * message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.WageFactor.Commands
{
    public class UpdateWageFactorCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
        public string Name { get; set; }
        public short Priority { get; set; }
        public bool HasExtWork { get; set; }
        public bool HasTax { get; set; }
        public bool HasMonthRate { get; set; }
        public bool IsDec { get; set; }
        public bool IsActive { get; set; }
        public bool IsMinute { get; set; }
        public bool IsHour { get; set; }
        public bool IsDay { get; set; }
        public bool IsContinuous { get; set; }
        public bool IsWelfare { get; set; }
        public bool HasWorkingDaysEffect { get; set; }
        public bool HasNewYearRewardEffect { get; set; }
        public bool HasYearsEffect { get; set; }
        public bool IsReceiptPrint { get; set; }
        public bool HasInsurance { get; set; }
        public long? SubsidiaryAccountCode { get; set; }
        public bool IsNoEffectInsuranceDailyAmount { get; set; }
    }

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

            // Copied into a local so it can be overridden below without changing the request.
            var isReceiptPrint = request.IsReceiptPrint;

            // The stored factor supplies the LatinName, Type and IsAmount values, which the
            // command has no properties for, so a request can never change them.
            var wageFactor = await unitOfWork.WageFactorRepository.GetAsync(request.Code);

            // For these three LatinName values, isReceiptPrint becomes true even if the request
            // sent false. For any other factor, the request's value is used as sent.
            if(wageFactor.LatinName == "TotalAmount" || wageFactor.LatinName == "InsureAmountWork" || wageFactor.LatinName == "UnemploymentInsureAmount")
            {
                isReceiptPrint = true;
            }

            // The arguments are positional and many are bools, so swapping two of them still
            // compiles but stores the wrong flags. Note that HasWorkingDaysEffect and
            // HasNewYearRewardEffect come before IsDec here, unlike the command's property order.
            // Keep this list matched to the entity constructor's parameter order.
            var dto = new Domain.Entities.Salary.WageFactor(
                        request.Code,
                        request.Name,
                        wageFactor.LatinName,
                        (byte)wageFactor.Type,
                        request.Priority,
                        request.HasExtWork,
                        request.HasTax,
                        request.HasMonthRate,
                        request.HasWorkingDaysEffect,
                        request.HasNewYearRewardEffect,
                        wageFactor.IsAmount,
                        request.IsDec,
                        request.IsActive,
                        request.IsMinute,
                        request.IsHour,
                        request.IsDay,
                        request.HasYearsEffect,
                        request.IsContinuous,
                        request.IsWelfare,
                        request.IsNoEffectInsuranceDailyAmount,
                        isReceiptPrint,
                        request.HasInsurance,
                        request.SubsidiaryAccountCode);


            // The whole entity built above is handed to UpdateAsync; the stored record loaded
            // earlier is used only as a source of values and is not itself passed back.
            await unitOfWork.WageFactorRepository.UpdateAsync(dto);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("عامل حقوق با موفقیت ویرایش شد")
            };
        }
    }



    public sealed class UpdateWageFactorCommandValidator : AbstractValidator<UpdateWageFactorCommand>
    {
        public UpdateWageFactorCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
        }
    }



}
