/*
 * Saves a hall's table layout as a whole. Each table in the command is inserted or updated, and
 * every stored table of that hall that is absent from the command is deleted. One edit log entry
 * is then written for the hall.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Restaurant.Hall;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Restaurant.HallAggregate;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands
{
    public class SaveHallTableCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
        public IEnumerable<HallTableParamDto> Tables { get; set; }
    }

    internal sealed class UpdateHallPlanCommandHandler :
        IRequestHandler<SaveHallTableCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public UpdateHallPlanCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(SaveHallTableCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

            // Stored tables are read before any change, so tables inserted in this call are never
            // in allTables and cannot be picked for deletion.
            var allTables = await unitOfWork.HallRepository.GetTablesAsync(request.Code);
            foreach (var table in request.Tables)
            {
                // Shape is narrowed to a byte for the entity.
                var hallTable = new Hall_Table(request.Code, table.Name, (byte)table.Shape, table.IsVertical, table.ChairCount, table.X, table.Y, table.Code);
                // A table with no code, or a code of zero or less, counts as new: code null or 0
                // inserts, while code 12 updates table 12.
                if (!table.Code.HasValue || table.Code <= 0)
                {
                    await unitOfWork.HallRepository.InsertTableAsync(hallTable);
                }
                else
                {
                    await unitOfWork.HallRepository.UpdateTableAsync(hallTable);
                }
            }

            // A stored table is kept only when some incoming table has its code. Sending tables 3
            // and 5 to a hall storing 3, 4 and 5 deletes 4, and an empty list deletes them all.
            var deleteItems = allTables.Result
                .Where(x => request.Tables.Any(c => c.Code == x.Code).Not());

            if (deleteItems.Any())
            {
                foreach (var deletedTable in deleteItems)
                {
                    await unitOfWork.HallRepository.DeleteTableAsync(request.Code, deletedTable.Code);
                }
            }

            await unitOfWork.HallRepository.InsertLogAsync(_translate.GetValue("ثبت چیدمان سالن"), "Edit", request.Code.ToString());
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("ثبت چیدمان سالن انجام شد") };
        }
    }
}
