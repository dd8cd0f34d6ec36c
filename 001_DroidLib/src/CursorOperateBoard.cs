/*
 * Builds a three-by-five grid of editing keys: arrows, selection, clipboard actions, jumps to the
 * start or end, delete, and a return to the Chinese board. Every button casts the platform core
 * handler to Droid_IME_CoreHandler and sends it key codes or editing calls. The 选择 button toggles
 * a held left Shift. The arrows do not touch it, while the other actions call releasShift first,
 * and OnBeRemoved also releases it.
 */
using System;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;
using FenroRa;

namespace DroidLib
{
    public class CursorOperateBoard : SHLayout, IOnViewBeRemoved
    {
        /// <summary>
        /// Static, so one flag is shared by every instance of the board. It records whether a
        /// ShiftLeft key-down was sent without a matching key-up.
        /// </summary>
        static bool isPressingShift;
        public CursorOperateBoard(Context context) : base(context)
        {
            SHButton esc = getButton("Esc", delegate (SHButton o)
            {
                Droid_IME_CoreHandler h0 = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                releasShift();
                h0.inputCode(Keycode.Escape);
            });
            // The arrow handlers leave Shift as it is, so while 选择 is active they move with Shift
            // held.
            SHButton up = getButton(ThemePictureItem.UP_BUTTON, delegate (SHButton o)
            {
                Droid_IME_CoreHandler h = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                h.inputCode(Keycode.DpadUp);
            });
            // Drops any held Shift, then opens the clipboard history board.
            SHButton paste = getButton("剪切板", delegate (SHButton o)
            {
                releasShift();
                Droid_IME_CoreHandler hq = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                hq.showClipBoard();
            });
            SHButton selectAll = getButton("全选", delegate (SHButton o)
            {
                Droid_IME_CoreHandler xxx = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                releasShift();
                xxx.selectAll();
            });
            SHButton cut = getButton("剪切", delegate (SHButton o)
            {
                Droid_IME_CoreHandler xx = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                releasShift();
                xx.cut();
            });
            SHButton left = getButton(ThemePictureItem.PREVIOUS_BUTTON, delegate (SHButton o)
            {
                Droid_IME_CoreHandler x = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                x.inputCode(Keycode.DpadLeft);
            });
            SHButton select = getButton("选择", delegate (SHButton o)
            {
                Droid_IME_CoreHandler h = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                // Each press flips the flag and sends the matching key event, keeping the flag and
                // the key state paired.
                if (isPressingShift)
                {
                    isPressingShift = false;
                    h.pressUpKey(Keycode.ShiftLeft);
                }
                else
                {
                    isPressingShift = true;
                    h.pressDownKey(Keycode.ShiftLeft);
                }
            });
            SHButton right = getButton(ThemePictureItem.NEXT_BUTTON, delegate (SHButton o)
            {
                Droid_IME_CoreHandler x = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                x.inputCode(Keycode.DpadRight);
            });
            SHButton pasteBack = getButton("粘贴", delegate (SHButton o)
            {
                Droid_IME_CoreHandler xxxx = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                releasShift();
                xxxx.paste();
            });
            SHButton copy = getButton("复制", delegate (SHButton o)
            {
                Droid_IME_CoreHandler xxxxx = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                releasShift();
                xxxxx.copy();
            });
            SHButton hom = getButton("至首", delegate (SHButton o)
            {
                Droid_IME_CoreHandler xxxxxx = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                releasShift();
                xxxxxx.cursorGotoStart();
            });
            SHButton down = getButton(ThemePictureItem.DOWN_BUTTON, delegate (SHButton o)
            {
                Droid_IME_CoreHandler x = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                x.inputCode(Keycode.DpadDown);
            });
            SHButton end = getButton("至尾", delegate (SHButton o)
            {
                Droid_IME_CoreHandler xxxxxx = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                releasShift();
                xxxxxx.cursorGotoEnd();
            });
            // Keycode.Del is Android's backspace key.
            SHButton delete = getButton("删除", delegate (SHButton o)
            {
                Droid_IME_CoreHandler x = (Droid_IME_CoreHandler)(CrossIMECoreHandler.Instance.PlatformCoreHandler);
                releasShift();
                x.inputCode(Keycode.Del);
            });
            // Drops any held Shift, then leaves this board for the Chinese board.
            SHButton back = getButton("返回", delegate (SHButton o)
            {
                releasShift();
                CrossIMECoreHandler.Instance.showChineseBoard();
            });
            // Three rows of five cells, laid out by addSHLayoutMatrixAverage; "剪切板" sits above
            // the right arrow.
            ISHLayout[][] maxtrix = new ISHLayout[][]
            {
                new ISHLayout[]{
                    esc, up,paste, selectAll, cut
                }, 
                new ISHLayout[]{
                  left,  select, right,   pasteBack, copy
                },
                new ISHLayout[]{
                hom,down,end,delete,back
                }
            };
            this.addSHLayoutMatrixAverage(maxtrix);
        }
        /// <summary>
        /// Sends the key-up only while the flag is set, so repeated calls send nothing extra.
        /// </summary>
        static void releasShift()
        {
            Droid_IME_CoreHandler x = (Droid_IME_CoreHandler) CrossIMECoreHandler.Instance.PlatformCoreHandler;
            if (isPressingShift)
            {
                isPressingShift = false;
                x.pressUpKey(Keycode.ShiftLeft);
            }
        }
        /// <summary>
        /// Releases a held Shift when the board is removed.
        /// </summary>
        public void OnBeRemoved()
        {
            releasShift();
        }

        /// <summary>
        /// Text button, centred; its action runs through clickInside.
        /// </summary>
        private SHButton getButton(string title,  Action<SHButton> action )
        {
            SHButton f = new SHButton(Context);

            f.Gravity = GravityFlags.Center;
            f.Text = title;
            f.clickInside = action;
            return f;
        }

        /// <summary>
        /// Icon button showing the given theme picture, with no text.
        /// </summary>
        private SHButton getButton(ThemePictureItem item, Action<SHButton> action)
        {
            SHButton f = new SHButton(Context);
            f.IconItem = item;
            f.clickInside = action;
            return f;
        }
    }
}
