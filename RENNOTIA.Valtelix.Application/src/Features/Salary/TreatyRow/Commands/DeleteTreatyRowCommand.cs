/*
 * Deletes a treaty row by its Code through the repository of the current unit of work and answers
 * with Data true and a translated message.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TreatyRow.Commands
{
    public class DeleteTreatyRowCommand : IRequest<BaseCommandResponse<bool>>
    {
        public long Code { get; set; }
    }

    internal sealed class DeleteTreatyRowCommandHandler : IRequestHandler<DeleteTreatyRowCommand, BaseCommandResponse<bool>>
    {
        private readonly IUnitOfWorkContext _unitOfWorkContext;
        private readonly ITranslate _translate;

        public DeleteTreatyRowCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
        {
            _unitOfWorkContext = unitOfWorkContext;
            _translate = translate;
        }

        public async Task<BaseCommandResponse<bool>> Handle(DeleteTreatyRowCommand request, CancellationToken cancellationToken)
        {            
            // Nothing is loaded or checked first. Data is set to true once DeleteAsync completes,
            // and any exception it throws propagates out of Handle with no response built.
            await _unitOfWorkContext.GetUnitOfWork().TreatyRowRepository.DeleteAsync(request.Code);

            return new BaseCommandResponse<bool>
            {
                Data = true,
                Message = _translate.GetValue("ردیف پیمان با موفقیت حذف شد")
            };
        }
    }
}
