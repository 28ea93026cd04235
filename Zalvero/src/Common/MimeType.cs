/*
 * Standard MIME type strings for common file formats, one constant per format. Unknown holds the
 * generic application/octet-stream type.
 */
namespace Zalvero.Common;

public static class MimeType
{
    public const string Xlsx = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
    public const string Csv = "text/csv";
    public const string Pdf = "application/pdf";
    public const string Zip = "application/zip";
    /// <summary>
    /// Xls is the legacy binary Excel type, distinct from the Open XML Xlsx type above.
    /// </summary>
    public const string Xls = "application/vnd.ms-excel";
    public const string Unknown = "application/octet-stream";
    /// <summary>
    /// Docx is the Open XML word-processing document type.
    /// </summary>
    public const string Docx = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
    public const string Javascript = "text/javascript";
    public const string Json = "application/json";
    public const string Txt = "text/plain";
    public const string GpgKey = "application/pgp-keys";
    public const string Css = "text/css";
    public const string Html = "text/html";
    public const string Png = "image/png";
    public const string Jpeg = "image/jpeg";
    public const string Gif = "image/gif";
}
