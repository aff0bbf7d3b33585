/*
 * Handles an update of a contract type detail. The command takes its editable fields from
 * ContractTypeDetailParamDto and adds Code. The handler builds a domain entity from the command
 * and passes it to the repository's UpdateAsync. It then returns true with a translated message.
 * The handler checks nothing itself, and the rules on Code and the period are in
 * UpdateContractTypeDetailValidator.
 */
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.DTOs.Salary.ContractTypeDetail;
    using RENNOTIA.Valtelix.Application.Responses;
    using System;
    using Utils;

    /// <summary>
    /// UpdateContractTypeDetailCommand
    /// </summary>
    public class UpdateContractTypeDetailCommand : ContractTypeDetailParamDto, IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Code is the key of the row to replace, and UpdateContractTypeDetailValidator rejects
        /// values of zero or less.
        /// </summary>
        public int Code { get; set; }
    }

    /// <summary>
    /// UpdateContractTypeDetailCommandHandler
    /// </summary>
    internal sealed class UpdateContractTypeDetailCommandHandler : IRequestHandler<UpdateContractTypeDetailCommand, BaseCommandResponse<bool>>
    {
        /// <summary>
        /// The unit of work is requested anew in each Handle call through GetUnitOfWork, not kept
        /// here.
        /// </summary>
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public UpdateContractTypeDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// The stored date comes from DateTime.Now.GetSystemDate() at the time of the call, not
        /// from the request.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(UpdateContractTypeDetailCommand request, CancellationToken cancellationToken)
        {
            // A new entity carrying request.Code replaces every field of the stored row. A field
            // left out of the request overwrites the stored value with its default.
            Domain.Entities.Salary.ContractTypeDetail entity = new Domain.Entities.Salary.ContractTypeDetail(
                request.StartYearMonth,
				request.EndYearMonth,
				request.QtyHour,
				request.QtyChild,
				request.PremiumTaxExemption,
				request.ExemptionPart,
				request.ExemptionTotal,
				request.ExtWorkDividedBy,
				request.ShiftWorkDividedBy,
				request.HolidayWorkDividedBy,
				request.AbsenceDividedBy,
				request.FridayWorkDividedBy,
				request.ExtWorkMultipliedBy,
				request.ShiftWorkMultipliedBy,
				request.HolidayWorkMultipliedBy,
				request.AbsenceMultipliedBy,
				request.FridayWorkMultipliedBy,
				request.PersonnelInsuranceCoefficient,
				request.EmployerInsuranceCoefficient,
				request.UnemploymentInsuranceCoefficient,
				request.MaxDailyInsuranceAmount,
				request.MaxNewYearRewardAmount,
				request.TaxPercentOfTotal,
				request.TaxCalculationMethod,
				request.ContractTypeCode,
                request.Summary,
                DateTime.Now.GetSystemDate(),
                request.Code
            );

            await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.UpdateAsync(entity);
            // Data is true whenever UpdateAsync returns without throwing, and this handler does
            // not look up the row first.
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("جزییات قراداد با موفقیت ویرایش شد")
            };
        }
    }
}
