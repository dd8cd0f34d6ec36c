/*
 * A process-wide singleton, created on first access to Instance. It holds numeric sound IDs and a
 * button scale rate, with entry points for playing a sound and animating a button.
 */
using Android.Views;
using Android.Media;
using Android.Content;

namespace DroidLib
{
    class SHBehavior
    {
        static SHBehavior behavior;

        /// <summary>
        /// Numeric sound identifiers handed to playSound.
        /// </summary>
        public const uint KEY_SOUND = 1123;
        public const uint DELETE_SOUND = 1155;
        public const uint OPERATE_SOUND = 1156;
        public const uint SLIP_SOUND = 1306;
        public const uint FUNCTION_SOUND = 1156;

        public const float SCALE_RATE = 1.3f;

        public static SHBehavior Instance
        {
            get
            {
                if (behavior == null)
                {
                    behavior = new SHBehavior();
                }
                return behavior;
            }
        }
        public void playSound(uint id)
        {
        }

        public void animate(SHButton button, float scale)
        {
        }

        private void BringSubviewToFront(View view)
        {
        }
    }
}
