/*
 * Holds one LCD cell's character and whether a decimal point is lit on it.
 */
namespace fx995.NControls
{
	/// <summary>
	/// １桁分のデータ
	/// </summary>
	public class DigitData
    {
        public string Value;
        public bool WithPeriod;

        public DigitData(char text, bool withPeriod)
        {
            Value = text.ToString();
            WithPeriod = withPeriod;
        }
    }
}
