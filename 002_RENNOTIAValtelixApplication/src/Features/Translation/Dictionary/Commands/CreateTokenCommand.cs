using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Translation.Dictionary.Commands
{
    /// <summary>
    /// The tokens are handed to the repository as given; this handler makes no empty-list or
    /// duplicate check.
    /// </summary>
    public class CreateTokenCommand : IRequest<BaseCommandResponse<bool>>
    {
        public List<string> Tokens { get; set; }
    }

    internal sealed class CreateTokenCommandHandler : IRequestHandler<CreateTokenCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public CreateTokenCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// Always writes to the local repository, whatever the IsCloud setting read by the
        /// dictionary handlers.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(CreateTokenCommand request, CancellationToken cancellationToken)
        {
            var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
            await unitOfWork.DictionaryRepository.InsertTokenAsync(request.Tokens);

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = _translate.GetValue("با موفقیت ایجاد شد")
            };
        }
    }
}
