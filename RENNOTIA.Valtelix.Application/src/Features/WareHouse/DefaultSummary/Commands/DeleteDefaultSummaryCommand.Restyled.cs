/*
 * Deletes the default summary whose Code the request names and reports success with a translated
 * message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.DefaultSummary.Commands;
public class DeleteDefaultSummaryCommand : IRequest<BaseCommandResponse<bool>>
{
    public short Code { get; set; }
};
internal sealed class DeleteDefaultSummaryCommandHandler : IRequestHandler<DeleteDefaultSummaryCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteDefaultSummaryCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    /// <summary>
    /// Any exception from the repository reaches the caller rather than becoming a false result.
    /// </summary>
    public async Task<BaseCommandResponse<bool>> Handle(DeleteDefaultSummaryCommand request, CancellationToken cancellationToken)
    {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Data is set to true whenever DeleteAsync returns without throwing. The handler reads
            // nothing beforehand, so it does not itself tell whether a summary with that Code
            // existed.
            await unitOfWork.DefaultSummaryRepository.DeleteAsync(request.Code);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("توضیحات پیش فرض با موفقیت حذف شد")
            };
        
    }
}
