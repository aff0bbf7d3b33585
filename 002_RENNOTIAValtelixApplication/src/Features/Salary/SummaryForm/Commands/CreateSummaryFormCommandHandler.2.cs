using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Features.Org.Nationality.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.WageReceipt.Commands;
using RENNOTIA.Valtelix.Application.Models;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos;
using RENNOTIA.Valtelix.Domain.Entities.Salary;
using RENNOTIA.Valtelix.Application.Features.Salary.WageCode.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.Track.Commands;
using RENNOTIA.Valtelix.Application.Features.Salary.ServiceLocation.Commands;
namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;

internal sealed class CreateSummaryFormCommandHandler : IRequestHandler<CreateSummaryFormCommand, BaseCommandResponse<long>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public CreateSummaryFormCommandHandler(IUnitOfWorkContext unitOfWorkContext,ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    #endregion
    #region BaseCommand
    public async Task<BaseCommandResponse<long>> Handle(CreateSummaryFormCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var receipts = await unitOfWork.WageReceiptRepository.GetLiteListAsync(request.WageReceiptCodes);
        var itemDtos = new List<Domain.Dtos.SummaryFormItemParamDto>();
        foreach (var item in receipts)
        {
            itemDtos.Add(new Domain.Dtos.SummaryFormItemParamDto
            {
                WageReceiptCode = item.Code,
                PersonnelName = item.PersonnelName,
                TotalAmount = item.TotalAmount,
                WorkshopCode = item.WorkshopCode
            });
        }
        
        var entity=new Domain.Entities.Salary.SummaryForm(request.Name, (request.Year.ToString()+request.Month.ToString().PadLeft(2,'0')).ToInt(),request.Summary, request.Type,request.TreatyRowCode,request.WorkshopCode,itemDtos);
        await unitOfWork.SummaryFormRepository.InsertAsync(entity);
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("صورتخلاصه با موفقیت ثبت شد")
        };
    }
    #endregion
}
