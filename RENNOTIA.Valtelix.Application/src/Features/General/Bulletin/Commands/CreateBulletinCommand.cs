/*
 * Creates a bulletin from the request, inserts it, then writes a log entry tagged "Ins" that holds
 * the new bulletin's code. The response carries that code and a translated success message. The
 * log step depends on the insert having assigned the code, so the two calls must stay in this
 * order. If the insert throws, no log entry is written.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.General.Bulletin;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.General;

namespace RENNOTIA.Valtelix.Application.Features.General.Bulletin.Commands
{
    public class CreateBulletinCommand : BulletinParamDto, IRequest<BaseCommandResponse<long>>
    {
    }
    internal sealed class CreateBulletinCommandHandler : IRequestHandler<CreateBulletinCommand, BaseCommandResponse<long>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;
        public CreateBulletinCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }
        public async Task<BaseCommandResponse<long>> Handle(CreateBulletinCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            {
                // The final argument is null because a new bulletin has no code yet. The other
                // arguments are positional and must follow the entity constructor's order exactly.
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
                                                        , null);


                await unitOfWork.BulletinRepository.InsertAsync(entity);

                // The log record is made of a translated action text, the short action tag "Ins"
                // and the bulletin code as a string. The code must already be set by InsertAsync,
                // otherwise the log would record a default value.
                await unitOfWork.BulletinRepository.InsertLogAsync(_translate.GetValue("ایجاد اعلان"), "Ins", entity.Code.ToString());

                return new BaseCommandResponse<long>
                {
                    Data = entity.Code,
                    Message = _translate.InsertBulletinWasSuccessful
                };
            }
        }
    }
}
