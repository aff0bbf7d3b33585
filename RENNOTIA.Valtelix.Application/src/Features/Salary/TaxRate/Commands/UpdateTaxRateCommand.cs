/*
 * Replaces a tax rate. The handler builds a new TaxRate entity that carries the request's Code and
 * adds each detail bracket from the request. It then passes the whole entity to UpdateAsync and
 * answers true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.TaxRate;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands;

public class UpdateTaxRateCommand : TaxRateParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// UpdateTaxRateValidator requires this to be above zero.
    /// </summary>
    public int Code
    {
        get;
        set;
    }
}
internal sealed class UpdateTaxRateCommandHandler(IUnitOfWorkContext unitOfWorkContext,
    ITranslate translate) : IRequestHandler<UpdateTaxRateCommand, BaseCommandResponse<bool>>
{
    readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(UpdateTaxRateCommand request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The entity is rebuilt from the request, not loaded, so it holds only the details sent
        // now. The end-then-start argument order matches create, with Code added last.
        Domain.Entities.Salary.TaxRate entity = new(request.Summary, request.EndYearMonth, request.StartYearMonth, request.Code);

        foreach (TaxRateDetailParamDto item in request.Details)
        {
            entity.AddDetails(item.FromAmount, item.ToAmount, item.Rate);
        }

        // Data is true whenever UpdateAsync returns, so any failure surfaces only as an exception.
        await unitOfWork.TaxRateRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("ضرایب مالیات با موفقیت ویرایش شد")
        };
    }
}
