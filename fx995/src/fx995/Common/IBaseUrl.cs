namespace fx995.Common
{
    public interface IBaseUrl
    {
        /// <summary>
        /// assetsを取得するためのベースURLを返す
        /// </summary>
        /// <returns></returns>
        string Get();
    }
}
