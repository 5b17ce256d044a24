// Stand-in for the PrintCE printing library of the terminal (a wrapper class over the native
// PrintCE.dll). It is a renderer for a printer that this machine does not have: setup succeeds,
// the page keeps its measures and font state, and what is drawn goes nowhere.
// PrintInfo, the enums and the exceptions of the wrapper stay in Structs.cs and
// PrintCE_ExceptionClass.cs.
using System;
using System.Drawing;

namespace WelviVio
{
    public static class Printer { public const int kEpson587 = 14; public const int kEpsonTM88 = 15; }
    public static class PortType { public const int kBluetooth = 9; }
    public static class ColorMode { public const int kColor = 1; }
    public static class Paper { public const int kLetter = 1; }
    public static class Language { public const int kEnglish = 0; }

    public class PrintCE
    {
        public int Language { get; set; }
        public MeasureUnit MeasureUnit { get; set; }
        public bool SilentMode { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public double FontSize { get; set; }
        public bool FontBold { get; set; }
        public double LineWidth { get; set; }
        public Color LineColor { get; set; }
        public Color FillColor { get; set; }
        public double BarcodeHeight { get; set; }

        /// <summary>Width of a 80 mm receipt roll in the current unit.</summary>
        public double PageWidth
        {
            get { return ToUnit(80) - LeftMargin - RightMargin; }
        }

        double ToUnit(double millimeters)
        {
            switch (MeasureUnit)
            {
                case MeasureUnit.kInches: return millimeters / 25.4;
                case MeasureUnit.kCentimeters: return millimeters / 10;
                case MeasureUnit.kPoints: return millimeters / 25.4 * 72;
                case MeasureUnit.kPixels: return millimeters / 25.4 * 203;
                default: return millimeters;
            }
        }

        public void Init(string licenseKey) { FontSize = 10; }
        public void UnInit() { }
        public bool SilentPrintSetup(IntPtr owner, PrintInfo info) { return true; }
        public bool SetupDlg(IntPtr owner) { return true; }
        public void StartDoc() { }
        public void StartPage() { }
        public void EndPage() { }
        public void EndDoc() { }
        public double GetTextHeight(string text) { return ToUnit(FontSize * 25.4 / 72 * 1.2); }
        public void DrawText(string text, double x, double y) { }
        public void DrawAlignedText(string text, double x, double y, TextHorAlign horizontal, TextVertAlign vertical) { }
        public void DrawLine(double x1, double y1, double x2, double y2) { }
        public void DrawRect(double x1, double y1, double x2, double y2) { }
        public void DrawEllipse(double x1, double y1, double x2, double y2) { }
        public bool DrawBitmap(Bitmap bitmap, double x, double y, double scale, double unused, bool keepRatio) { return true; }
        public void DrawCode128(string code, double x, double y, bool showText, int rotation) { }
    }
}
