// Browser print client glue (ActiveX): no print client runs in this browser, so client printing reports it.
function OnDoClientPrint(portOrPrinter, kind, printer, queue) { alert(Error_WebClient); }
