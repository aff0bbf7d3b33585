/*
 * Saves a hall's table layout by syncing the stored tables with the list sent in the request. Each
 * sent table is inserted when it has no positive code and updated otherwise. Stored tables whose
 * codes are missing from the request are then deleted. A log entry is written last, and a
 * translated success message is returned.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.MenuAggregate;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands
{
    public class SaveHallTableCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
        public IEnumerable<HallTableParamDto>? Tables { get; set; }
    }

    internal sealed class UpdateHallPlanCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        : IRequestHandler<SaveHallTableCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly ITranslate _translate = translate;

        public async Task<BaseCommandResponse<bool>> Handle(SaveHallTableCommand request, CancellationToken cancellationToken)
        {
            var uow = _unitOfWorkContext.GetUnitOfWork();

            // Stored tables are read before any insert, so newly inserted rows are not in this
            // snapshot and cannot be caught by the delete step below.
            var tables = await uow.HallRepository.GetTablesAsync(request.Code);
            foreach (var t in request.Tables)
            {
                // Shape is cast to byte for the entity. The table's own code, possibly null, is
                // passed last so that an update targets that row.
                var entity = new Hall_Table(request.Code, t.Name, (byte)t.Shape, t.IsVertical, t.ChairCount, t.X, t.Y, t.Code);
                // A null, zero or negative code means a new table. For example, codes null and 0
                // both insert, while 7 updates table 7.
                if (t.Code is null or <= 0)
                    await uow.HallRepository.InsertTableAsync(entity);
                else
                    await uow.HallRepository.UpdateTableAsync(entity);
            }
            // Selects stored tables whose code matches no code in the request. For example, stored
            // 3, 4, 7 against sent 3, 7, null leaves 4 to delete. The query is lazy, so it is
            // evaluated by Any and again by the loop.
            var deletedCodes = tables.Result.Where(x => !request.Tables.Any(c => c.Code == x.Code));
            if (deletedCodes.Any())
            {
                foreach (var t in deletedCodes)
                {
                    // Both the hall code and the table code are passed, so only that table of this
                    // hall is removed.
                    await uow.HallRepository.DeleteTableAsync(request.Code, t.Code);
                }
            }

            await uow.HallRepository.InsertLogAsync(_translate.GetValue("ثبت چیدمان سالن"), "Edit", request.Code.ToString());

            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("ثبت چیدمان سالن انجام شد") };
        }

    }
}
