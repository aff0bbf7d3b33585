using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Salary.SummaryForm;
using RENNOTIA.Valtelix.Application.Features.Accounting.Document.Commands;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Enums;

namespace RENNOTIA.Valtelix.Application.Features.Salary.SummaryForm.Commands;
public class DeleteSummaryFormAccDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteSummaryFormAccDocumentCommandHandler : IRequestHandler<DeleteSummaryFormAccDocumentCommand, BaseCommandResponse<bool>>
{
    #region Constructors & Headers
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMediator _mediator;
    public DeleteSummaryFormAccDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMediator mediator)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mediator = mediator;
    }
    #endregion
    #region BaseCommand
    public async Task<BaseCommandResponse<bool>> Handle(DeleteSummaryFormAccDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var summaryForm = (await unitOfWork.SummaryFormRepository.GetAsync(request.Code)).SummaryForm;
        await unitOfWork.SummaryFormRepository.UnLinkDocumentAsync(summaryForm.AccDocumentNumber.Value,summaryForm.FiscalYear.Value);
        var response=await _mediator.Send(new DeleteDocumentCommand
        {
            RequesterSystem = SystemModule.Salary,
            Numbers = [summaryForm.AccDocumentNumber.Value],
            FiscalYear = summaryForm.FiscalYear.Value,
            DeleteAttachment = true
        });
     
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = response.Message
        };
    }
    #endregion
}
