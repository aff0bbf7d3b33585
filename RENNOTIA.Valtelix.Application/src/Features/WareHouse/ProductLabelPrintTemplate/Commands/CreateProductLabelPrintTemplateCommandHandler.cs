/*
 * Handles the create-template request sent through MediatR. The handler copies each request field
 * by name into a new template entity, inserts it through the current unit of work's template
 * repository, and wraps the resulting code in the response. It makes no existence or duplicate
 * check of its own before the insert.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IRepositories;
using RENNOTIA.Valtelix.Domain.Entities.Store;
namespace RENNOTIA.Valtelix.Application.Features.WareHouse.ProductLabelPrintTemplate.Commands;

/// <summary>
/// Creates a label print template from the request fields and returns its new Code with a
/// translated success message.
/// </summary>
internal sealed class CreateProductLabelPrintTemplateCommandHandler : IRequestHandler<CreateProductLabelPrintTemplateCommand, BaseCommandResponse<int>>
{
    private readonly IUnitOfWorkContext unitOfWorkContext;
    private readonly ITranslate translate;

    public CreateProductLabelPrintTemplateCommandHandler(IUnitOfWorkContext unitOfWorkContext,
        ITranslate translate)
    {
        this.unitOfWorkContext = unitOfWorkContext;
        this.translate = translate;
    }

    public async Task<BaseCommandResponse<int>> Handle(CreateProductLabelPrintTemplateCommand request, CancellationToken cancellationToken)
    {
        // The unit of work is taken from the context on each call, so the insert runs in whatever
        // unit of work the context gives for this request.
        var unitOfWork = unitOfWorkContext.GetUnitOfWork();
        #region Convert
        // Every argument is passed by name, so changing the order of the constructor's parameters
        // cannot move a request field into the wrong one.
        var entity = new Domain.Entities.Store.ProductLabelPrintTemplate(
            name: request.Name,
            paperWidth: request.PaperWidth,
            marginTop: request.MarginTop,
            marginLeft: request.MarginLeft,
            marginBottom: request.MarginBottom,
            marginRight: request.MarginRight,
            labelWidth: request.LabelWidth,
            labelHeight: request.LabelHeight,
            standardCode: request.StandardCode,
            paperTypeCode: request.PaperTypeCode,
            labelMarginTop: request.LabelMarginTop,
            labelMarginRight: request.LabelMarginRight,
            type: request.Type);
        #endregion
        // entity.Code is read only after InsertAsync, so the response carries the code the insert
        // left on the entity.
        await unitOfWork.ProductLabelPrintTemplateRepository.InsertAsync(entity);

        #region Response
        // The success message is a fixed translated text and does not include the template name.
        return new BaseCommandResponse<int>
        {
            Data = entity.Code,
            Message = translate.GetValue("الگوی چاپ با موفقیت ثبت شد"),
        };
        #endregion
    }
}
