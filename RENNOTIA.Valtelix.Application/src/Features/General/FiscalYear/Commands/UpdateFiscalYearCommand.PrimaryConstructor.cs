/*
 * Updates a fiscal year. It mirrors the create handler, but calls UpdateAsync and logs with
 * "Edit". The dates are converted with GetSystemDate, the year is saved, and the full set of years
 * is checked for gaps. A gap aborts with an ApplicationException before the log is written.
 * Existence of the code is checked beforehand by UpdateFiscalYearValidator.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.FiscalYear;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Domain.Entities.General;
using Utils;
namespace RENNOTIA.Valtelix.Application.Features.General.FiscalYear.Commands;
/// <summary>
/// Same shape as CreateFiscalYearCommand, but the response carries only a bool.
/// </summary>
public class UpdateFiscalYearCommand : FiscalYearParamDto, IRequest<BaseCommandResponse<bool>>
{ }
internal sealed class UpdateFiscalYearCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateFiscalYearCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
    private readonly ITranslate _translate = translate;

    public async Task<BaseCommandResponse<bool>> Handle(UpdateFiscalYearCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // A fresh entity is built from the request rather than loaded, so every field, including
        // IsActive and Name, is overwritten with the request values.
        var entity = new RENNOTIA.Valtelix.Domain.Entities.General.FiscalYear(
            request.Code, 
            request.IsActive, 
            request.Name, 
            request.FromDateLocal.GetSystemDate().Value,
            request.ToDateLocal.GetSystemDate().Value);
        await unitOfWork.FiscalYearRepository.UpdateAsync(entity);
        // Checked after the update, so changed bounds that leave a hole next to an adjacent year
        // are reported, naming the two years on either side.
        var gap = await unitOfWork.FiscalYearRepository.GetGapAsync();
        if (gap is not null)
        { throw new ApplicationException(string.Format(_translate.GetValue("فاصله خالی بین سال های مالی {0} و {1} وجود دارد"), gap.Name1, gap.Name2)); }
        // Logged only when no gap was found.
        await unitOfWork.FiscalYearRepository.InsertLogAsync(_translate.GetValue("ویرایش سال مالی"), "Edit", request.Code!.ToString());
        return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("سال مالی با موفقیت ویرایش شد") };
    }
}
