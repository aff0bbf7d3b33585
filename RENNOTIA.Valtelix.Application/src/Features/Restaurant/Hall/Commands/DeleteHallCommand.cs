/*
 * Removes a hall by code, then the tables under the same code, then writes a "Del" log entry. The
 * three calls run one after another on the same unit of work. The response always carries true
 * once they finish without throwing. A failure in any call raises an exception before the log
 * entry is written.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using System.Threading;
using System.Threading.Tasks;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands
{
    public class DeleteHallCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// Hall code used for the hall delete, the table delete and the log key.
        /// </summary>
        public short Code { get; set; }
    }

    internal sealed class DeleteHallCommandHandler :
    IRequestHandler<DeleteHallCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public DeleteHallCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteHallCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            await unitOfWork.HallRepository.DeleteAsync(request.Code);
            await unitOfWork.HallRepository.DeleteTableAsync(request.Code);
            await unitOfWork.HallRepository.InsertLogAsync(_translate.GetValue("حذف سالن"), "Del", request.Code.ToString());
            // Data is true whenever this line is reached, because nothing above returns early.
            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("سالن با موفقیت حذف شد") };
        }
    }
}
