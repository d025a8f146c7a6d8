// LS.Enums' values the pages' scripts compare with: the helpdesk custom field types (CustomFieldType) and the ticket
// history type of an applied dispatcher rule (HistoryType).
var customFieldTypes = {
    Textbox: 0,
    Textarea: 1,
    Date: 2,
    Checkbox: 3,
    Combobox: 4,
    Radiobuttons: 5,
    Hyperlink: 6,
    Currency: 7,
    Numeric: 8,
    Time: 9,
    ColorCombobox: 10,
    DateTime: 11,
    MultiSelect: 12
};

var historyType = {
    DispatcherRuleApplied: 19
};
