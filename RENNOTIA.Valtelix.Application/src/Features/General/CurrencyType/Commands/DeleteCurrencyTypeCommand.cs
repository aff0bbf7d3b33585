/*
 * Deletes a currency type by code through the current unit of work, writes a delete log entry
 * keyed by that code, and reports success with a fixed true result.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.CurrencyType.Commands;

public class DeleteCurrencyTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteCurrencyTypeCommandHandler : IRequestHandler<DeleteCurrencyTypeCommand,
    BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteCurrencyTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteCurrencyTypeCommand request,
        CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The log is written only after DeleteAsync returns. If the delete throws, the handler
        // stops and produces neither a log entry nor a success response.
        await unitOfWork.CurrencyTypeRepository.DeleteAsync(request.Code);
        await unitOfWork.CurrencyTypeRepository.InsertLogAsync(_translate.GetValue("حذف نوع ارز"), "Del",
            request.Code.ToString());

        // Unlike the create and update handlers, this one does not touch the login info or the web
        // session.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.DeleteCurrencyWasSuccessful,
        };
    }
}
