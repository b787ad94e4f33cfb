// スマートフォンの UI スレッドの代わり: アプリの async void の続き (LcdPanel の再表示など) をこのスレッドへ戻し、
// 一つの入力が起こした処理がすべて終わってから次の入力を受ける。
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Example
{
    /// <summary>
    /// Acts as the synchronization context only during Run; Post only queues work, and the queue
    /// runs on the thread that called Run.
    /// </summary>
    public class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        int _running;

        public override void Post(SendOrPostCallback d, object state)
        {
            _queue.Add(() => d(state));
        }

        public override void OperationStarted()
        {
            // Async void methods report their start and completion here, so the count tells Run
            // whether app work is still pending.
            Interlocked.Increment(ref _running);
        }

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref _running);
        }

        /// <summary>action を UI スレッドで実行し、それが始めた非同期の処理が終わるまで続きを実行する</summary>
        public void Run(Action action)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                action();
                while (_running > 0 || _queue.Count > 0)
                {
                    // Take blocks until something is posted, so an operation that stays pending
                    // without posting keeps Run waiting.
                    _queue.Take()();
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
