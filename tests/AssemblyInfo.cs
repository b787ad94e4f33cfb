using Xunit;

// エンジンもアプリも静的な状態 (CalcState, SettingModel, Application.Current) を持つので並列実行しない
[assembly: CollectionBehavior(DisableTestParallelization = true)]
