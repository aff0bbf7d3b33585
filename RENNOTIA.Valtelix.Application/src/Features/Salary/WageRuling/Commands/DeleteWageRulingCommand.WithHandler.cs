/*
 * Handles a delete request for one wage ruling identified by Code. The handler takes the
 * repository from the current unit of work, deletes the record, and returns a translated
 * confirmation message.
 */
namespace RENNOTIA.Valtelix.Application.Features.Salary.WageRuling.Commands;

public class DeleteWageRulingCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteWageRulingCommandHandler : IRequestHandler<DeleteWageRulingCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteWageRulingCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteWageRulingCommand request, CancellationToken cancellationToken)
    {
        var _unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Data is set to true whenever DeleteAsync completes; a failure surfaces as an exception
        // from this call, not as a false result.
        await _unitOfWork.WageRulingRepository.DeleteAsync(request.Code);
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("حکم حذف شد")
        };
    }
}
