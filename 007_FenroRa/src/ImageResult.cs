/*
 * Holds a decoded image together with the IsBeCompass flag that ITheme.ByteToImage returns.
 */
namespace FenroRa
{
    public class ImageResult<T>
    {
        public T Image { get => image; set => image = value; }
        public bool IsBeCompass { get => isBeCompass; set => isBeCompass = value; }
        private T image;
        private bool isBeCompass;
    }
}
