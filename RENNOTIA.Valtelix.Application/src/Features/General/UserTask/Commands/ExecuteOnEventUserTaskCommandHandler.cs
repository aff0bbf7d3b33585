/*
 * Runs the active user tasks registered for an event trigger against each row of event data
 * supplied with the request. For each row, a task can send a message, queue a report email or
 * queue auto-print jobs. Handle loads the tasks through the mediator and tests each task's
 * conditions against each row. It then resolves the SMS or email recipient and hands off to a
 * private task method chosen by action type. The condition evaluators compare a field value with
 * the condition operands as dates, amounts or text, and fold the results left to right with And/Or
 * operators. Every outgoing action is itself a mediator command, so this handler only queues work
 * and then returns a success response.
 */
using MediatR;
using RENNOTIA.Valtelix.Application.Contracts.IHelpers;
using RENNOTIA.Valtelix.Application.DTOs.General.UserTask;
using RENNOTIA.Valtelix.Application.Enums;
using RENNOTIA.Valtelix.Application.Features.General.AutoPrint.Queries;
using RENNOTIA.Valtelix.Application.Features.General.EmailCenter.Commands;
using RENNOTIA.Valtelix.Application.Features.General.Sms.Commands;
using RENNOTIA.Valtelix.Application.Features.General.UserTask.Queries;
using RENNOTIA.Valtelix.Application.Features.SmsCenter.SmsTemplate.Queries;
using RENNOTIA.Valtelix.Application.Responses;
using RENNOTIA.Valtelix.Application.Utils;
using Tools = RENNOTIA.Valtelix.Application.Utils.Tools;
using RENNOTIA.Valtelix.Domain.Entities.General;
using RENNOTIA.Valtelix.Domain.Enums.CustomerClub;
using RENNOTIA.Valtelix.Domain.Enums.General;
using Utils;

namespace RENNOTIA.Valtelix.Application.Features.General.UserTask.Commands;

/// <summary>
/// Fans every active task out over every event row supplied with the command, dispatching the
/// matching pairs to the message, report or auto-print paths.
/// </summary>
internal sealed class ExecuteOnEventUserTaskCommandHandler : IRequestHandler<ExecuteOnEventUserTaskCommand, BaseCommandResponse<bool>>
{
    /// <summary>
    /// Translator used only for the success message returned by Handle.
    /// </summary>
    private readonly ITranslate _translate;
    /// <summary>
    /// Mediator through which every query and command in this class is sent; the handler does no
    /// data access itself.
    /// </summary>
    private readonly IMediator _mediator;
    /// <summary>
    /// Supplies the login session id stamped on each queued auto-print record.
    /// </summary>
    private readonly ITokenHelper _tokenHelper;

    public ExecuteOnEventUserTaskCommandHandler(ITranslate translate, IMediator mediator, ITokenHelper tokenHelper)
    {
        _translate = translate;
        _mediator = mediator;
        _tokenHelper = tokenHelper;
    }

    public async Task<BaseCommandResponse<bool>> Handle(ExecuteOnEventUserTaskCommand request, CancellationToken cancellationToken)
    {
        // Tasks are fetched for the request's trigger type, event user and database, then narrowed
        // to active ones; a null result set becomes an empty sequence in the loop below, so
        // nothing runs.
        var userTasks = (await _mediator.Send(new GetAllUserTaskQuery() { TiggerType = request.TriggerType, EventUserCode = request.EventUserCode, Database = request.Database }, cancellationToken)).Data.Result?.Where(x => x.IsActive);

        foreach (var task in userTasks ?? Enumerable.Empty<UserTaskDto>())
        {
            // With no event rows there is nothing to match, so the task is passed over but the
            // command still returns success.
            if (request.RobotModel != null)
            {
                foreach (var model in request.RobotModel)
                {
                    // Each task/row pair is isolated: an exception from condition checks, template
                    // lookup or sending drops only that pair and both loops carry on.
                    try
                    {
                        // model comes from the dictionary rows, so this binds to the dictionary
                        // overload of CheckConditions; an empty condition list passes.
                        if (CheckConditions(task.ConditionsNew.ToList(), model))
                        {
                            // The task's own fixed addresses are the default recipients.
                            string mobileNo = task.DestinationCorrespondentMobile;
                            string email = task.DestinationCorrespondentEmail;

                            // A correspondent code that is missing, unparseable (read as -1) or
                            // zero means the task has no fixed recipient, so the addresses come
                            // from the row's CorrespondentMobileNo and CorrespondentEmail entries
                            // instead. Example: code "" gives -1 and the row values are used; code
                            // "12" keeps the task's addresses.
                            if (task.DestinationCorrespondentCode.ToLong(-1) <= 0)
                            {
                                model.TryGetValue(nameof(Customer.CorrespondentMobileNo), out var mobileNoObject);
                                model.TryGetValue(nameof(Customer.CorrespondentEmail), out var emailObject);

                                mobileNo = mobileNoObject.ToStringEmpty();
                                email = emailObject.ToStringEmpty();
                            }

                            // Without an address for the task's channel the row is skipped for
                            // this task and the loop moves to the next row; these checks run
                            // before the action type is looked at, so they apply to every action
                            // type.
                            if (task.SendType == UserTaskSendType.Sms && mobileNo.IsEmpty())
                                continue;
                            if (task.SendType == UserTaskSendType.Email && email.IsEmpty())
                                continue;

                            // Message sends templated text, Report emails a report, AutoPrint
                            // queues print jobs; any other action type does nothing.
                            if (task.ActionType == UserTaskActionType.Message)
                            {
                                await TaskMessageAsync(task, model, mobileNo, email, request.Database);
                            }
                            else if (task.ActionType == UserTaskActionType.Report)
                            {
                                // The report goes to the resolved email address whatever the
                                // task's SendType is.
                                await TaskReportAsync(task, email, request.Database);
                            }
                            else if (task.ActionType == UserTaskActionType.AutoPrint)
                            {
                                // Auto-print ignores the resolved addresses and reads everything
                                // it needs from the row.
                                await TaskAutoPrintAsync(model, request.EventUserCode);
                            }
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
        }

        // Success is reported whenever the loops finish, including when no task matched or every
        // pair failed.
        return new BaseCommandResponse<bool>()
        {
            Data = true,
            Message = _translate.GetValue("فعالیت با موفقیت اجرا شد")
        };
    }

    /// <summary>
    /// Evaluates older-style conditions against public properties of model, found by reflection on
    /// its runtime type using the condition field's name; an empty list passes. Conditions with an
    /// empty Value, or naming a property the model lacks, are skipped.
    /// </summary>
    private bool CheckConditions(List<UserTaskConditionDto> conditions, object model)
    {
        if (conditions.Count == 0)
            return true;

        bool check = false;

        for (int i = 0; i < conditions.Count; i++)
        {
            UserTaskConditionDto condition = conditions[i];

            if (condition.Value.IsEmpty())
                continue;

            var property = model.GetType().GetProperty(condition.Field.ToString());

            if (property != null)
            {
                var propertyValue = property.GetValue(model);

                bool result = condition.OperatorType switch
                {
                    UserTaskConditionOperatorType.Equal => (propertyValue.ToStringEmpty()?.Contains(condition.Value) ?? false),
                    UserTaskConditionOperatorType.NoEqual => propertyValue.ToStringEmpty() == condition.Value,
                    UserTaskConditionOperatorType.GreaterThan => propertyValue.ToDecimal(0) > condition.Value.ToDecimal(0),
                    UserTaskConditionOperatorType.GreaterThanEqual => propertyValue.ToDecimal(0) < condition.Value.ToDecimal(0),
                    _ => false
                };

                if (i == 0)
                {
                    check = result;
                }
                else if (conditions.Count > i + 1 && conditions[i + 1].LogicalOperatorType != UserTaskConditionLogicalOperatorType.None)
                {
                    check = conditions[i + 1].LogicalOperatorType == UserTaskConditionLogicalOperatorType.And
                        ? check && result
                        : check || result;
                }
            }
        }

        return check;
    }

    /// <summary>
    /// Same evaluation as the dictionary overload below, but the field is read by reflection from a
    /// public property of model's runtime type, and only Equal and the four ordering operators have
    /// cases.
    /// </summary>
    private bool CheckConditions(List<UserTaskConditionNewDto> conditions, object model)
    {
        if (conditions.Count == 0)
            return true;

        bool check = false;

        for (int i = 0; i < conditions.Count; i++)
        {
            UserTaskConditionNewDto condition = conditions[i];

            // اگر فیلد مقدار پیش فرض ندارد از ادامه پردازش صرف نظر می کنیم
            if (condition.OperandValue1.IsEmpty())
                continue;

            // در صورتی که نوع محاسبه بین مقدار فیلد و مقدار پیش فرض باشد باید اولی را ست کنیم
            if (condition.Operator == ConditionOperator.Between && condition.OperandValue2.IsEmpty())
                continue;

            // Lookup is by the exact, case-sensitive property name.
            var property = model.GetType().GetProperty(condition.FieldName);

            // اگر فیلد در مدل ارجاعی وجود ندارد از ادامه پردازش صرف نظر می کنیم
            if (property == null)
                continue;

            var propertyValue = property.GetValue(model);
            bool result = false;

            switch (condition.Operator)
            {
                case ConditionOperator.Equal:
                    // For dates, Equal holds when both sides parse to the same value or when
                    // neither parses, so two empty values compare equal; amounts compare as
                    // decimals with unreadable text taken as 0; any other type compares text.
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue == operand.HasValue && (!factorValue.HasValue || (factorValue.Value == operand.Value));
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) == condition.OperandValue1.ToDecimal(0);
                    else
                        result = propertyValue.ToStringEmpty() == condition.OperandValue1.ToStringEmpty();

                    break;

                // Ordering on dates needs both sides to parse, otherwise false; amounts treat
                // unreadable text as 0, so "abc" > "-1" is true; other field types leave the
                // result false.
                case ConditionOperator.GreaterThan:
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue && operand.HasValue && factorValue.Value > operand.Value;
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) > condition.OperandValue1.ToDecimal(0);

                    break;

                case ConditionOperator.GreaterThanEqual:
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue && operand.HasValue && factorValue.Value >= operand.Value;
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) >= condition.OperandValue1.ToDecimal(0);

                    break;

                case ConditionOperator.LessThan:
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue && operand.HasValue && factorValue.Value < operand.Value;
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) < condition.OperandValue1.ToDecimal(0);

                    break;

                case ConditionOperator.LessThanEqual:
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue && operand.HasValue && factorValue.Value <= operand.Value;
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) <= condition.OperandValue1.ToDecimal(0);

                    break;
            }

            if (i == 0)
            {
                check = result;
            }
            else if (conditions.Count > i + 1)
            {
                check = conditions[i + 1].LogicalOperator == LogicalOperators.And
                        ? check && result
                        : check || result;
            }
        }

        return check;
    }

    /// <summary>
    /// Evaluates new-style conditions against a row of named values; an empty list passes. Each
    /// usable condition yields a result from its field type and operator, and the results fold left
    /// to right.
    /// </summary>
    private bool CheckConditions(List<UserTaskConditionNewDto> conditions, Dictionary<string, object> model)
    {
        if (conditions.Count == 0)
            return true;

        bool check = false;
        // Records whether any condition has produced a result yet; if every condition is skipped,
        // check is never set and the method returns false, unlike an empty list, which returns
        // true.
        bool seeded = false;

        for (int i = 0; i < conditions.Count; i++)
        {
            UserTaskConditionNewDto condition = conditions[i];

            // اگر فیلد مقدار پیش فرض ندارد از ادامه پردازش صرف نظر می کنیم
            if (condition.OperandValue1.IsEmpty())
                continue;

            // در صورتی که نوع محاسبه بین مقدار فیلد و مقدار پیش فرض باشد باید اولی را ست کنیم
            if (condition.Operator == ConditionOperator.Between && condition.OperandValue2.IsEmpty())
                continue;

            // A key missing from the row makes the condition skipped rather than failed.
            if (model.ContainsKey(condition.FieldName).Not())
                continue;

            model.TryGetValue(condition.FieldName, out var propertyValue);
            bool result = false;

            switch (condition.Operator)
            {
                case ConditionOperator.Equal:
                    // Date Equal is true if neither side parses or both parse to the same value;
                    // amount Equal compares decimals with unreadable text as 0; other types
                    // compare text.
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue == operand.HasValue && (!factorValue.HasValue || (factorValue.Value == operand.Value));
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) == condition.OperandValue1.ToDecimal(0);
                    else
                        result = propertyValue.ToStringEmpty() == condition.OperandValue1.ToStringEmpty();

                    break;

                // Ordering on dates needs both sides to parse; on amounts unreadable text counts
                // as 0, e.g. row value "" against "100" under LessThan gives 0 < 100, true; for
                // other field types the result stays false.
                case ConditionOperator.GreaterThan:
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue && operand.HasValue && factorValue.Value > operand.Value;
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) > condition.OperandValue1.ToDecimal(0);

                    break;

                case ConditionOperator.GreaterThanEqual:
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue && operand.HasValue && factorValue.Value >= operand.Value;
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) >= condition.OperandValue1.ToDecimal(0);

                    break;

                case ConditionOperator.LessThan:
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue && operand.HasValue && factorValue.Value < operand.Value;
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) < condition.OperandValue1.ToDecimal(0);

                    break;

                case ConditionOperator.LessThanEqual:
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand = condition.OperandValue1.ToDateTime();

                        result = factorValue.HasValue && operand.HasValue && factorValue.Value <= operand.Value;
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                        result = propertyValue.ToDecimal(0) <= condition.OperandValue1.ToDecimal(0);

                    break;

                // Between is inclusive at both ends: amount 150 with operands "100" and "150"
                // passes; for dates all three values must parse.
                case ConditionOperator.Between:
                    if (condition.FieldType == UserTaskFieldType.TarikhShamsi)
                    {
                        var factorValue = propertyValue.ToDateTime();
                        var operand1 = condition.OperandValue1.ToDateTime();
                        var operand2 = condition.OperandValue2.ToDateTime();

                        result = factorValue.HasValue && operand1.HasValue && operand2.HasValue && factorValue.Value >= operand1.Value && factorValue.Value <= operand2.Value;
                    }
                    else if (condition.FieldType == UserTaskFieldType.Mablagh)
                    {
                        var amount = propertyValue.ToDecimal(0);
                        result = amount >= condition.OperandValue1.ToDecimal(0) && amount <= condition.OperandValue2.ToDecimal(0);
                    }

                    break;
            }

            // The first condition that gets evaluated seeds the result, even when earlier ones
            // were skipped.
            if (!seeded)
            {
                check = result;
                seeded = true;
            }
            else if (conditions.Count > i)
            {
                // Each later result joins using the operator stored on the previous condition in
                // the list, and anything other than And acts as Or. Example: A (And), B (Or), C
                // with results true, false, true gives true && false = false, then false || true =
                // true.
                check = conditions[i - 1].LogicalOperator == LogicalOperators.And
                        ? check && result
                        : check || result;
            }
        }

        return check;
    }

    /// <summary>
    /// Same flow as the dictionary overload below, with placeholders filled from an arbitrary
    /// object.
    /// </summary>
    private async Task TaskMessageAsync(UserTaskDto task, object model, string mobileNo, string email, string database)
    {
        var messagePattern = (await _mediator.Send(new GetSmsTemplateQuery() { Code = task.SmsTemplateCode, Database = database })).Data.Message;

        string message = Tools.ReplaceMessage(messagePattern, model);
        if (message.IsEmpty())
            return;

        DateTime dateTime = DateTime.Now;

        switch (task.TimeType)
        {
            case UserTaskTimeType.Minute:
                dateTime = dateTime.AddMinutes(task.ValueType);
                break;

            case UserTaskTimeType.Hour:
                dateTime = dateTime.AddHours(task.ValueType);
                break;

            case UserTaskTimeType.Day:
                dateTime = dateTime.AddDays(task.ValueType);
                break;
        }

        if (task.SendType == UserTaskSendType.Sms)
            await _mediator.Send(new CreateSmsCommand() { Message = message, MobileNo = mobileNo, ActiveDateLocal = dateTime.GetPersianDate(), ActiveTime = dateTime.GetFullTime(), Database = database });
        else
        {
            var result = await _mediator.Send(new CreateEmailCommand() { EmailAddress = email, ActiveDateLocal = dateTime.GetPersianDate(), ActiveTime = dateTime.GetFullTime(), Message = message, Database = database });
        }
    }

    /// <summary>
    /// Builds the message from the task's template and the row, schedules it by the task's delay
    /// and queues it as an SMS or an email.
    /// </summary>
    private async Task TaskMessageAsync(UserTaskDto task, Dictionary<string, object> model, string mobileNo, string email, string database)
    {
        // The template is looked up in the request's database, and its text is the body for both
        // SMS and email sends.
        var messagePattern = (await _mediator.Send(new GetSmsTemplateQuery() { Code = task.SmsTemplateCode, Database = database })).Data.Message;

        string message = Tools.ReplaceMessage(messagePattern, model);
        // An empty result after placeholder replacement means nothing is queued.
        if (message.IsEmpty())
            return;

        // Send time is now plus ValueType units of TimeType, e.g. Hour with ValueType 2 at 10:15
        // gives 12:15; any other TimeType sends at the current time.
        DateTime dateTime = DateTime.Now;

        switch (task.TimeType)
        {
            case UserTaskTimeType.Minute:
                dateTime = dateTime.AddMinutes(task.ValueType);
                break;

            case UserTaskTimeType.Hour:
                dateTime = dateTime.AddHours(task.ValueType);
                break;

            case UserTaskTimeType.Day:
                dateTime = dateTime.AddDays(task.ValueType);
                break;
        }

        // Any send type other than Sms is queued as email; the send time is passed as a Persian
        // date plus a time of day.
        if (task.SendType == UserTaskSendType.Sms)
            await _mediator.Send(new CreateSmsCommand() { Message = message, MobileNo = mobileNo, ActiveDateLocal = dateTime.GetPersianDate(), ActiveTime = dateTime.GetFullTime(), Database = database });
        else
        {
            await _mediator.Send(new CreateEmailCommand() { EmailAddress = email, ActiveDateLocal = dateTime.GetPersianDate(), ActiveTime = dateTime.GetFullTime(), Message = message, Database = database });
        }
    }

    /// <summary>
    /// Queues an email carrying the report code and parameters, active immediately, with no message
    /// body.
    /// </summary>
    private async Task TaskReportAsync(UserTaskDto task, string email, string database)
    {
        DateTime dateTime = DateTime.Now;

        await _mediator.Send(new CreateEmailCommand() { EmailAddress = email, ActiveDateLocal = dateTime.GetPersianDate(), ActiveTime = dateTime.GetFullTime(), ReportCode = task.ReportCode, ReportParameters = task.ReportParameters, Database = database });
    }

    /// <summary>
    /// Reads the print flags, sale model, hall, serial, fiscal year and stores from the row; absent
    /// keys leave null values.
    /// </summary>
    private async Task TaskAutoPrintAsync(Dictionary<string, object> model, int eventUserCode)
    {
        model.TryGetValue("IsStoreAutoPrint", out var isStoreAutoPrint);
        model.TryGetValue("IsCashDeskAutoPrint", out var isCashDeskAutoPrint);
        model.TryGetValue("IsDeliveryAutoPrint", out var isDeliveryAutoPrint);
        model.TryGetValue("SaleModelCode", out var saleModelCode);
        model.TryGetValue("HallCode", out var hallCode);
        int? printType = null;
        // Only one print type is chosen, with Store first, then CashDesk, then Delivery; if no
        // flag is true, printType stays null and is passed on as null.
        if (isStoreAutoPrint.ToBool(false))
            printType = (int)AutoPrintType.Store;
        else if (isCashDeskAutoPrint.ToBool(false))
            printType = (int)AutoPrintType.CashDesk;
        else if (isDeliveryAutoPrint.ToBool(false))
            printType = (int)AutoPrintType.Delivery;

        model.TryGetValue("Serial", out var factorSerial);
        model.TryGetValue("FiscalYear", out var fiscalYear);
        model.TryGetValue("Stores", out var stores);

        await PrintExecutionFlow(isStoreAutoPrint, isCashDeskAutoPrint, isDeliveryAutoPrint, saleModelCode, hallCode, factorSerial, fiscalYear, stores, printType, eventUserCode);
    }

    /// <summary>
    /// Loads the auto-print settings for printType and queues one print record for each setting and
    /// matching store entry, after filtering the settings by hall, sale model and allowed users.
    /// </summary>
    private async Task PrintExecutionFlow(object isAutoPrintStore, object isAutoPrintCashDesk, object isAutoPrintDelivery, object saleModelCode, object hallCode, object factorSerial, object fiscalYear, object stores, int? printType, int eventUserCode)
    {
        var autoPrints = (await _mediator.Send(new GetAllAutoPrintQuery() { PrintType = printType })).Data;

        // No settings means nothing to queue.
        if (autoPrints.RecordCount == 0)
        {
            return;
        }

        foreach (var autoPrint in autoPrints.Result)
        {
            // Rebuilt from the row's store text for each setting because it is altered below.
            string storeList = stores.ToStringEmpty();

            // A setting with a positive hall or sale model code applies only when the row has the
            // same value; a missing row value becomes -10, which never equals a positive code.
            if (autoPrint.HallCode > 0 && autoPrint.HallCode.ToStringEmpty() != (hallCode ?? -10).ToString() ||
                autoPrint.SaleModelCode > 0 && autoPrint.SaleModelCode.ToStringEmpty() != (saleModelCode ?? -10).ToString())
                continue;

            // A non-empty user list restricts the setting to those users; an empty or null list
            // lets every event user through.
            if (autoPrint != null && autoPrint.Users != null && autoPrint.Users.Any())
            {
                if (autoPrint.Users.Any(x => x == eventUserCode).Not())
                {
                    continue;
                }
            }

            // For Store settings the trailing comma adds an empty entry after the stores, so "3,5"
            // splits into "3", "5" and ""; other types get a single empty entry. Distinct removes
            // repeats.
            if (autoPrint.PrintType == (int)AutoPrintType.Store)
                storeList = storeList + ",";
            else
                storeList = "";

            foreach (var anbar in storeList.Split(",").Distinct())
            {
                // Parameters for the print job, stored as one comma-joined list of name=value
                // pairs.
                var prnRepParams = new List<string>()
                    {
                        "Inst="+factorSerial?.ToString(),
                        "SalMali="+fiscalYear?.ToString(),
                        "Anbar="+anbar.PureNullIf("-1"),
                        "SaleModel="+saleModelCode.ToStringEmpty(),
                        "Hall="+hallCode.ToStringEmpty(),
                    };

                // An empty entry matches a setting without an inventory code, and a store entry
                // matches a setting whose inventory code equals it. Example: stores "3,5" and
                // InventoryCode "5" queue one job, for "5".
                bool check = (anbar.IsEmpty() && autoPrint.InventoryCode.IsEmpty()) || autoPrint.InventoryCode.ToStringEmpty() == anbar;

                if (check)
                {
                    // The record is created with DoneState and ResendCount at 0 and is due three
                    // minutes from now. It carries the current login session and the setting's
                    // printer.
                    var result = await _mediator.Send(new CreateAutoPrintReportsCommand()
                    {
                        Code = -1,
                        CodeAutoPrint = autoPrint.Code.ToInt(0),
                        IdFactor = factorSerial.ToInt(-1),
                        CodeYear = fiscalYear.ToInt(-1),
                        DoneState = 0,
                        RegDateTime = DateTime.Now,
                        ReportParams = prnRepParams.Join(","),
                        ResendCount = 0,
                        SendDateTime = DateTime.Now,
                        DueDateTime = DateTime.Now.AddMinutes(3),
                        SessionId = _tokenHelper.LoginInfo.SessionId,
                        PrinterName = autoPrint.PrinterName,
                        PrintType = printType
                    });
                }
            }
        }
    }
}
