// Stand-in for the Itenso RTF library (interpreter + HTML converter): parses and converts through RtfPipe.
using System;

namespace Itenso.Rtf
{
    public interface IRtfDocument
    {
        string RtfText { get; }
    }
}

namespace Itenso.Rtf.Support
{
    public static class RtfInterpreterTool
    {
        public static Itenso.Rtf.IRtfDocument BuildDoc(string rtfText)
        {
            if (rtfText == null)
            {
                throw new ArgumentNullException("rtfText");
            }
            if (!rtfText.TrimStart().StartsWith("{\\rtf", StringComparison.Ordinal))
            {
                throw new FormatException("missing RTF header");
            }
            return new Itenso.Rtf.Interpreter.RtfDocument(rtfText);
        }
    }
}

namespace Itenso.Rtf.Interpreter
{
    internal sealed class RtfDocument : Itenso.Rtf.IRtfDocument
    {
        private readonly string m_rtfText;

        internal RtfDocument(string rtfText)
        {
            m_rtfText = rtfText;
        }

        public string RtfText
        {
            get { return m_rtfText; }
        }
    }
}

namespace Itenso.Rtf.Converter.Html
{
    public enum RtfHtmlConvertScope
    {
        None = 0x00000000,
        Document = 0x00000001,
        Html = 0x00000010,
        Head = 0x00000100,
        Body = 0x00001000,
        Content = 0x00010000,
        All = Document | Html | Head | Body | Content,
    }

    public class RtfHtmlConvertSettings
    {
        public RtfHtmlConvertScope ConvertScope { get; set; }

        public RtfHtmlConvertSettings()
        {
            ConvertScope = RtfHtmlConvertScope.All;
        }
    }

    public class RtfHtmlConverter
    {
        private readonly Itenso.Rtf.IRtfDocument m_document;
        private readonly RtfHtmlConvertSettings m_settings;

        public RtfHtmlConverter(Itenso.Rtf.IRtfDocument rtfDocument, RtfHtmlConvertSettings settings)
        {
            m_document = rtfDocument;
            m_settings = settings;
        }

        /// <summary>RtfPipe gives the content; the wrapper tags the scope asks for are added around it.</summary>
        public string Convert()
        {
            string content = RtfPipe.Rtf.ToHtml(m_document.RtfText);
            RtfHtmlConvertScope scope = m_settings.ConvertScope;
            if ((scope & RtfHtmlConvertScope.Body) != 0)
            {
                content = "<body>" + content + "</body>";
            }
            if ((scope & RtfHtmlConvertScope.Head) != 0)
            {
                content = "<head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\"></head>" + content;
            }
            if ((scope & RtfHtmlConvertScope.Html) != 0)
            {
                content = "<html>" + content + "</html>";
            }
            if ((scope & RtfHtmlConvertScope.Document) != 0)
            {
                content = "<!DOCTYPE html>" + content;
            }
            return content;
        }
    }
}
