// Admin page script: tabs, numeric checks and the compatible model lists.
function SwitchTab(num) {
    document.getElementById(hfTabNumId).value = num;
    SubmitForm();
}
function SubmitForm() { document.getElementById(formId).submit(); }
function HideTextBoxes() { }
function UpdateClientPrintControlVisibility() { }
function IsNumericOnChangeMax(box, max) {
    var n = parseInt(box.value, 10);
    if (isNaN(n) || n < 1 || n > max) { alert("Enter a number from 1 to " + max + "."); box.focus(); }
}
function OnSelectAvailableModel(box, model, allowId, neverId) { }
