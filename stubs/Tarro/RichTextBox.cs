// Stand-in for the Tarro highlighting RichTextBox: finds words and paints their background, written from its callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

namespace Tarro.Windows.Forms
{
    /// <summary>
    /// A stretch of text to paint: its start, its length and the background colour.
    /// </summary>
    public class SelectionIndex
    {
        public int Start;
        public int Length;
        public Color Color;

        public SelectionIndex(int p_intStart, int p_intLength, Color p_objColor)
        {
            Start = p_intStart;
            Length = p_intLength;
            Color = p_objColor;
        }
    }

    /// <summary>
    /// A RichTextBox that highlights every occurrence of a word with a background colour.
    /// </summary>
    public class RichTextBox : System.Windows.Forms.RichTextBox
    {
        private const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly bool s_blnMono = Type.GetType("Mono.Runtime") != null;

        // What is painted now: Mono loses the colours when it re-wraps the lines on a resize,
        // so there they are painted again.
        private readonly List<SelectionIndex> m_lstPainted = new List<SelectionIndex>();

        /// <summary>
        /// Background colour of the selected text. Mono's RichTextBox only stores this value, so
        /// there the colour is given to the selected characters in its text document directly.
        /// </summary>
        public new Color SelectionBackColor
        {
            get
            {
                if (!s_blnMono) return base.SelectionBackColor;
                object objDocument = typeof(System.Windows.Forms.TextBoxBase).GetField("document", ANY).GetValue(this);
                object[] arrArgs = { SelectionStart, null, null, 0 };
                objDocument.GetType().GetMethod("CharIndexToLineTag", ANY).Invoke(objDocument, arrArgs);
                Color objColor = arrArgs[2] == null ? Color.Empty : (Color)arrArgs[2].GetType().GetProperty("BackColor", ANY).GetValue(arrArgs[2]);
                return objColor.IsEmpty ? BackColor : objColor;
            }
            set
            {
                base.SelectionBackColor = value;
                if (!s_blnMono || SelectionLength == 0) return;
                object objDocument = typeof(System.Windows.Forms.TextBoxBase).GetField("document", ANY).GetValue(this);
                Type objDocType = objDocument.GetType();
                object objStart = objDocType.GetField("selection_start", ANY).GetValue(objDocument);
                object objEnd = objDocType.GetField("selection_end", ANY).GetValue(objDocument);
                Type objMarker = objStart.GetType();
                Type objSpecified = objDocType.Assembly.GetType("System.Windows.Forms.FormatSpecified");
                objDocType.GetMethod("FormatText", ANY).Invoke(objDocument, new object[] {
                    objMarker.GetField("line", ANY).GetValue(objStart), (int)objMarker.GetField("pos", ANY).GetValue(objStart) + 1,
                    objMarker.GetField("line", ANY).GetValue(objEnd), (int)objMarker.GetField("pos", ANY).GetValue(objEnd) + 1,
                    null, Color.Empty, value, Enum.Parse(objSpecified, "BackColor") });
                Invalidate();
            }
        }

        /// <summary>
        /// Paints each occurrence of p_strWord in p_objColor; with p_blnAddToList each stretch
        /// painted is also added to p_lstFound, so that it can be painted again later.
        /// </summary>
        public void Highlight(string p_strWord, Color p_objColor, bool p_blnMatchCase, bool p_blnWholeWord,
                              ref List<SelectionIndex> p_lstFound, bool p_blnAddToList)
        {
            if (string.IsNullOrEmpty(p_strWord)) return;
            string strText = p_blnMatchCase ? Text : Text.ToLowerInvariant();
            string strWord = p_blnMatchCase ? p_strWord : p_strWord.ToLowerInvariant();
            List<SelectionIndex> lstFound = new List<SelectionIndex>();
            int intPos = strText.IndexOf(strWord);
            while (intPos >= 0)
            {
                if (!p_blnWholeWord || IsWholeWord(strText, intPos, strWord.Length))
                {
                    lstFound.Add(new SelectionIndex(intPos, strWord.Length, p_objColor));
                }
                intPos = strText.IndexOf(strWord, intPos + strWord.Length);
            }
            Highlight(lstFound);
            if (p_blnAddToList)
            {
                if (p_lstFound == null) p_lstFound = new List<SelectionIndex>();
                p_lstFound.AddRange(lstFound);
            }
        }

        /// <summary>
        /// Paints the given stretches, then puts the caret back at the start.
        /// </summary>
        public void Highlight(List<SelectionIndex> p_lstIndexes)
        {
            if (p_lstIndexes == null) return;
            if (!ReferenceEquals(p_lstIndexes, m_lstPainted)) m_lstPainted.AddRange(p_lstIndexes);
            int intLength = TextLength;
            foreach (SelectionIndex objIndex in p_lstIndexes)
            {
                if (objIndex.Start < 0 || objIndex.Start >= intLength) continue;
                Select(objIndex.Start, System.Math.Min(objIndex.Length, intLength - objIndex.Start));
                SelectionBackColor = objIndex.Color;
            }
            Select(0, 0);
        }

        /// <summary>
        /// Gives the whole text the box's own background colour again.
        /// </summary>
        public void ClearBackColor(bool p_blnKeepCaretAtStart)
        {
            int intStart = SelectionStart;
            m_lstPainted.Clear();
            SelectAll();
            SelectionBackColor = BackColor;
            Select(p_blnKeepCaretAtStart ? 0 : intStart, 0);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            m_lstPainted.Clear();
            base.OnTextChanged(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (s_blnMono && m_lstPainted.Count > 0)
            {
                int intStart = SelectionStart, intLength = SelectionLength;
                Highlight(m_lstPainted);
                Select(intStart, intLength);
            }
        }

        public void ScrollToStart()
        {
            Select(0, 0);
            ScrollToCaret();
        }

        private static bool IsWholeWord(string p_strText, int p_intPos, int p_intLength)
        {
            bool blnStart = p_intPos == 0 || !char.IsLetterOrDigit(p_strText[p_intPos - 1]);
            int intEnd = p_intPos + p_intLength;
            bool blnEnd = intEnd >= p_strText.Length || !char.IsLetterOrDigit(p_strText[intEnd]);
            return blnStart && blnEnd;
        }
    }
}
