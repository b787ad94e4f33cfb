namespace fx995.Common
{
  public interface IFont
  {
    /// <summary>
    /// フォントを取得する
    /// </summary>
    /// <returns>獲得した フォント(Android) UIFont(iOS)</returns>
    object GetTypefaceRegular();
    /// <summary>
    /// Returns the same platform-specific type as GetTypefaceRegular.
    /// </summary>
    object GetTypefaceItalic();
    double Dp2Px(double dp);

  }
}
