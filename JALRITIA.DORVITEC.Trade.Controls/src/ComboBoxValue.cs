/*
 * Pairs a value with the text a combo box shows for it; ToString returns that text, and a null or
 * empty text is stored as empty.
 */
namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class ComboBoxValue<T>
    {
        public string Text { get; private set; }
        public T Value { get; private set; }

        public ComboBoxValue(T value, string text)
        {
            this.Text = string.IsNullOrEmpty(text) ? string.Empty : text;
            this.Value = value;
        }

        public override int GetHashCode()
        {
            return Value == null ? 0 : Value.GetHashCode();
        }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
