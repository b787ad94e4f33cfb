// NControl の代役 (stand-in): 本物の NControl ではない。
// NGraphics で自分を描く ContentView。描画 (Draw) とタッチ (Touches…) はプラットフォームのレンダラーが呼ぶ。
using System;
using System.Collections.Generic;
using NGraphics;
using Xamarin.Forms;

namespace NControl.Abstractions
{
    public class NControlView : ContentView
    {
        public Action<ICanvas, Rect> DrawingFunction { get; set; }

        public virtual void Draw(ICanvas canvas, Rect rect)
        {
            DrawingFunction?.Invoke(canvas, rect);
        }

        /// <summary>再描画の要求: 描く画面がないので何もしない</summary>
        public void Invalidate()
        {
        }

        public virtual bool TouchesBegan(IEnumerable<NGraphics.Point> points)
        {
            return false;
        }

        public virtual bool TouchesEnded(IEnumerable<NGraphics.Point> points)
        {
            return false;
        }

        public virtual bool TouchesCancelled(IEnumerable<NGraphics.Point> points)
        {
            return false;
        }
    }
}
