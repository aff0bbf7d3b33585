/*
 * Deletes a batch of capital documents by serial and writes one log entry for the whole batch. It
 * returns true along with a success message.
 */
using AutoMapper;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalDocument.Commands;

public class DeleteCapitalDocumentCommand : IRequest<BaseCommandResponse<bool>>
{
    public IEnumerable<long> Serials { get; set; }
}

internal sealed class DeleteCapitalDocumentCommandHandler : IRequestHandler<DeleteCapitalDocumentCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteCapitalDocumentCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCapitalDocumentCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        await unitOfWork.CapitalDocumentRepository.DeleteAsync(request.Serials);
        // The log is written after the delete, with action key Del. Its record key is the serial
        // itself for a single document and a dash when several are deleted. For example, serials
        // [15] log 15, while [15, 16] log -.
        await unitOfWork.CapitalDocumentRepository.InsertLogAsync(_translate.GetValue("حذف اسناد تنخواه"), "Del", request.Serials.Count() > 1 ? "-" : request.Serials.First().ToString());

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.DeleteFundDocumentWasSuccessful
        };
    }
}
