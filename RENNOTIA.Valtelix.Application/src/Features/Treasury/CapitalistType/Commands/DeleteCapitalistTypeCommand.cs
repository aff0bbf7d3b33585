/*
 * Deletes a Capitalist type by code and returns true with a translated message. Unlike the
 * Capitalist delete, it writes no log entry, and the handler checks nothing before calling
 * DeleteAsync.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;


namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

/// <summary>
/// حذف نوع تنخواه دار
/// </summary>
public class DeleteCapitalistTypeCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// کد نوع تنخواه دار
    /// </summary>
    public long Code { get; set; }
}

internal sealed class DeleteCapitalistTypeCommandHandler : IRequestHandler<DeleteCapitalistTypeCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public DeleteCapitalistTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(DeleteCapitalistTypeCommand request, CancellationToken cancellationToken)
    {
        // Data is set to true only after DeleteAsync completes; if that call throws, no response
        // is built.
        await _unitOfWorkContext.GetUnitOfWork().CapitalistTypeRepository.DeleteAsync(request.Code);
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue($"نوع تنخواه دار با موفقیت حذف شد")
        };
    }
}
