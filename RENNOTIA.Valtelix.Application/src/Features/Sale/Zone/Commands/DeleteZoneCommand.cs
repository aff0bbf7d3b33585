/*
 * Deletes a zone by code through the zone repository and returns true with a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Sale.Zone.Commands;

public class DeleteZoneCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteZoneCommandHandler : IRequestHandler<DeleteZoneCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteZoneCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteZoneCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Nothing is loaded or checked beforehand; any failure surfaces from the repository call.
        await unitOfWork.ZoneRepository.DeleteAsync(request.Code);

        // Data is true whenever DeleteAsync returns without throwing.
        return new BaseCommandResponse<bool>
        {
            Data = true,
            Message = _translate.GetValue("محله با موفقیت حذف شد")
        };
    }
}
