/*
 * Deletes a card terminal by code and returns true with a translated message naming the deleted
 * terminal.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.Pos.Command;

public class DeletePosCommand : IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Code of the terminal to delete; DeletePosValidator requires it to be non-empty and to exist.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class DeletePosCommandHandler : IRequestHandler<DeletePosCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeletePosCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeletePosCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        
        // The terminal is read before DeleteAsync so that its name is still available for the
        // message; a read after the delete would come too late.
        var pos = await unitOfWork.PosRepository.GetAsync(request.Code);
        
        await unitOfWork.PosRepository.DeleteAsync(request.Code);

        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = string.Format(_translate.Format_CardReader_DeleteSuccessfully, pos.Name)
        };
    }
}
