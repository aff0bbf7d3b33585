/*
 * Updates a commercial book through MediatR. The command carries the book's fields in
 * CommercialBookIn. The validator checks that the start date and end date there are both valid.
 * The handler copies those fields into a CommercialBookInfo and passes it to the repository's
 * UpdateAsync. Validation failures carry messages looked up through translate.GetValue, and
 * success returns true with a translated message.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Dtos.Accounting;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Command;
public class UpdateCommercialBookCommand : CommercialBookDto, IRequest<BaseCommandResponse<bool>>
{
    public CommercialBookDto CommercialBookIn { get; set; } = null!;
}
public sealed class CommercialBookCommandValidator : AbstractValidator<UpdateCommercialBookCommand>
{
    public CommercialBookCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate, ITokenHelper tokenHelper)
    {
        unitOfWorkContext.GetUnitOfWork();

        // The rule runs on the whole command, so both date checks always run: a request with two
        // bad dates collects two failures instead of stopping at the first.
        RuleFor(c => c).CustomAsync(async (c, context, token) =>
        {
            if (!c.CommercialBookIn.FromDate.IsValidDate())
                context.AddFailure(translate.GetValue("تاریخ شروع معتبر نیست"));

            if (!c.CommercialBookIn.ToDate.IsValidDate())
                context.AddFailure(translate.GetValue("تاریخ اتمام معتبر نیست"));
        });
    }
}

internal sealed class UpdateCommercialBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<UpdateCommercialBookCommand, BaseCommandResponse<bool>>
{
    public async Task<BaseCommandResponse<bool>> Handle(UpdateCommercialBookCommand request, CancellationToken cancellationToken)
    {
        // The book's fields come in CommercialBookIn, as the validator reads them.
        var book = request.CommercialBookIn;
        // Only these seven fields are copied, so no other property of the DTO, and none the
        // command itself inherits, reaches the repository.
        await unitOfWorkContext.GetUnitOfWork().CommercialBookRepository.UpdateAsync(new CommercialBookInfo
        {
            Code = book.Code,
            FromDate = book.FromDate,
            ToDate = book.ToDate,
            TrackingNo = book.TrackingNo,
            Description = book.Description,
            GroupedBy = book.GroupedBy,
            XlsData = book.XlsData
        });

        return new BaseCommandResponse<bool> { Data = true, Message = translate.CreateCommercialBookWasSuccessful };
    }
}
