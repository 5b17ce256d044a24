// Stand-in for Microsoft.WindowsCE.Forms (the terminal's .NET Compact Framework library).
// Only InputPanel, the soft keyboard, is used; a desktop has no soft keyboard, so Enabled only
// remembers its value.
namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel
    {
        public bool Enabled { get; set; }
    }
}
