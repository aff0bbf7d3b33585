/*
 * Removes one contract type detail by its code. The handler passes the code from the request to
 * the repository's DeleteAsync through the current unit of work. It then answers with true and a
 * translated success message. There is no lookup beforehand and no log entry afterwards.
 */
namespace RENNOTIA.Valtelix.Application.Features.Salary.ContractTypeDetail.Commands
{
    using MediatR;
    using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
    using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
    using RENNOTIA.Valtelix.Application.Responses;

    /// <summary>
    /// DeleteContractTypeDetailCommand
    /// </summary>
    public class DeleteContractTypeDetailCommand : IRequest<BaseCommandResponse<bool>>
    {
        /// <summary>
        /// The key of the row to remove. Zero or an unknown code is passed to the repository
        /// unchanged.
        /// </summary>
        public int Code { get; set; }
    }

    /// <summary>
    /// DeleteContractTypeDetailCommandHandler
    /// </summary>
    internal sealed class DeleteContractTypeDetailCommandHandler : IRequestHandler<DeleteContractTypeDetailCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteContractTypeDetailCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        /// <summary>
        /// The cancellationToken is not passed on, so cancelling the request does not stop the
        /// delete once the handler has started.
        /// </summary>
        public async Task<BaseCommandResponse<bool>> Handle(DeleteContractTypeDetailCommand request, CancellationToken cancellationToken)
        {
            // Data is true whenever DeleteAsync returns without throwing. Nothing shown checks
            // that a row was actually removed.
            await _unitOfWorkContext.GetUnitOfWork().ContractTypeDetailRepository.DeleteAsync(request.Code);
            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("جزییات قرارداد با موفقیت حذف شد")
            };
        }
    }
}
