/*
 * Two process-wide switches, both false until set.
 */
namespace FenroRa
{
    public class SHUserDefaults
    {
        //是否启用滴答声
        public static bool IsOpenTick { get; set; }
        public static bool IsOpenAnimate { get; set; }
    }
}
