// IBaseUrl の実装: アプリの assets の代わりに、この例のファイルがあるフォルダーの URL を返す。
using System;
using fx995.Common;

namespace Example
{
    public class BaseUrl : IBaseUrl
    {
        public string Get()
        {
            return new Uri(AppContext.BaseDirectory).AbsoluteUri;
        }
    }
}
