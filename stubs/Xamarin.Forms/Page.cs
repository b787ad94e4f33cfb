// Xamarin.Forms の代役 (stand-in): 本物の Xamarin.Forms ではない。
// ページ、モーダルのナビゲーション、Application、DependencyService、Device のうちアプリが使うものだけ。
// 画面に出す仕事はプラットフォーム (ホスト) がする。
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms
{
    public interface INavigation
    {
        IReadOnlyList<Page> ModalStack { get; }
        Task PushModalAsync(Page page);
        Task<Page> PopModalAsync();
    }

    /// <summary>モーダルページの積み重ね (アプリ全体で一つ)</summary>
    class ModalNavigation : INavigation
    {
        readonly List<Page> _stack = new List<Page>();

        public IReadOnlyList<Page> ModalStack
        {
            get { return _stack; }
        }

        public Task PushModalAsync(Page page)
        {
            page.Navigation = this;
            _stack.Add(page);
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync()
        {
            var page = _stack.LastOrDefault();
            if (page != null) _stack.Remove(page);
            return Task.FromResult(page);
        }
    }

    public class Page : VisualElement
    {
        public INavigation Navigation { get; internal set; } = new ModalNavigation();

        // 警告ダイアログ: 表示する画面がないので、すぐに閉じられた (キャンセル) ものとする
        public Task DisplayAlert(string title, string message, string cancel)
        {
            return Task.CompletedTask;
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return Task.FromResult(false);
        }
    }

    [ContentProperty("Content")]
    public class ContentPage : Page
    {
        View _content;

        public View Content
        {
            get { return _content; }
            set { _content = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return OneOrNone(_content); }
        }
    }

    public class Application : Element
    {
        public static Application Current { get; set; }

        public Application()
        {
            Current = this;
        }

        public Page MainPage { get; set; }

        /// <summary>保存される設定値 (プラットフォームが保存と復元をする)</summary>
        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        protected virtual void OnStart() { }
        protected virtual void OnSleep() { }
        protected virtual void OnResume() { }

        /// <summary>プラットフォームがアプリの開始を知らせる</summary>
        public void SendStart() { OnStart(); }
    }

    /// <summary>プラットフォームの実装をインターフェースで引く</summary>
    public static class DependencyService
    {
        static readonly Dictionary<Type, Type> _types = new Dictionary<Type, Type>();
        static readonly Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        /// <summary>実装の型を、それが実装するすべてのインターフェースについて登録する</summary>
        public static void Register<T>() where T : class
        {
            foreach (var itf in typeof(T).GetInterfaces())
            {
                _types[itf] = typeof(T);
                _instances.Remove(itf);
            }
        }

        public static T Get<T>() where T : class
        {
            object instance;
            if (!_instances.TryGetValue(typeof(T), out instance))
            {
                Type type;
                if (!_types.TryGetValue(typeof(T), out type)) return null;
                instance = _instances[typeof(T)] = Activator.CreateInstance(type);
            }
            return (T)instance;
        }
    }

    public static class Device
    {
        /// <summary>名前付きのフォントサイズ (Android の既定値)</summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }
    }
}
