/*
 * Deletes the tax rate table with the given int Code. The handler passes the code straight to
 * DeleteAsync and returns Data true with a translated message. An exception from the delete
 * propagates and no false result is returned.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.Responses;

namespace RENNOTIA.Valtelix.Application.Features.Salary.TaxRate.Commands
{
    public class DeleteTaxRateCommand : IRequest<BaseCommandResponse<bool>>
    {
        public int Code { get; set; }
    }

    internal sealed class DeleteTaxRateCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<DeleteTaxRateCommand, BaseCommandResponse<bool>>
    {
        public async Task<BaseCommandResponse<bool>> Handle(DeleteTaxRateCommand request, CancellationToken cancellationToken)
        {
            await unitOfWorkContext.GetUnitOfWork().TaxRateRepository.DeleteAsync(request.Code);

            return new BaseCommandResponse<bool>()
            {
                Data = true,
                Message = translate.GetValue("ضرایب مالیات با موفقیت حذف شد")
            };
        }
    }
}
