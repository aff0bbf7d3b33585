/*
 * Updates a cheque book. The handler rebuilds the ChequeBook aggregate from the request fields
 * with the existing code and passes it to UpdateAsync. It then writes a log entry tagged "Edit"
 * and returns a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

public partial class UpdateChequeBookCommand : ChequeBookParamDto, IRequest<BaseCommandResponse<bool>>
{
    /// <summary>
    /// Code names the cheque book to update and is required here, unlike the nullable code on the
    /// create command.
    /// </summary>
    public long Code { get; set; }
}

internal sealed class UpdateChequeBookCommandHandler : IRequestHandler<UpdateChequeBookCommand, BaseCommandResponse<bool>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public UpdateChequeBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<bool>> Handle(UpdateChequeBookCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        // The same ChequeBookParamDto fields used on creation, including the FromNumber to
        // ToNumber range, replace the stored values.
        var entity = new Domain.Entities.Treasury.ChequeBookAggregate.ChequeBook(
            name: request.Name,
            bankCode: request.BankCode,
            printForm: request.PrintForm,
            fromNumber: request.FromNumber,
            toNumber: request.ToNumber,
            summary: request.Summary,
            code: request.Code);

        await unitOfWork.ChequeBookRepository.UpdateAsync(entity);

        // The log runs after the update, so an update that throws leaves no Edit entry behind.
        await unitOfWork.ChequeBookRepository
            .InsertLogAsync(_translate.GetValue("ویرایش دسته چک"), "Edit", entity.Code.ToString());

        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("عملیات ویرایش دسته چک با موفقیت انجام شد")
        };
    }
}
