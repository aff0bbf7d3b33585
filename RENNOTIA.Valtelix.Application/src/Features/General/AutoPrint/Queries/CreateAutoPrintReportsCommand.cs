/*
 * Turns an auto-print report request into a domain entity, stores it through the unit of work, and
 * returns the new record's code with a translated success message. The command has no members of
 * its own, so every value comes from the inherited report DTO and is copied field by field into
 * the entity constructor. The handler gets the unit of work from the shared context on each call
 * and makes no separate save call.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.AutoPrintReports;
using RENNOTIA.Valtelix.Application.Responses;

// Every caller (auto-print resend, user-task and restaurant print handlers) reaches this command
// through the AutoPrint.Queries namespace, so it is declared there.
namespace RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries
{
    public class CreateAutoPrintReportsCommand : AutoPrintReportsDto, IRequest<BaseCommandResponse<long>>
    {
    }
    
    internal sealed class CreateAutoPrintReportsCommandHandler : IRequestHandler<CreateAutoPrintReportsCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateAutoPrintReportsCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<long>> Handle(CreateAutoPrintReportsCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            {
                // The constructor arguments are positional, so their order must match the entity
                // constructor exactly. Two neighbouring fields of the same type, such as the
                // date-time values, would compile if swapped but would be stored in each other's
                // columns.
                var entity = new Domain.Entities.General.AutoPrintReports
                    (
                        request.Code,
                        request.CodeAutoPrint,
                        request.ResendCount,
                        request.ReportParams,
                        request.RegDateTime,
                        request.DoneState,
                        request.SendDateTime,
                        request.DueDateTime,
                        request.SessionId,
                        request.PrinterName,
                        request.IdFactor,
                        request.CodeYear
                    );

                await unitOfWork.AutoPrintReportsRepository.InsertAsync(entity);

                // Code is nullable and is read only after InsertAsync, so the insert must fill it
                // in. If it is still null, .Value throws InvalidOperationException instead of
                // returning a code.
                return new BaseCommandResponse<long>
                {
                    Data = entity.Code.Value,
                    Message = _translate.GetValue("گزارش با موفقیت ایجاد شد")
                };
            }
        }
    }
}
