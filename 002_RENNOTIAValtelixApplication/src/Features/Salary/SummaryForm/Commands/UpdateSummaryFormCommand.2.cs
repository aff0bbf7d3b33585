using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Features.Org.Nationality.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;
public class UpdateSummaryFormCommand : SummaryFormParamDto, IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}
internal sealed class UpdateSummaryFormCommandHandler : IRequestHandler<UpdateSummaryFormCommand, BaseCommandResponse<bool>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public UpdateSummaryFormCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    #endregion
    #region BaseCommand
    public async Task<BaseCommandResponse<bool>> Handle(UpdateSummaryFormCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var receipts = await unitOfWork.WageReceiptRepository.GetLiteListAsync(request.WageReceiptCodes);
        var itemDtos = new List<Domain.Dtos.SummaryFormItemParamDto>();
        foreach (var item in receipts)
        {
            itemDtos.Add(new() { WageReceiptCode = item.Code, PersonnelName = item.PersonnelName, TotalAmount = item.TotalAmount, WorkshopCode = item.WorkshopCode });
        }

        var entity = new Domain.Entities.Salary.SummaryForm(request.Name, (request.Year.ToString() + request.Month.ToString().PadLeft(2, '0')).ToInt(), request.Summary, request.Type,request.TreatyRowCode,request.WorkshopCode, itemDtos,request.Code);
        await unitOfWork.SummaryFormRepository.UpdateAsync(entity);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("صورتخلاصه با موفقیت ویرایش شد")
        };
    }
    #endregion
}
