using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

namespace PrintStation.Tasks
{
    /// <summary>Points the documents open in the engine at the printer chosen in the print wizard.</summary>
    public class BtTask_SetPrinter : Task
    {
        private readonly string _printerName;

        public BtTask_SetPrinter(string printerName)
        {
            _printerName = printerName;
        }

        protected override bool OnRun()
        {
            foreach (LabelFormatDocument document in Engine.Documents)
                document.PrintSetup.PrinterName = _printerName;

            return base.OnRun();
        }
    }
}
