/*
 * Creates one commercial book. The handler builds a new CommercialBookInfo from the request's
 * fields, inserts it through the unit of work's CommercialBookRepository, and returns the entity's
 * Code with a translated success message.
 */
using AutoMapper;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Accounting.CommercialBook;
using RENNOTIA.Valtelix.Application.Exceptions;
using RENNOTIA.Valtelix.Application.Responses;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Dtos.Accounting;

namespace RENNOTIA.Valtelix.Application.Features.Accounting.CommercialBook.Commands;

/// <summary>
/// The int in the response is the only value returned for the created book.
/// </summary>
public class CreateCommercialBookCommand : CommercialBookDto, IRequest<BaseCommandResponse<int>>
{

}

internal sealed class CreateCommercialBookCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate) : IRequestHandler<CreateCommercialBookCommand, BaseCommandResponse<int>>
{
    public async Task<BaseCommandResponse<int>> Handle(CreateCommercialBookCommand request, CancellationToken cancellationToken)
    {
        // Only these six fields are copied from the request. Any other property the request
        // inherits from CommercialBookDto does not reach the new entity.
        var entity = new CommercialBookInfo
        {
            FromDate = request.FromDate,
            ToDate = request.ToDate,
            TrackingNo = request.TrackingNo,
            Description = request.Description,
            GroupedBy = request.GroupedBy,
            XlsData = request.XlsData
        };
        await unitOfWorkContext.GetUnitOfWork().CommercialBookRepository.InsertAsync(entity);

        // Code is read only after InsertAsync has been awaited, so the response carries whatever
        // value Code holds on the entity once the insert completes.
        return new BaseCommandResponse<int> { Data = entity.Code, Message = translate.CreateCommercialBookWasSuccessful };
    }
}
