/*
 * Replaces an existing bulletin's fields with those in the request, then writes a log entry tagged
 * "Edit" with the bulletin's code and returns a translated success message. The entity is rebuilt
 * from the request rather than loaded first, so every field sent, including empty ones, goes to
 * UpdateAsync. The log uses the request code and is written only if UpdateAsync does not throw.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands
{
    /// <summary>
    /// Code identifies the bulletin to overwrite. Its validator requires it to be greater than zero
    /// and also applies the shared bulletin rules.
    /// </summary>
    public class UpdateBulletinCommand : BulletinParamDto, IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class UpdateBulletinCommandHandler : IRequestHandler<UpdateBulletinCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public UpdateBulletinCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<bool>> Handle(UpdateBulletinCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            {
                // This is the same construction as in the create handler, except that the existing
                // code is passed last so the repository can tell which bulletin to update.
                var entity = new Domain.Entities.General.Bulletin(request.Name
                                                        , request.Body
                                                        , request.FromDateLocal
                                                        , request.FromTime
                                                        , request.ToDateLocal
                                                        , request.ToTime
                                                        , request.IsActive
                                                        , request.Link
                                                        , request.PicThumb
                                                        , request.FileName
                                                        , request.IsModal
                                                        , request.Code);

                await unitOfWork.BulletinRepository.UpdateAsync(entity);

                // The action tag is "Edit", whereas create uses "Ins" and delete uses "Del", which
                // lets log readers tell the three operations apart.
                await unitOfWork.BulletinRepository.InsertLogAsync(_translate.GetValue("ویرایش اعلان"), "Edit", request.Code.ToString());

                return new BaseCommandResponse<bool>
                {
                    Data = true,
                    Message = _translate.EditBulletinWasSuccessful
                };
            }
        }
    }
}
