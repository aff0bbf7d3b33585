/*
 * Stores a new contract type detail for payroll. The command carries the values that shape the
 * salary calculation for one contract type, such as start and end year-months, work rates,
 * insurance coefficients and tax settings. The handler passes these values in order to the domain
 * entity's constructor and inserts the entity through the current unit of work. It then returns
 * the code assigned by the insert together with a translated success message. Nothing is logged
 * here.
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
    /// CreateContractTypeDetailCommand
    /// </summary>
    public class CreateContractTypeDetailCommand : ContractTypeDetailParamDto, IRequest<BaseCommandResponse<long>>
    {
    }

    /// <summary>
    /// CreateContractTypeDetailCommandHandler
    /// </summary>
    internal sealed class CreateContractTypeDetailCommandHandler : IRequestHandler<CreateContractTypeDetailCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        /// <summary>
        /// Used only to look up the success message text.
        /// </summary>
        private readonly ITranslate _translate;

        public CreateContractTypeDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// The constructor arguments are positional, so a field added to ContractTypeDetailParamDto
        /// must go in at the matching place in the entity's parameter order. The creation date
        /// comes from DateTime.Now through GetSystemDate and is not taken from the request. The
        /// cancellationToken is not used.
        /// </summary>
        public async Task<BaseCommandResponse<long>> Handle(CreateContractTypeDetailCommand request, CancellationToken cancellationToken)
        {
            // The last argument is null because the storage layer assigns the code. entity.Code is
            // read after InsertAsync, so it must stay after the insert to return the new key.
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
                null
            );

            // If the insert throws, the exception leaves the handler before any response is built.
            // The caller then gets no code and no message.
            await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.InsertAsync(entity);
            // Message holds the translated text for the Persian success message.
            return new BaseCommandResponse<long>
            {
                Data = entity.Code,
                Message = _translate.GetValue("جزییات قرارداد با موفقیت ثبت شد")
            };
        }
    }
}
