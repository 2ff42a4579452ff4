/// <summary>
/// Compression helpers for downloaded data; the downloaders import the namespace.
/// </summary>
namespace ZipUtils
{
}
