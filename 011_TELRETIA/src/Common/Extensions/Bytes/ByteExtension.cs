/*
 * Decodes a whole byte array as UTF-8 text and wraps the result in an already-completed task, so
 * the decoding itself runs synchronously.
 */
namespace TELRETIA.Common.Extensions.Bytes
{
    using System.Text;
    using System.Linq;
    using System.Threading.Tasks;

    public static class ByteExtension
    {
        public static async Task<string> FromBufferAsync(this byte[] buffer)
        {
            return await Task.FromResult(Encoding.UTF8.GetString(buffer, 0, buffer.Count()));
        }
    }
}
