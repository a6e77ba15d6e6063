// Stand-in: empty declarations of the namespaces that Enums.cs names in its usings. No type of
// theirs is used, and no registry here serves iTextSharp or PdfiumViewer.
namespace iTextSharp.text
{
}

namespace iTextSharp.text.pdf
{
}

namespace PdfiumViewer
{
}
