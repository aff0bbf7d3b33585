/*
 * Creates a cheque book. The handler builds a ChequeBook aggregate from the request's name, bank,
 * print form, number range and summary, then inserts it. It writes a log entry tagged "Ins"
 * carrying the new code and returns that code with a translated success message.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.ChequeBook;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury.ChequeBookAggregate;
using MediatR;

namespace RENNOTIA.Valtelix.Application.Features.Treasury.ChequeBook.Commands;

public class CreateChequeBookCommand : ChequeBookParamDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Code is optional and goes to the entity constructor as it is, possibly null.
    /// </summary>
    public long? Code { get; set; }
}

internal sealed class CreateChequeBookCommandHandler : IRequestHandler<CreateChequeBookCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;

    public CreateChequeBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<long>> Handle(CreateChequeBookCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();

        var entity = new Domain.Entities.Treasury.ChequeBookAggregate.ChequeBook(
            name: request.Name,
            bankCode: request.BankCode,
            printForm: request.PrintForm,
            fromNumber: request.FromNumber,
            toNumber: request.ToNumber,
            summary: request.Summary,
            code: request.Code);

        // The insert must come before the log call, because the log entry and the response both
        // read entity.Code after the insert has run.
        await unitOfWork.ChequeBookRepository.InsertAsync(entity);

        // The log call takes a translated description, the action tag, and the cheque book code as
        // text.
        await unitOfWork.ChequeBookRepository
            .InsertLogAsync(_translate.GetValue("ایجاد دسته چک"), "Ins", entity.Code.ToString());

        return new BaseCommandResponse<long>()
        {
            Data = entity.Code,
            Message = _translate.GetValue("عملیات ثبت دسته چک با موفقیت انجام شد")
        };
    }
}
