/*
 * Starts the keyboard on the Android stubs and reads its rendered screen line by line, checking
 * the function bar first and then the five rows of the Chinese swipe board.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// 键盘在 Android 替身上：像系统那样启动 BraraNoInputMethodService，把它的视图摆在手机大小的屏幕底部
    /// </summary>
    public class AndroidTests
    {
        [Fact]
        public void KeyboardStartsWithFunctionBarAndChineseSwipeBoard()
        {
            var screen = Device.Ime().Screen();

            // Each string is one screen row, with keys separated by two spaces.
            Assert.Equal(new[]
            {
                "chinese  english  symbol  smile  commoncontentbutton  emoji  nextkeyboardbutton  logo  down",
                "W  Z  U  I  V  C  S",
                "Q  Yu  A  O  E  Ri  P",
                "J  F  G  H  D  K  L",
                "bihua  T  X  B  N  M  delete",
                "number  ，  space  。  enter"
            }, screen.Split('\n'));
        }
    }
}
