/*
 * Sends a text string to the native library's DrawStringHook export and returns the text that the
 * call leaves in a shared reply buffer.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace belvito
{
    public class jiekou
    {
        [DllImport("FQ1.dll", CharSet = CharSet.Ansi)]
        static extern void DrawStringHook(string MsgWin, StringBuilder fh);
        /// <summary>
        /// The builder is pre-filled with spaces so that it offers the native call a fixed room to
        /// write its reply into.
        /// </summary>
        StringBuilder replyBuffer = new StringBuilder("                                                                                                                                    ");
        string reply = new string(' ', 512);
        public string diaoyong(string text)
        {
            DrawStringHook(text, replyBuffer);
            reply = replyBuffer.ToString();
            return reply;
        }
    }
}
