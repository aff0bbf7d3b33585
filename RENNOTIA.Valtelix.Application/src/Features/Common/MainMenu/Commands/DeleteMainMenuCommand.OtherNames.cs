/*
 * Deletes one main-menu entry by id through MediatR. The handler gets a unit of work from the
 * injected context and asks the main-menu repository to delete by identity. The outcome is wrapped
 * in a BaseCommandResponse<bool>: true with a translated success message, or a failure carrying a
 * translated error text and the exception message.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Common.MainMenu.Commands
{
    public class DeleteMainMenuCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Id { get; set; }
    }

    internal sealed class DeleteMainMenuCommandHandler : IRequestHandler<DeleteMainMenuCommand, BaseCommandResponse<bool>>
    {

        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteMainMenuCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteMainMenuCommand request, CancellationToken cancellationToken)
        { 
            try
            {
                var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

                // Any exception thrown here, including one from the repository, becomes the
                // Failure response below rather than being rethrown.
                await unitOfWork.MainMenuRepository.DeleteByIdentityAsync(request.Id);


                return BaseCommandResponse<bool>.Success(true, _translate.GetValue("با موفقیت انجام شد"));

            }
            catch (Exception e)
            {
                return BaseCommandResponse<bool>.Failure(_translate.GetValue("خطا در اجرای عملیات"), e.Message);
            }
        }
    } 


    
}
