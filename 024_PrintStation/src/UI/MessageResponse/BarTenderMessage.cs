using Seagull.BarTender.Print;

namespace PrintStation.UI.MessageResponse
{
    /// <summary>One engine message as the message window lists it.</summary>
    public class BarTenderMessage
    {
        public BarTenderMessage(Message message)
        {
            Text = message.Text;
            ID = message.ID;
            Severity = message.Severity;
            Category = message.Category;
        }

        public string Text { get; private set; }
        public int ID { get; private set; }
        public MessageSeverity Severity { get; private set; }
        public string Category { get; private set; }

        /// <summary>Severity, category and number, then the text (the form copied to the clipboard).</summary>
        public override string ToString()
        {
            return string.Format("{0} {1} ({2}):\r\n{3}", Severity, Category, ID, Text);
        }
    }
}
