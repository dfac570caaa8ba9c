using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer.Tasks;

namespace PrintStation.Tasks
{
    /// <summary>Prints a label format with the copy counts chosen in the print wizard.</summary>
    public class BtTask_Print : PrintLabelFormatTask
    {
        public BtTask_Print(string fileName) : base(fileName)
        {
        }

        /// <summary>Identical copies of each label; 0 keeps the label format's own count.</summary>
        public int IdenticalCopies { get; set; }

        /// <summary>Serialized labels; 0 keeps the label format's own count.</summary>
        public int SerializedCopies { get; set; }

        protected override void OnPrinting(LabelFormat format)
        {
            if (IdenticalCopies > 0)
                format.PrintSetup.IdenticalCopiesOfLabel = IdenticalCopies;
            if (SerializedCopies > 0)
                format.PrintSetup.NumberOfSerializedLabels = SerializedCopies;
        }
    }
}
