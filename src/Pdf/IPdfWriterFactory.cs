/*
 * Factory contract building a PdfWriter from a PdfWriterOptions value.
 */
namespace Moonlit.Pdf;

public interface IPdfWriterFactory
{
    PdfWriter Create(PdfWriterOptions options);
}
