namespace fx995.Resources {
    using System.Reflection;
    
    
    /// <summary>
    ///   厳密に型指定されたリソース クラスなどを検索するメソッドを備えた、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションを指定して
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("fx995.Resources.AppResources", typeof(AppResources).GetTypeInfo().Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Backside {
            get {
                return ResourceManager.GetString("Backside", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ShowAllIndicator {
            get {
                return ResourceManager.GetString("ShowAllIndicator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Guide1 {
            get {
                return ResourceManager.GetString("Guide1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Guide2 {
            get {
                return ResourceManager.GetString("Guide2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SettingSectionTitle {
            get {
                return ResourceManager.GetString("SettingSectionTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Vibrate {
            get {
                return ResourceManager.GetString("Vibrate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ScaleEffect {
            get {
                return ResourceManager.GetString("ScaleEffect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DecimalMark {
            get {
                return ResourceManager.GetString("DecimalMark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ExperimentTitle {
            get {
                return ResourceManager.GetString("ExperimentTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SoundEffect {
            get {
                return ResourceManager.GetString("SoundEffect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SoundVolume {
            get {
                return ResourceManager.GetString("SoundVolume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SoundTest {
            get {
                return ResourceManager.GetString("SoundTest", resourceCulture);
            }
        }
    }
}
