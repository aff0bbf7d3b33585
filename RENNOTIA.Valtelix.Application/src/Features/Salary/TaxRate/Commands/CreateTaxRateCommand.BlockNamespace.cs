/*
 * Creates a tax rate table from the command's TaxRateParamDto fields and returns its code. The
 * handler builds the domain TaxRate from Summary and the two year-month values, adds one detail
 * for each request row, and then inserts the whole table through the repository.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands
{
    public class CreateTaxRateCommand : TaxRateParamDto, IRequest<BaseCommandResponse<long>>
    {
    }

    internal sealed class CreateTaxRateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<CreateTaxRateCommand, BaseCommandResponse<long>>
    {
        public async Task<BaseCommandResponse<long>> Handle(CreateTaxRateCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = unitOfWorkContext.GetUnitOfWork();

            var taxTable = new Domain.Entities.Salary.TaxRate(request.Summary, request.EndYearMonth, request.StartYearMonth);
            // Rows are added in request order, each with FromAmount, ToAmount and Rate. An empty
            // Details list adds no rows, and a null Details list throws a NullReferenceException
            // at this loop.
            foreach (var item in request.Details)
            {
                taxTable.AddDetails(item.FromAmount, item.ToAmount, item.Rate);
            }

            await unitOfWork.TaxRateRepository.InsertAsync(taxTable);

            return new BaseCommandResponse<long>()
            {
                Data = taxTable.Code,
                Message = translate.GetValue("ضرایب مالیات با موفقیت ثبت شد")
            };
        }
    }
}
