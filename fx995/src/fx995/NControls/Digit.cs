/*
 * Draws one character cell as filled segment shapes plus an optional decimal mark, using NGraphics
 * on an NControlView. SetText looks its string up in a static table of DigitSwitch patterns, falls
 * back to the "@" pattern for unknown strings, stores the decimal flag in Seg8 and requests a
 * redraw. DrawSelf, registered as the drawing function, joins the path data of every lit segment
 * into one filled path. It scales that path and the decimal mark from a 290 by 462.88 design box
 * into the control's bounds, and draws the mark only when Seg8 is set.
 */
using System;
using System.Collections.Generic;

using NControl.Abstractions;
using Xamarin.Forms;
using NGraphics;

using Color = Xamarin.Forms.Color;
using Point = NGraphics.Point;
using Element = NGraphics.Element;

namespace fx995.NControls
{
    public class Digit : NControlView
    {
        /// <summary>
        /// Pattern currently shown; DrawSelf reads it on each render and SetText replaces it.
        /// </summary>
        DigitSwitch _ds;

        public Digit()
        {
            // Registers DrawSelf, so every render draws whatever pattern _ds holds at that moment.
            DrawingFunction = DrawSelf;

            // Initial pattern until the first SetText; its last argument sets Seg8, so the decimal
            // mark is drawn from the start.
            _ds = new DigitSwitch(true, true, true, true, true, false, true, true);
        }
        
        /// <summary>
        /// Keys must be lowercase, because SetText lowercases the incoming value before the lookup;
        /// for example "A" finds the "a" entry. The empty string, a space and "+" all map to every
        /// segment off. Being static, the table is shared by all Digit instances.
        /// </summary>
        static Dictionary<string, DigitSwitch> _segDic = new Dictionary<string, DigitSwitch>
        {
            { "", new DigitSwitch(false, false, false, false, false, false, false, false) },
            { " ", new DigitSwitch(false, false, false, false, false, false, false, false) },
            { "+", new DigitSwitch(false, false, false, false, false, false, false, false) },
            { "0", new DigitSwitch(true, true, true, false, true, true, true, false) },
            { "1", new DigitSwitch(false, false, false, false, false, true, true, false) },
            { "2", new DigitSwitch(false, true, true, true, true, true, false, false) },
            { "3", new DigitSwitch(false, false, true, true, true, true, true, false) },
            { "4", new DigitSwitch(true, false, false, true, false, true, true, false) },
            { "5", new DigitSwitch(true, false, true, true, true, false, true, false) },
            { "6", new DigitSwitch(true, true, true, true, true, false, true, false) },
            { "7", new DigitSwitch(true, false, true, false, false, true, true, false) },
            { "8", new DigitSwitch(true, true, true, true, true, true, true, false) },
            { "9", new DigitSwitch(true, false, true, true, true, true, true, false) },
            { "a", new DigitSwitch(true, true, true, true, false, true, true, false) },
            { "b", new DigitSwitch(true, true, false, true, true, false, true, false) },
            { "c", new DigitSwitch(true, true, true, false, true, false, false, false) },
            { "d", new DigitSwitch(false, true, false, true, true, true, true, false) },
            { "e", new DigitSwitch(true, true, true, true, true, false, false, false) },
            { "f", new DigitSwitch(true, true, true, true, false, false, false, false) },
            { "-", new DigitSwitch(false, false, false, true, false, false, false, false) },
            { "(", new DigitSwitch(true, true, true, false, true, false, false, false) },
            { "'", new DigitSwitch(true, false, true, true, false, true, false, false) },
            { "/", new DigitSwitch(false, false, false, false, true, false, true, false) },
            { "@", new DigitSwitch(false, false, true, true, true, false, false, false) },
        };
        
        public void SetText(DigitData val)
        {
            DigitSwitch dsTemp;
            // A string with no entry, such as a multi-character value, gets the "@" pattern
            // instead of an exception; a null Value would throw from ToLower.
            if (!_segDic.TryGetValue(val.Value.ToLower(), out dsTemp))
            {
                dsTemp = _segDic["@"];
            }

            _ds = dsTemp;

            // DigitSwitch is a struct, so _ds holds a copy and setting Seg8 here leaves the shared
            // table entry unchanged; otherwise one digit's decimal flag would carry over to every
            // later digit showing the same character.
            _ds.Seg8 = val.WithPeriod;

            // Requests a redraw so DrawSelf runs with the new pattern.
            Invalidate();
        }
        
        // Seg3
        static IEnumerable<PathOp> CreateTop = new PathOp[]{
            new MoveTo(new Point(224.49759, 8.19738)),
            new CurveTo(new Point(216.61124, 3.015701), new Point(207.1655, 0.000000), new Point(197.013, 0.000000)),
            new LineTo(new Point(97.33237, 0.000000)),
            new CurveTo(new Point(82.15237, 0.000000), new Point(69.61282, 7.15567), new Point(60.81485, 17.944816)),
            new LineTo(new Point(113.15067, 48.160919)),
            new LineTo(new Point(184.53409, 48.160919)),
            new LineTo(new Point(224.49759, 8.19738)),
            new ClosePath(), };

        // Seg1
        static IEnumerable<PathOp> CreateLeftTop = new PathOp[]{
            new MoveTo(new Point(43.70584, 202.422744)),
            new LineTo(new Point(84.04489, 174.176714)),
            new LineTo(new Point(100.90869, 54.185804)),
            new LineTo(new Point(54.52896, 27.40847)),
            new CurveTo(new Point(50.85156, 34.269064), new Point(48.39139, 41.93872), new Point(47.33179, 49.834094)),
            new LineTo(new Point(32.46234, 167.049394)),
            new CurveTo(new Point(32.46234, 167.049984), new Point(31.15006, 177.421864), new Point(33.61624, 185.229184)),
            new CurveTo(new Point(36.08234, 193.036664), new Point(43.70584, 202.422744), new Point(43.70584, 202.422744)),
            new ClosePath(), };

        // Seg6
        static IEnumerable<PathOp> CreateRightTop = new PathOp[]{
            new MoveTo(new Point(230.47282, 164.200564)),
            new LineTo(new Point(246.98582, 48.158384)),
            new CurveTo(new Point(246.56625, 35.50531), new Point(241.41617, 24.048334), new Point(233.24194, 15.488151)),
            new LineTo(new Point(191.29452, 57.435454)),
            new LineTo(new Point(174.21359, 178.972224)),
            new LineTo(new Point(207.68655, 205.124184)),
            new CurveTo(new Point(207.68655, 205.124184), new Point(215.3399, 198.349964), new Point(222.41034, 188.341174)),
            new CurveTo(new Point(229.48062, 178.330754), new Point(230.47282, 164.200564), new Point(230.47282, 164.200564)),
            new ClosePath(), };

        // Seg7
        static IEnumerable<PathOp> CreateRightBottom = new PathOp[]{
            new MoveTo(new Point(165.0911, 240.613784)),
            new LineTo(new Point(145.6965, 378.616444)),
            new LineTo(new Point(173.36328, 426.535754)),
            new CurveTo(new Point(184.17572, 419.9989440), new Point(192.91892, 410.2468840), new Point(197.31492, 398.321884)),
            new LineTo(new Point(216.71524, 257.4115440)),
            new CurveTo(new Point(216.71494, 257.4115440), new Point(219.68642, 243.705734), new Point(215.676, 234.0390440)),
            new CurveTo(new Point(211.66692, 224.371754), new Point(206.50797, 218.5924240), new Point(206.50797, 218.5924240)),
            new ClosePath(), };

        // Seg4
        static IEnumerable<PathOp> CreateCenter = new PathOp[]{
            new MoveTo(new Point(196.72782, 210.950974)),
            new LineTo(new Point(163.05592, 184.643604)),
            new LineTo(new Point(88.86545, 184.643604)),
            new LineTo(new Point(53.04916, 209.722484)),
            new LineTo(new Point(84.44275, 234.249924)),
            new LineTo(new Point(152.90891, 234.249924)),
            new LineTo(new Point(196.72782, 210.950974)),
            new ClosePath(), };

        // Seg2
        static IEnumerable<PathOp> CreateLeftBottom = new PathOp[]{
            new MoveTo(new Point(55.42832, 377.798934)),
            new LineTo(new Point(74.65524, 240.991924)),
            new LineTo(new Point(43.33652, 216.523184)),
            new LineTo(new Point(43.33652, 216.523234)),
            new CurveTo(new Point(43.33652, 216.523234), new Point(34.55359, 224.411424), new Point(27.95984, 231.947924)),
            new CurveTo(new Point(21.3678, 239.484264), new Point(19.87912, 250.846324), new Point(19.87912, 250.846324)),
            new LineTo(new Point(0.29144, 387.539444)),
            new CurveTo(new Point(0.04309, 390.351284), new Point(0.000000, 393.096544), new Point(0.15302, 395.758884)),
            new ClosePath(), };

        // Seg5
        static IEnumerable<PathOp> CreateBottom = new PathOp[]{
            new MoveTo(new Point(2.10995, 407.045214)),
            new CurveTo(new Point(7.24161, 424.082044), new Point(21.73145, 435.613484), new Point(42.22412, 435.613484)),
            new LineTo(new Point(141.23886, 435.613484)),
            new CurveTo(new Point(148.71262, 435.613484), new Point(156.17042, 434.177354), new Point(163.14722, 431.518054)),
            new LineTo(new Point(136.8718, 386.007764)),
            new LineTo(new Point(66.85666, 386.007764)),
            new LineTo(new Point(2.10995, 407.045214)),
            new ClosePath(), };

        /// <summary>
        /// Each segment flag maps to one static path: Seg1 left top, Seg2 left bottom, Seg3 top,
        /// Seg4 center, Seg5 bottom, Seg6 right top, Seg7 right bottom. For "1" only Seg6 and Seg7
        /// are set, so the list gets CreateRightTop and CreateRightBottom.
        /// </summary>
        void DrawSelf(ICanvas canvas, Rect rect)
        {
            var baseColor = Color.FromHex("#1c3847");
            // The Xamarin.Forms color is converted channel by channel into an NGraphics brush,
            // which fills both the segments and the decimal mark.
            var onBrush = new SolidBrush(NGraphics.Color.FromRGB(baseColor.R, baseColor.G, baseColor.B, baseColor.A));

            // Every segment array starts with MoveTo and ends with ClosePath, so appending them
            // yields separate closed subpaths within one path; for blank characters the list stays
            // empty.
            List<PathOp> lstPath = new List<PathOp>();

            if (_ds.Seg1)
            {
                lstPath.AddRange(Digit.CreateLeftTop);
            }
            if (_ds.Seg2)
            {
                lstPath.AddRange(Digit.CreateLeftBottom);
            }
            if (_ds.Seg3)
            {
                lstPath.AddRange(Digit.CreateTop);
            }
            if (_ds.Seg4)
            {
                lstPath.AddRange(Digit.CreateCenter);
            }
            if (_ds.Seg5)
            {
                lstPath.AddRange(Digit.CreateBottom);
            }
            if (_ds.Seg6)
            {
                lstPath.AddRange(Digit.CreateRightTop);
            }
            if (_ds.Seg7)
            {
                lstPath.AddRange(Digit.CreateRightBottom);
            }

            // A null pen means the shapes are only filled, not outlined.
            var display = new Path(lstPath, null, onBrush);
            // The mark is built on every draw, even when Seg8 is off, so the decimal setting is
            // read fresh each time.
            var period = CreateDecimalMark(onBrush);

            // Size of the design coordinate space shared by all path data: the comma reaches down
            // to y 462.88, and the period's right edge lies at 231.67 + 25.51 = 257.19, inside the
            // 290 width.
            var realWidth = 290d;
            var realHeight = 462.880308;
            // Maps the design box into the control's rect while keeping its aspect ratio; the
            // segments and the mark share this one transform so the mark stays aligned with the
            // digit.
            var transform = Transform.AspectFillRect(new Rect(0, 0, realWidth, realHeight), rect);
            var transdisplay = display.TransformGeometry(transform);
            var transperiod = period.TransformGeometry(transform);

            transdisplay.Draw(canvas);
            // The mark appears only when the last SetText received WithPeriod true, or with the
            // constructor's initial pattern.
            if (_ds.Seg8)
            {
                transperiod.Draw(canvas);
            }
        }
        
        // ここで小数点のロジック
        Element CreateDecimalMark(Brush brush)
        {
            // Reads the static setting on every draw, so a change to it shows on each digit's next
            // redraw.
            return Models.SettingModel.IsDecimalMarkPeriod ? CreatePeriod(brush) : CreateComma(brush);
        }
        Element CreatePeriod(Brush brush)
        {
            // Center and radius are in design units; the ellipse takes its top-left corner and
            // diameter, here (206.16, 411.86) and 51.02.
            var cx = 231.67416;
            var cy = 437.368454;
            var r = 25.511854;
            
            var ret = new Ellipse(new Point(cx-r, cy-r), r*2);
            ret.Brush = brush;
            return ret;
        }
        Element CreateComma(Brush brush)
        {
            // Comma outline in design units, filled with the same brush and drawn with no pen.
            return new Path(new PathOp[]{
                new MoveTo(new Point(206.1623, 462.880284)),
                new CurveTo(new Point(206.1623, 462.88028400), new Point(249.58656, 432.6644840), new Point(249.71365, 432.537384)),
                new CurveTo(new Point(259.6767, 422.5743840), new Point(259.6767, 406.421244), new Point(249.71365, 396.458284)),
                new CurveTo(new Point(239.7507, 386.495244), new Point(223.5975, 386.495244), new Point(213.63454, 396.458284)),
                new CurveTo(new Point(209.57624, 400.5165540), new Point(207.17103, 405.6019240), new Point(206.4189, 410.877654)),
                new ClosePath(), },
            null, brush);
        }
    }
    
    /// <summary>
    /// Value type holding the on/off state of seven segments and the decimal mark; copies are
    /// independent, which SetText relies on.
    /// </summary>
    public struct DigitSwitch
    {
        public bool Seg1;
        public bool Seg2;
        public bool Seg3;
        public bool Seg4;
        public bool Seg5;
        public bool Seg6;
        public bool Seg7;
        /// <summary>
        /// Decimal-mark flag, set in SetText from DigitData.WithPeriod rather than from the table.
        /// </summary>
        public bool Seg8;
        
        public DigitSwitch(bool seg1, bool seg2, bool seg3, bool seg4, bool seg5, bool seg6, bool seg7, bool seg8)
        {
            Seg1 = seg1;
            Seg2 = seg2;
            Seg3 = seg3;
            Seg4 = seg4;
            Seg5 = seg5;
            Seg6 = seg6;
            Seg7 = seg7;
            Seg8 = seg8;
        }
    }
}
