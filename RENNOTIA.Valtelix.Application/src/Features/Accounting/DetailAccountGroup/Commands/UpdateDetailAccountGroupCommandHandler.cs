/*
 * Changes the name and Latin name of an existing detail account group. Handle builds an entity
 * from the command's code and names and passes it to the repository's update. It then logs the
 * change under the code and reads the group back, so it can return it with a translated success
 * message. The code only selects which group is updated; it is not altered here.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.DetailAccountGroup;
using RENNOTIA.Valtelix.Application.Responses;
using AutoMapper;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.DetailAccountGroup.Commands
{
    public class UpdateDetailAccountGroupCommand : IRequest<BaseCommandResponse<DetailAccountGroupDto>>
    {
        /// <summary>
        /// Code is the full numeric code, made of the account digits plus the Id, not the short
        /// text Id that the create command takes.
        /// </summary>
        public long Code { get; set; }
        public string Name { get; set; }
        public string LatinName { get; set; }
    }

    internal sealed class UpdateDetailAccountGroupCommandHandler : IRequestHandler<UpdateDetailAccountGroupCommand, BaseCommandResponse<DetailAccountGroupDto>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public UpdateDetailAccountGroupCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<DetailAccountGroupDto>> Handle(UpdateDetailAccountGroupCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            // This constructor overload takes no level, so UpdateAsync receives only the code and
            // the two names.
            var entity = new Domain.Entities.Accounting.DetailAccountGroup(
                request.Code,
                request.Name,
                request.LatinName
            );

            await unitOfWork.DetailAccountGroupRepository.UpdateAsync(entity);

            string title = _translate.GetValue("ویرایش حساب گروه تفصیل");

            await unitOfWork.DetailAccountGroupRepository.InsertLogAsync(title, "Edit", entity.Code.ToString());

            // Read after the update and the log, so the response shows the stored state rather
            // than echoing the command.
            var result = await unitOfWork.DetailAccountGroupRepository.GetAsync(entity.Code);

            return new BaseCommandResponse<DetailAccountGroupDto>
            {
                Data = result,
                Message = string.Format(_translate.GetValue("گروه تفصیل {0} با موفقیت ویرایش شد"), request.Name)
            };
        }
    }
}
