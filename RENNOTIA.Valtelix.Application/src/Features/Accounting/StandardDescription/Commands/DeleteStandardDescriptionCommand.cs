/*
 * Deletes one standard description by Code, then writes a "Del" log keyed by that code and returns
 * true with a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.StandardDescription.Commands;

public class DeleteStandardDescriptionCommand : IRequest<BaseCommandResponse<bool>>
{
    public long Code { get; set; }
}

internal sealed class DeleteStandardDescriptionCommandHandler
    : IRequestHandler<DeleteStandardDescriptionCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public DeleteStandardDescriptionCommandHandler(IUnitOfWorkContext unitOfWorkContext,
                                                   ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<bool>> Handle(DeleteStandardDescriptionCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The handler makes no existence check of its own; what happens for a code that matches no
        // row is up to DeleteAsync.
        await unitOfWork.StandardDescriptionRepository.DeleteAsync(request.Code);

        // The log is written only after DeleteAsync returns, so a delete that throws leaves no log
        // row.
        await unitOfWork.StandardDescriptionRepository.InsertLogAsync(_translate.GetValue("حذف شرح استاندارد"), "Del",
                                                                      request.Code.ToString());

        // Data is true whenever both awaited calls return.
        return new()
        {
            Data = true,
            Message = _translate.GetValue("شرح استاندارد با موفقیت حذف شد")
        };
    }
}
