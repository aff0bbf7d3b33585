/*
 * Creates a tax rate from the request's summary and its start and end year-month. Each detail
 * bracket is added in request order before the entity is inserted. The handler returns the
 * entity's Code with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;

public class CreateTaxRateCommand : TaxRateParamDto, IRequest<BaseCommandResponse<long>>
{
}
internal sealed class CreateTaxRateCommandHandler(IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate) : IRequestHandler<CreateTaxRateCommand, BaseCommandResponse<long>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;

    readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<long>> Handle(CreateTaxRateCommand request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The constructor takes the end year-month before the start year-month, so keep that order
        // when editing this call.
        Domain.Entities.Salary.TaxRate entity = new(request.Summary, request.EndYearMonth, request.StartYearMonth);

        // An empty Details list creates a rate with no brackets, and a null list throws here.
        foreach (TaxRateDetailParamDto item in request.Details)
        {
            entity.AddDetails(item.FromAmount, item.ToAmount, item.Rate);
        }

        await unitOfWork.TaxRateRepository.InsertAsync(entity);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("ضرایب مالیات با موفقیت ثبت شد")
        };
    }
}
