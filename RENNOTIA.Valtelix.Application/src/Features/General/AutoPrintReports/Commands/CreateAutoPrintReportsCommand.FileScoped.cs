/*
 * Turns an incoming auto-print report command into a new domain entity, inserts it through the
 * repository from the current unit of work, and returns the entity's code with a translated
 * success message. The command gets all its fields by inheriting the report DTO, so the handler
 * only copies them into the entity constructor.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrintReports;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.AudtoPrintReports.Commands;

public class CreateAutoPrintReportsCommand : AutoPrintReportsDto, IRequest<BaseCommandResponse<long>>
{
}

internal sealed class CreateAutoPrintReportsCommandHandler
    : IRequestHandler<CreateAutoPrintReportsCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateAutoPrintReportsCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<long>> Handle(CreateAutoPrintReportsCommand request,
        CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // Arguments are passed by position, so their order must match the entity constructor's
        // parameter order exactly.
        var entity = new Domain.Entities.General.AutoPrintReports(request.Code, request.CodeAutoPrint, request.ResendCount, 
            request.ReportParams, request.RegDateTime, request.DoneState, request.SendDateTime,
            request.DueDateTime, request.SessionId, request.PrinterName, request.IdFactor, request.CodeYear);

        await unitOfWork.AutoPrintReportsRepository.InsertAsync(entity);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code!.Value,
            Message = _translate.GetValue("گزارش با موفقیت ایجاد شد")
        };
    }
}
