/*
 * Sends a batch of invoices to a tax endpoint, with a validator for the request. The handler
 * routes Direct to the direct service, Taxa to the Taxa service with a decoded memory id, and
 * every other value to the Keysan service. The validator requires a non-empty invoice list and a
 * defined SendType, and checks route credentials only after SendType passes.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using FluentValidation;
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.Contracts.IServices;
using RENNOTIA.Valtelix.Application.DTOs.Sale.TaxPayers;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Responses;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.Sale.TaxPayers.Commands;

public class SendTaxPayersCommand : IRequest<BaseCommandResponse<List<SendInvoiceResultDto>>>
{
    public List<TaxHeader> Invoices { get; set; }

    public string MemoryId { get; set; }
    public string PrivateKey { get; set; }
    public string TaxApi { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TaxSendType SendType { get; set; }
}

public sealed class SendTaxPayersCommandHandler : IRequestHandler<SendTaxPayersCommand, BaseCommandResponse<List<SendInvoiceResultDto>>>
{
    private readonly ITaxDirectService _taxDirectService;
    private readonly ITaxKeysanService _taxKeysanService;
    private readonly ITaxTaxaService _taxTaxaService;
    private readonly ITranslate _translate;

    public SendTaxPayersCommandHandler(ITaxDirectService taxDirectService, ITaxKeysanService taxKeysanService, ITaxTaxaService taxTaxaService, ITranslate translate)
    {
        _taxDirectService = taxDirectService;
        _taxKeysanService = taxKeysanService;
        _taxTaxaService = taxTaxaService;
        _translate = translate;
    }

    public async Task<BaseCommandResponse<List<SendInvoiceResultDto>>> Handle(SendTaxPayersCommand request, CancellationToken cancellationToken)
    {
        var result = new BaseCommandResponse<List<SendInvoiceResultDto>>();
        if (request.SendType == TaxSendType.Direct)
        {
            result = await _taxDirectService.SendAsync(request.Invoices, request.MemoryId, request.PrivateKey, request.TaxApi);
        }
        else
        if (request.SendType == TaxSendType.Taxa)
        {
            // Only this route passes MemoryId through DecodeStringDotNet and sends no private key;
            // the Direct route uses MemoryId as given.
            result = await _taxTaxaService.SendAsync(request.Invoices, request.MemoryId.DecodeStringDotNet(), request.TaxApi, request.UserName, request.Password);
        }
        else
        {
            // Keysan and any other value besides Direct and Taxa land here, so without the
            // IsInEnum rule an undefined numeric SendType would also go through Keysan.
            result = await _taxKeysanService.SendAsync(request.Invoices, request.TaxApi, request.UserName, request.Password);
        }

        return result;
    }
}

public class SendTaxPayersCommandValidator : AbstractValidator<SendTaxPayersCommand>
{
    public SendTaxPayersCommandValidator(ITranslate translate)
    {
        // Each message text is passed to translate.GetValue once, when the validator is
        // constructed, not on every validation.
        RuleFor(t => t.Invoices).NotEmpty().WithMessage(translate.GetValue("لیست اسناد وارد نشده"));
        // Cascade Stop ends the SendType chain at its first failure, and DependentRules runs the
        // credential checks only when IsInEnum passed, so an undefined SendType yields one error
        // instead of a list of credential errors.
        RuleFor(t => t.SendType).Cascade(CascadeMode.Stop).IsInEnum().WithMessage(translate.GetValue("نحوه ارسال صورتحساب معتبر نیست"))
            .DependentRules(() =>
            {
                // The rule targets the whole command so one check can read SendType and add
                // several failures; a Keysan request with all three fields empty gets three
                // messages.
                RuleFor(t => t)
                    .Custom((command, context) =>
                    {
                        // Direct requires MemoryId and PrivateKey, the two credentials the Direct
                        // handler branch sends with the invoices.
                        if (command.SendType == TaxSendType.Direct)
                        {
                            if (command.MemoryId.IsEmpty())
                                context.AddFailure(translate.GetValue("شناسه یکتای حافظه مالیاتی نمی تواند خالی باشد"));

                            if (command.PrivateKey.IsEmpty())
                                context.AddFailure(translate.GetValue("کلید خصوصی نمی تواند خالی باشد"));
                        }
                        else
                        if (command.SendType == TaxSendType.Keysan)
                        {
                            // Keysan requires the service address, user name and password, the
                            // values the Keysan handler branch sends.
                            if (command.TaxApi.IsEmpty())
                                context.AddFailure(translate.GetValue("آدرس وب سرویس نمی تواند خالی باشد"));

                            if (command.UserName.IsEmpty())
                                context.AddFailure(translate.GetValue("کلید دسترسی یا توکن نمی تواند خالی باشد"));

                            if (command.Password.IsEmpty())
                                context.AddFailure(translate.GetValue("کلید خصوصی نمی تواند خالی باشد"));
                        }
                    });
            });
    }
}
