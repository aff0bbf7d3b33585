/*
 * Replaces the tax rate table identified by Code with the values in the command. Like the create
 * handler, it builds a TaxRate and adds each detail row. It differs by passing Code to the
 * constructor and by calling UpdateAsync, then returns true with a message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands
{
    public class UpdateTaxRateCommand : TaxRateParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    internal sealed class UpdateTaxRateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateTaxRateCommand, BaseCommandResponse<bool>>
    {
        public async Task<BaseCommandResponse<bool>> Handle(UpdateTaxRateCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            // The entity is built fresh rather than loaded from the repository, so every detail
            // row has to be sent again. Rows left out of Details are not added to the entity
            // passed to UpdateAsync.
            var taxTable = new Domain.Entities.Salary.TaxRate(request.Summary, request.EndYearMonth, request.StartYearMonth, request.Code);
            foreach (var item in request.Details)
            {
                taxTable.AddDetails(item.FromAmount, item.ToAmount, item.Rate);
            }

            await unitOfWork.TaxRateRepository.UpdateAsync(taxTable);

            return new BaseCommandResponse<bool>() { Data = true, Message = translate.GetValue("ضرایب مالیات با موفقیت ویرایش شد") };
        }
    }
}
