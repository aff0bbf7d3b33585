/*
 * Creates a unit through MediatR. The validator runs first: it checks that the name is not already
 * taken and pulls in the shared UnitCommandValidator rules. The handler then maps the command to
 * UnitParamDto, builds the domain Unit entity from that DTO and inserts it through the
 * unit-of-work repository. The response carries the entity's Code as read after the insert, with a
 * message looked up through ITranslate.
 */
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Application.DTOs.WareHouse.Unit;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Domain.Dtos;
using RENNOTIA.Valtelix.Domain.Entities.Store;

using AutoMapper;

using FluentValidation;
using MediatR;

using Utils;

namespace RENNOTIA.Valtelix.Application.Features.WareHouse.Unit.Commands;

public class CreateUnitCommand : UnitCommandDto, IRequest<BaseCommandResponse<long>>
{
    /// <summary>
    /// Hides the inherited Code with a nullable one so a create request can leave it out. The
    /// handler never reads this value and returns entity.Code instead.
    /// </summary>
    public new long? Code { get; set; }
}


internal sealed class CreateUnitCommandHandler : IRequestHandler<CreateUnitCommand, BaseCommandResponse<long>>
{

    #region Field And Ctor
    private readonly IUnitOfWorkContext _unitOfWorkContext;
    private readonly IMapper _mapper;
    private readonly ITranslate _translate;

    public CreateUnitCommandHandler(IUnitOfWorkContext unitOfWorkContext, IMapper mapper, ITranslate translate)
    {
        _unitOfWorkContext = unitOfWorkContext;
        _mapper = mapper;
        _translate = translate;
    }
    #endregion

    public async Task<BaseCommandResponse<long>> Handle(CreateUnitCommand request, CancellationToken cancellationToken)
    {
        var unitOfWork = _unitOfWorkContext.GetUnitOfWork();
        var dto = _mapper.Map<UnitParamDto>(request);
        var entity = new RENNOTIA.Valtelix.Domain.Entities.Store.Unit(dto);

        // Code is read from the entity only after InsertAsync has been awaited, so the response
        // carries whatever value the insert leaves on the entity. No separate save or commit call
        // is made in this handler.
        await unitOfWork.UnitRepository.InsertAsync(entity);

        return new BaseCommandResponse<long>
        {
            Data = entity.Code,
            Message = _translate.GetValue("واحد سنجش با موفقیت ایجاد شد"),
        };
    }
}


public sealed class CreateUnitCommandValidator : AbstractValidator<CreateUnitCommand>
{
    public CreateUnitCommandValidator(IUnitOfWorkContext unitOfWorkContext, ITranslate translate)
    {
        // The duplicate-name lookup runs only for a non-empty name. An empty name is reported
        // once, by the NotEmpty rule in UnitCommandValidator, and does not cost a repository call.
        When(c => c.Name.IsNotEmpty(), () =>
        {
            RuleFor(c => c.Name).CustomAsync(async (name, context, token) =>
            {
                if (await unitOfWorkContext.GetUnitOfWork().UnitRepository.IsNameExistsAsync(name))
                {
                    context.AddFailure(translate.GetValue("نام واحد تکراری است"));
                }
            });
        });

        // CreateUnitCommand derives from UnitCommandDto, so Include applies the shared Name and
        // Summary rules to this same command alongside the uniqueness check above.
        Include(new UnitCommandValidator(unitOfWorkContext, translate));
    }
}
