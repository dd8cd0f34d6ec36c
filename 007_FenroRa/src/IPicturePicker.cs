/*
 * Contract that asynchronously yields the chosen image as a readable Stream.
 */
using System.IO;
using System.Threading.Tasks;

namespace FenroRa
{
    public interface IPicturePicker
    {
        Task<Stream> GetImageStreamAsync();
    }
}
