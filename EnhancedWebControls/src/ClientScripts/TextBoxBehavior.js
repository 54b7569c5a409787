// Client behaviour of EnhancedTextBox (and EnhancedCalendar, which passes its text box element
// rather than "this"). EnhancedTextBox writes the calls into the field's onfocus, onblur,
// onkeydown and onkeyup attributes.

// Sets the class of the field and of the label on its left: the active classes on focus, the
// normal or error classes on blur.
function ChangeField(field, fieldClass, labelId, labelClass) {
    field.className = fieldClass;
    document.getElementById(labelId).className = labelClass;
}

// On blur: an empty field shows the message, in the empty class.
function ShowEmptyMessage(field, message, emptyClass) {
    if (field.value == "" || field.value == message) {
        field.value = message;
        field.className = emptyClass;
    }
}

// On focus: a field that shows the message is emptied for typing, in the active class.
function HideEmptyMessage(field, message, activeClass) {
    if (field.value == message) {
        field.value = "";
        field.className = activeClass;
    }
}

// Shapes up to ten digits as (###) ###-####, adding each separator once a digit follows it.
function ShapePhone(digits) {
    if (digits.length == 0)
        return "";
    var shaped = "(" + digits.substring(0, 3);
    if (digits.length > 3)
        shaped += ") " + digits.substring(3, 6);
    if (digits.length > 6)
        shaped += "-" + digits.substring(6, 10);
    return shaped;
}

// On keydown in PhoneMode: editing, navigation and shortcut keys pass; a digit typed at the end
// of the entry is added in shape (at most ten); other characters are blocked.
function FormatPhone(field, event) {
    var key = event.key;
    if (event.ctrlKey || event.altKey || event.metaKey || key.length != 1)
        return true;
    if (key < "0" || key > "9")
        return false;

    if (field.selectionStart != field.value.length || field.selectionEnd != field.value.length)
        return true;

    var digits = field.value.replace(/\D/g, "");
    if (digits.length < 10)
        field.value = ShapePhone(digits + key);
    return false;
}

// On blur in PhoneMode: a ten-digit entry gets the (###) ###-#### shape.
function BlurPhone(field) {
    var digits = field.value.replace(/\D/g, "");
    if (digits.length == 10)
        field.value = ShapePhone(digits);
}

// On keyup in the OnKeyUp AutoPostBackMode: once delayMs pass without another key in the field,
// posts the field back, unless it holds only the empty message or the text last posted (or
// rendered, the empty message counting as no text), as after Tab, arrow, Shift, Home or End.
function RaiseOnKeyUpEvent(field, emptyMessage, delayMs) {
    if (field.ewcKeyUpTimer)
        clearTimeout(field.ewcKeyUpTimer);
    field.ewcKeyUpTimer = setTimeout(function () {
        field.ewcKeyUpTimer = null;
        if (emptyMessage != null && field.value == emptyMessage)
            return;
        var posted = field.ewcPostedValue != null ? field.ewcPostedValue : field.defaultValue;
        if (field.value == (posted == emptyMessage ? "" : posted))
            return;
        field.ewcPostedValue = field.value;
        __doPostBack(field.name, "");
    }, delayMs);
}
