// Page script of the data entry page: printer choice, print button, preview and messages.
function getElement(id) { return document.getElementById(id); }

function OnPageLoad() {
    if (typeof hfPrintButtonPressedId != "undefined") getElement(hfPrintButtonPressedId).value = "false";
    if (typeof hfPDFRedirectURLId != "undefined" && getElement(hfPDFRedirectURLId).value != "")
        window.open(getElement(hfPDFRedirectURLId).value);
    if (typeof OnPageRun == "function") OnPageRun();
}

function OnPrintButton() {
    getElement(hfPrintButtonPressedId).value = "true";
    return true;
}

function OnPrinterChange(value, canClientPrint, initial) {
    if (typeof _printOptionsControlPanelId == "undefined") return;
    var port = value.split("\n").length > 2 && value.split("\n")[2] == "port";
    getElement(_printOptionsControlPanelId).style.display = port ? "" : "none";
}

function OnShowHideTcpPanel(list) { }
function OnGetClientPorts(newTcpText, selectedPort, tcp, com, lpt) { }
function OnGetClientPrinters(clientPrintingEnabled) { }
function OnPrinterQueueChange() { }

function OnNotifyServerPrint(printer) { window.status = PrintSpooled + " " + printer; }

function OnCheckMinimums(message, controlName) {
    alert(message);
    var control = document.getElementsByName(controlName)[0];
    if (control) control.focus();
}

function OnMinimizePreview() {
    var img = getElement(imgPreviewId);
    var hide = img.style.display != "none";
    img.style.display = hide ? "none" : "";
    getElement(btnMinId).value = hide ? ShowPreview : MinimizePreview;
}

function FlashPreview() { var img = getElement(imgPreviewId); img.src = img.src.split("?")[0] + "?" + new Date().getTime(); }
