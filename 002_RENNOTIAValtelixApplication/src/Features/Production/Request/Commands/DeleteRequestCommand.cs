using MediatR;
using RENNOTIA.Valtelix.Application.Ats.EventExecutor;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;



namespace RENNOTIA.Valtelix.Application.Features.Production.Request.Commands;



public class DeleteRequestCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }

}

internal sealed class DeleteRequestCommandHandler : IRequestHandler<DeleteRequestCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;


    public DeleteRequestCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    /// <summary>
    /// Unlike create and update, no log entry is written for a delete. Data is true whenever
    /// DeleteAsync returns without throwing.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(DeleteRequestCommand request, CancellationToken cancellationToken)
    {


                await _unitOfWorkContext.GetUnitOfWork().RequestRepository.DeleteAsync(request.Code);

                return new BaseCommandResponse<bool>() { Data = true, Message = _translate.GetValue("درخواست تولید با موفقیت حذف شد") };
    }
}
