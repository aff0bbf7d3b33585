/*
 * Deletes a hall by its code, then deletes its tables, then writes a log entry, all through the
 * unit of work from GetUnitOfWork. The response carries true and a translated success message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General.MenuAggregate;

namespace RENNOTIA.Valtelix.Application.Features.Restaurant.Hall.Commands
{

    public class DeleteHallCommand : IRequest<BaseCommandResponse<bool>>
    {
        public short Code { get; set; }
    }

    internal sealed class DeleteHallCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        : IRequestHandler<DeleteHallCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext = unitOfWorkContext;
        private readonly ITranslate _translate = translate;

        public async Task<BaseCommandResponse<bool>> Handle(DeleteHallCommand request, CancellationToken cancellationToken)
        {
            // No database name is taken from the request; the unit of work comes from the context
            // as it stands.
            var uow = _unitOfWorkContext.GetUnitOfWork();
            await uow.HallRepository.DeleteAsync(request.Code);
            // Tables are removed in a separate call after the hall row, keyed by the same hall
            // code. No step checks whether that code existed.
            await uow.HallRepository.DeleteTableAsync(request.Code);

            // The log gets a translated action title, the action type "Del" and the hall code as
            // text; for example, code 5 is logged as "5".
            await uow.HallRepository.InsertLogAsync(_translate.GetValue("حذف سالن"), "Del", request.Code.ToString());

            return new BaseCommandResponse<bool> { Data = true, Message = _translate.GetValue("سالن با موفقیت حذف شد") };
        }
    }
}
