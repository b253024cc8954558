/*
 * Opens the notes dialog and writes the edited text back to Note only when the dialog returns
 * true. The raw result is returned so callers can tell a cancel apart.
 */
using Presentation.Tablet;

namespace Presentation.Utilities
{
    public static class UCUtility
    {
        public static bool? MostraNote(ref string Note)
        {
            var wnd = new WndNote { Note = Note };
            var res = wnd.ShowDialog();
            if (res.HasValue && res.Value)
                Note = wnd.Note;
            return res;
        }
    }
}
