namespace Seagull.BtSystem.UI
{
    /// <summary>A combo box entry: the text shown and the value it stands for.</summary>
    public class ComboBoxItem<T>
    {
        public ComboBoxItem(string text, T itemValue)
        {
            Text = text;
            ItemValue = itemValue;
        }

        public string Text { get; private set; }
        public T ItemValue { get; private set; }

        public override string ToString() { return Text; }
    }
}
