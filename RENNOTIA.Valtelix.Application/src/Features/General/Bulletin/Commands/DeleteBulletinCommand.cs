using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands
{
    public class DeleteBulletinCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }
    internal sealed class DeleteBulletinCommandHandler : IRequestHandler<DeleteBulletinCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public DeleteBulletinCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(DeleteBulletinCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            {
                // Deletes the bulletin by code, then logs the deletion with the tag "Del". The log
                // entry uses the code from the request, not a value returned by the delete. As a
                // result, it is written whenever DeleteAsync returns without throwing, even if no
                // bulletin with that code existed.
                await unitOfWork.BulletinRepository.DeleteAsync(request.Code);
                await unitOfWork.BulletinRepository.InsertLogAsync(_translate.GetValue("حذف اعلان"), "Del", request.Code.ToString());
                // True is reported unconditionally once both calls complete. The validator for
                // this command rejects codes of zero or less.
                return new BaseCommandResponse<bool>
                {
                    Data = true,
                    Message = _translate.DeleteBulletinWasSuccessful
                };
            }
        }
    }
}
