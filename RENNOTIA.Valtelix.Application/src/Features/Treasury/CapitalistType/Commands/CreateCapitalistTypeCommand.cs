/*
 * Creates a Capitalist type from its name. The handler builds the domain entity with the name and
 * a null second argument, then inserts it through the type repository. It returns entity.Code,
 * read after the insert, with a translated success message. Unlike the Capitalist commands, it
 * writes no log entry.
 */
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.Treasury.CapitalistType;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Entities.Treasury;


namespace RENNOTIA.Valtelix.Application.Features.Treasury.CapitalistType.Commands;

/// <summary>
/// ایجاد نوع تنخواه دار
/// </summary>
public class CreateCapitalistTypeCommand :CapitalistTypeParamDto,
                                  IRequest<BaseCommandResponse<long>>
{}

internal sealed class CreateCapitalistTypeCommandHandler : IRequestHandler<CreateCapitalistTypeCommand, BaseCommandResponse<long>>
{
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly ITranslate _translate;
    public CreateCapitalistTypeCommandHandler(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _translate = translate;
    }
    public async Task<BaseCommandResponse<long>> Handle(CreateCapitalistTypeCommand request, CancellationToken cancellationToken)
    {
        IUnitOfWork unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        // Only Name is taken from the request; the rules for Name are in
        // CapitalistTypeCommandValidator.
        var entity = new Domain.Entities.Treasury.CapitalistType(request.Name, null);
        await unitOfWork.CapitalistTypeRepository.InsertAsync(entity);

        // Code is read after InsertAsync, so the response reflects the entity's code as it stands
        // once inserted.
        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue($"نوع تنخواه دار با موفقیت ثبت شد")
        };
    }
}
