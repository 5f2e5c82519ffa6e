// Stand-in for the COM mail converter component: converts an EML file to an HTML page (-c HTML), TIFF page images (-c TIF) or a PDF of the same pages (-c PDF) through MimeKit, System.Drawing and PDFsharp.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace MailConverter
{
    [CoClass(typeof(MailConverterXClass))]
    public interface MailConverterX
    {
        void Convert(string SourceFile, string DestinationFile, string Options);
        string ErrorMessage { get; }
        void Register(string RegName, string RegKey);
    }

    public class MailConverterXClass : MailConverterX
    {
        private string m_errorMessage = "";
        private string m_regName;

        public string ErrorMessage
        {
            get { return m_errorMessage; }
        }

        public void Register(string RegName, string RegKey)
        {
            m_regName = RegName;
        }

        /// <summary>
        /// Options are command-line style: "-c HTML|TIF|PDF", "-sender[:off]", "-rcpt[:off]", "-cc[:off]", "-date[:off]",
        /// "-subject[:off]", "-attach[:off]", "-sattach", "-images[:off]", "-rfcheaders", "-css file", and for PDF the page:
        /// "-ps A4|A3|A5|Letter|Legal", "-po Portrait|Landscape", margins "-mt|-mb|-ml|-mr inches". A failure is
        /// kept in ErrorMessage and raised as a COM error, as the component's HRESULT would be.
        /// </summary>
        public void Convert(string SourceFile, string DestinationFile, string Options)
        {
            m_errorMessage = "";
            try
            {
                ConvertOptions options = ConvertOptions.Parse(Options);
                MimeMessage message = MimeMessage.Load(SourceFile);
                switch (options.Format)
                {
                    case "HTML":
                    case "HTM":
                        File.WriteAllText(DestinationFile, BuildHtml(message, options, DestinationFile), new UTF8Encoding(false));
                        break;
                    case "TIF":
                    case "TIFF":
                        SaveTiff(BuildTextLines(message, options), DestinationFile);
                        break;
                    case "PDF":
                        SavePdf(BuildTextLines(message, options), DestinationFile, options);
                        break;
                    default:
                        throw new NotSupportedException("unsupported output format '" + options.Format + "'");
                }
            }
            catch (Exception ex)
            {
                m_errorMessage = ex.Message;
                throw new COMException(ex.Message, ex);
            }
        }

        private sealed class ConvertOptions
        {
            internal string Format = "";
            internal bool Sender, Receiver, CC, Date, Subject, Attach, SeparateAttach, Images, RfcHeaders;
            internal string Css;
            internal string PaperSize = "A4";
            internal bool Landscape;
            /// <summary>Top, bottom, left and right margins in pixels of 100 dpi (hundredths of an inch): the page's margin
            /// where one is set, plus the converter's own half inch around the text.</summary>
            internal int[] Margins = { Margin, Margin, Margin, Margin };

            internal static ConvertOptions Parse(string text)
            {
                ConvertOptions o = new ConvertOptions();
                o.Sender = o.Receiver = o.CC = o.Date = o.Subject = o.Attach = o.Images = true;
                MatchCollection tokens = Regex.Matches(text ?? "", "\"[^\"]*\"|\\S+");
                for (int i = 0; i < tokens.Count; i++)
                {
                    string token = tokens[i].Value;
                    string name = token.ToLowerInvariant();
                    bool on = !name.EndsWith(":off");
                    if (!on)
                    {
                        name = name.Substring(0, name.Length - 4);
                    }
                    string next = i + 1 < tokens.Count ? tokens[i + 1].Value.Trim('"') : null;
                    switch (name)
                    {
                        case "-c": o.Format = (next ?? "").ToUpperInvariant(); i++; break;
                        case "-css": o.Css = next; i++; break;
                        case "-ps": o.PaperSize = next; i++; break;
                        case "-po": o.Landscape = string.Equals(next, "Landscape", StringComparison.OrdinalIgnoreCase); i++; break;
                        case "-mt": case "-mb": case "-ml": case "-mr":
                            double inches;
                            if (double.TryParse(next, NumberStyles.Float, CultureInfo.InvariantCulture, out inches))
                            {
                                o.Margins[Array.IndexOf(MarginOptions, name)] = Margin + (int)Math.Round(inches * 100);
                            }
                            i++;
                            break;
                        case "-sender": o.Sender = on; break;
                        case "-rcpt": o.Receiver = on; break;
                        case "-cc": o.CC = on; break;
                        case "-date": o.Date = on; break;
                        case "-subject": o.Subject = on; break;
                        case "-attach": o.Attach = on; break;
                        case "-sattach": o.SeparateAttach = on; break;
                        case "-images": o.Images = on; break;
                        case "-rfcheaders": o.RfcHeaders = on; break;
                    }
                }
                return o;
            }
        }

        private static List<KeyValuePair<string, string>> HeaderRows(MimeMessage message, ConvertOptions o)
        {
            List<KeyValuePair<string, string>> rows = new List<KeyValuePair<string, string>>();
            if (o.Sender) rows.Add(new KeyValuePair<string, string>("from", message.From.ToString()));
            if (o.Receiver) rows.Add(new KeyValuePair<string, string>("to", message.To.ToString()));
            if (o.CC && message.Cc.Count > 0) rows.Add(new KeyValuePair<string, string>("cc", message.Cc.ToString()));
            if (o.Date && message.Headers.Contains(HeaderId.Date)) rows.Add(new KeyValuePair<string, string>("date", message.Date.ToString("R")));
            if (o.Subject) rows.Add(new KeyValuePair<string, string>("subject", message.Subject ?? ""));
            return rows;
        }

        private static List<MimeEntity> Attachments(MimeMessage message)
        {
            return message.Attachments.ToList();
        }

        private static string AttachmentName(MimeEntity entity, int index)
        {
            string name = entity is MimePart ? ((MimePart)entity).FileName : entity.ContentDisposition?.FileName;
            if (string.IsNullOrEmpty(name) && entity is MessagePart)
            {
                name = (((MessagePart)entity).Message?.Subject ?? "message") + ".eml";
            }
            return string.IsNullOrEmpty(name) ? "attachment" + index : name;
        }

        private static string Caption(string key)
        {
            switch (key)
            {
                case "from": return "From:";
                case "to": return "To:";
                case "cc": return "Cc:";
                case "date": return "Date:";
                case "subject": return "Subject:";
                default: return "Attachments:";
            }
        }

        private string BuildHtml(MimeMessage message, ConvertOptions o, string destinationFile)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<!DOCTYPE html>\r\n<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n");
            sb.Append("<title>" + WebUtility.HtmlEncode(message.Subject ?? "") + "</title>\r\n");
            if (!string.IsNullOrEmpty(o.Css) && File.Exists(o.Css))
            {
                sb.Append("<style>\r\n" + File.ReadAllText(o.Css) + "\r\n</style>\r\n");
            }
            sb.Append("</head>\r\n<body>\r\n<table id=\"header_table\">\r\n");
            foreach (KeyValuePair<string, string> row in HeaderRows(message, o))
            {
                sb.Append("<tr id=\"" + row.Key + "_row\"><td id=\"" + row.Key + "_caption\"><b>" + Caption(row.Key) + "</b></td><td id=\"" + row.Key + "_text\">" + WebUtility.HtmlEncode(row.Value) + "</td></tr>\r\n");
            }
            List<MimeEntity> attachments = Attachments(message);
            if (o.Attach && attachments.Count > 0)
            {
                List<string> cells = new List<string>();
                string folder = null;
                if (o.SeparateAttach)
                {
                    // Attachments go to a folder named after the page, beside it, and are linked from the page.
                    folder = Path.Combine(Path.GetDirectoryName(destinationFile), Path.GetFileNameWithoutExtension(destinationFile));
                    Directory.CreateDirectory(folder);
                }
                for (int i = 0; i < attachments.Count; i++)
                {
                    string name = AttachmentName(attachments[i], i + 1);
                    if (folder != null)
                    {
                        string safe = string.Join("_", name.Split(Path.GetInvalidFileNameChars()));
                        using (FileStream stream = File.Create(Path.Combine(folder, safe)))
                        {
                            if (attachments[i] is MimePart)
                                ((MimePart)attachments[i]).Content.DecodeTo(stream);
                            else
                                ((MessagePart)attachments[i]).Message.WriteTo(stream);
                        }
                        cells.Add("<a href=\"" + WebUtility.HtmlEncode(Path.GetFileName(folder) + "/" + safe) + "\">" + WebUtility.HtmlEncode(name) + "</a>");
                    }
                    else
                    {
                        cells.Add(WebUtility.HtmlEncode(name));
                    }
                }
                sb.Append("<tr id=\"attach_row\"><td id=\"attach_caption\"><b>Attachments:</b></td><td id=\"attach_text\">" + string.Join(", ", cells) + "</td></tr>\r\n");
            }
            sb.Append("</table>\r\n");
            if (o.RfcHeaders)
            {
                StringBuilder headers = new StringBuilder();
                foreach (Header header in message.Headers)
                {
                    headers.Append(header.Field + ": " + header.Value + "\r\n");
                }
                sb.Append("<pre id=\"rfc_headers\">" + WebUtility.HtmlEncode(headers.ToString()) + "</pre>\r\n");
            }
            sb.Append("<hr>\r\n<div id=\"msg_body\">\r\n");
            if (message.HtmlBody != null)
            {
                string body = message.HtmlBody;
                Match inner = Regex.Match(body, "<body[^>]*>(.*)</body>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (inner.Success)
                {
                    body = inner.Groups[1].Value;
                }
                if (!o.Images)
                {
                    body = Regex.Replace(body, "<img[^>]*>", "", RegexOptions.IgnoreCase);
                }
                sb.Append(body);
            }
            else if (message.TextBody != null)
            {
                sb.Append("<pre style=\"white-space: pre-wrap\">" + WebUtility.HtmlEncode(message.TextBody) + "</pre>");
            }
            sb.Append("\r\n</div>\r\n</body>\r\n</html>\r\n");
            return sb.ToString();
        }

        private static List<string> BuildTextLines(MimeMessage message, ConvertOptions o)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> row in HeaderRows(message, o))
            {
                lines.Add(Caption(row.Key) + " " + row.Value);
            }
            List<MimeEntity> attachments = Attachments(message);
            if (o.Attach && attachments.Count > 0)
            {
                lines.Add("Attachments: " + string.Join(", ", attachments.Select((a, i) => AttachmentName(a, i + 1))));
            }
            if (o.RfcHeaders)
            {
                foreach (Header header in message.Headers)
                {
                    lines.Add(header.Field + ": " + header.Value);
                }
            }
            lines.Add("");
            string body = message.TextBody;
            if (message.HtmlBody != null)
            {
                body = HtmlToText(message.HtmlBody);
            }
            lines.AddRange((body ?? "").Replace("\r\n", "\n").Split('\n'));
            return lines;
        }

        /// <summary>Rows and paragraphs become lines, cells are tab-separated, tags are dropped, entities decoded.</summary>
        private static string HtmlToText(string html)
        {
            string text = Regex.Replace(html, "<(head|style|script)[^>]*>.*?</\\1\\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            text = Regex.Replace(text, "[\r\n]+", " ");
            text = Regex.Replace(text, "<(br|/tr|/p|/div|/h[1-6]|/li)[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "</t[dh]>", "\t", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            text = WebUtility.HtmlDecode(text);
            text = Regex.Replace(text, "[ \t]*\n[ \t]*", "\n");
            text = Regex.Replace(text, "\n{3,}", "\n\n");
            return text.Trim();
        }

        private const int PageWidth = 827, PageHeight = 1169, Margin = 50;
        private static readonly string[] MarginOptions = { "-mt", "-mb", "-ml", "-mr" };

        /// <summary>The paper sizes of XML\PDFPageSetting.xml, portrait, in pixels of 100 dpi (hundredths of an inch).</summary>
        private static readonly Dictionary<string, Size> PaperSizes = new Dictionary<string, Size>(StringComparer.OrdinalIgnoreCase)
        {
            { "A4", new Size(PageWidth, PageHeight) }, { "A3", new Size(1169, 1654) }, { "A5", new Size(583, 827) },
            { "Letter", new Size(850, 1100) }, { "Legal", new Size(850, 1400) },
        };

        /// <summary>Wraps the lines to the text area (100 dpi) in the given font and splits them into pages (one page at least).</summary>
        private static List<List<string>> LayOutPages(List<string> lines, Font font, int textWidth, int textHeight, out float lineHeight)
        {
            lineHeight = font.GetHeight(96f) + 2f;
            List<string> wrapped = new List<string>();
            using (Bitmap measureBitmap = new Bitmap(1, 1))
            using (Graphics measure = Graphics.FromImage(measureBitmap))
            {
                foreach (string line in lines)
                {
                    wrapped.AddRange(Wrap(measure, font, line.Replace("\t", "    "), textWidth));
                }
            }
            int linesPerPage = Math.Max(1, (int)(textHeight / lineHeight));
            List<List<string>> pages = new List<List<string>>();
            for (int start = 0; start == 0 || start < wrapped.Count; start += linesPerPage)
            {
                pages.Add(wrapped.GetRange(start, Math.Min(linesPerPage, wrapped.Count - start)));
            }
            return pages;
        }

        /// <summary>Draws the lines on A4 pages (100 dpi), wrapping long lines, and saves them as one TIFF (a page per frame).</summary>
        private static void SaveTiff(List<string> lines, string destinationFile)
        {
            List<Bitmap> pages = new List<Bitmap>();
            try
            {
                using (Font font = new Font(FontFamily.GenericSansSerif, 10f, GraphicsUnit.Point))
                {
                    float lineHeight;
                    foreach (List<string> pageLines in LayOutPages(lines, font, PageWidth - 2 * Margin, PageHeight - 2 * Margin, out lineHeight))
                    {
                        Bitmap page = new Bitmap(PageWidth, PageHeight, PixelFormat.Format24bppRgb);
                        page.SetResolution(100f, 100f);
                        pages.Add(page);
                        using (Graphics g = Graphics.FromImage(page))
                        {
                            g.Clear(Color.White);
                            for (int i = 0; i < pageLines.Count; i++)
                            {
                                g.DrawString(pageLines[i], font, Brushes.Black, Margin, Margin + i * lineHeight);
                            }
                        }
                    }
                }
                // libgdiplus cannot add TIFF frames, so the pages are written through LibTiff.NET as 8-bit grey, deflated.
                using (BitMiracle.LibTiff.Classic.Tiff tiff = BitMiracle.LibTiff.Classic.Tiff.Open(destinationFile, "w"))
                {
                    if (tiff == null)
                    {
                        throw new IOException("cannot create " + destinationFile);
                    }
                    for (int p = 0; p < pages.Count; p++)
                    {
                        WriteTiffPage(tiff, pages[p], p, pages.Count);
                    }
                }
            }
            finally
            {
                foreach (Bitmap page in pages)
                {
                    page.Dispose();
                }
            }
        }

        /// <summary>
        /// Writes the lines as SaveTiff draws them (100 dpi pixels to points), on the paper and inside the margins of the
        /// options (A4 portrait, the half inch alone, when none are given); Landscape swaps the paper's width and height.
        /// </summary>
        private static void SavePdf(List<string> lines, string destinationFile, ConvertOptions options)
        {
            Size paper = PaperSizes[options.PaperSize];
            if (options.Landscape)
            {
                paper = new Size(paper.Height, paper.Width);
            }
            int[] margins = options.Margins;
            if (GlobalFontSettings.FallbackFontResolver == null)
            {
                GlobalFontSettings.FallbackFontResolver = new PackagedFontResolver();
            }
            const double pointsPerPixel = 72.0 / 100.0;
            using (Font font = new Font(FontFamily.GenericSansSerif, 10f, GraphicsUnit.Point))
            using (PdfDocument document = new PdfDocument())
            {
                float lineHeight;
                XFont pdfFont = new XFont("Sans", 10);
                foreach (List<string> pageLines in LayOutPages(lines, font, paper.Width - margins[2] - margins[3], paper.Height - margins[0] - margins[1], out lineHeight))
                {
                    PdfPage page = document.AddPage();
                    page.Width = XUnit.FromPoint(paper.Width * pointsPerPixel);
                    page.Height = XUnit.FromPoint(paper.Height * pointsPerPixel);
                    using (XGraphics g = XGraphics.FromPdfPage(page))
                    {
                        for (int i = 0; i < pageLines.Count; i++)
                        {
                            g.DrawString(pageLines[i], pdfFont, XBrushes.Black, margins[2] * pointsPerPixel, (margins[0] + i * lineHeight) * pointsPerPixel, XStringFormats.TopLeft);
                        }
                    }
                }
                document.Save(destinationFile);
            }
        }

        /// <summary>Hands PDFsharp the Segoe WP face that its package ships, for any family the system has no font for.</summary>
        private sealed class PackagedFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo("SegoeWP");
            }

            public byte[] GetFont(string faceName)
            {
                return PdfSharp.WPFonts.FontDataHelper.SegoeWP;
            }
        }

        private static void WriteTiffPage(BitMiracle.LibTiff.Classic.Tiff tiff, Bitmap page, int pageNumber, int pageCount)
        {
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.IMAGEWIDTH, page.Width);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.IMAGELENGTH, page.Height);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.BITSPERSAMPLE, 8);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.SAMPLESPERPIXEL, 1);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.PHOTOMETRIC, BitMiracle.LibTiff.Classic.Photometric.MINISBLACK);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.COMPRESSION, BitMiracle.LibTiff.Classic.Compression.DEFLATE);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.PLANARCONFIG, BitMiracle.LibTiff.Classic.PlanarConfig.CONTIG);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.ROWSPERSTRIP, page.Height);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.XRESOLUTION, 100.0);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.YRESOLUTION, 100.0);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.RESOLUTIONUNIT, BitMiracle.LibTiff.Classic.ResUnit.INCH);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.SUBFILETYPE, BitMiracle.LibTiff.Classic.FileType.PAGE);
            tiff.SetField(BitMiracle.LibTiff.Classic.TiffTag.PAGENUMBER, pageNumber, pageCount);
            BitmapData data = page.LockBits(new Rectangle(0, 0, page.Width, page.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            try
            {
                byte[] row = new byte[data.Stride];
                byte[] grey = new byte[page.Width];
                for (int y = 0; y < page.Height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, data.Stride);
                    for (int x = 0; x < page.Width; x++)
                    {
                        grey[x] = (byte)((row[3 * x] * 11 + row[3 * x + 1] * 59 + row[3 * x + 2] * 30) / 100);
                    }
                    tiff.WriteScanline(grey, y);
                }
            }
            finally
            {
                page.UnlockBits(data);
            }
            tiff.WriteDirectory();
        }

        private static IEnumerable<string> Wrap(Graphics g, Font font, string line, int maxWidth)
        {
            if (line.Length == 0 || g.MeasureString(line, font).Width <= maxWidth)
            {
                yield return line;
                yield break;
            }
            string current = "";
            foreach (string word in line.Split(' '))
            {
                string candidate = current.Length == 0 ? word : current + " " + word;
                if (current.Length > 0 && g.MeasureString(candidate, font).Width > maxWidth)
                {
                    yield return current;
                    current = word;
                }
                else
                {
                    current = candidate;
                }
            }
            yield return current;
        }
    }
}
