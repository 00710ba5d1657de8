/*
 * Declares the abstract surface of a PDF writer: HTML content and a header image go in, and
 * GetBytes returns the document; the header callback receives a WriteHeaderContext to hand over
 * image bytes.
 */
namespace Moonlit.Pdf
{
    public abstract class PdfWriter
    {
        /// <summary>
        /// 获取PDF字节流
        /// </summary>
        public abstract byte[] GetBytes();
        /// <summary>
        /// 向 PDF 中写入 HTML 内容
        /// </summary>
        public abstract void WriteHtml(string html);
        /// <summary>
        /// 设置页头图片
        /// </summary>
        public abstract void WriteHeaderImage(Action<WriteHeaderContext> action);
    }

   public abstract class WriteHeaderContext
    {
        public abstract void WriteImage(byte[] image);
    }
    public class PdfWriterOptions
    {
        /// <summary>
        /// Every margin starts at 20 until a caller changes it.
        /// </summary>
        public PdfWriterOptions()
        {
            MarginTop = 20;
            MarginRight = 20;
            MarginLeft = 20;
            MarginBottom = 20;
        }
        public int MarginTop { get; set; }
        public int MarginRight { get; set; }
        public int MarginBottom { get; set; }
        public int MarginLeft { get; set; }


    }
}
