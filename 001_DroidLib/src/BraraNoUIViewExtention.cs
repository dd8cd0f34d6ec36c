/*
 * Builds button layouts from string tables. Each string gets a fresh button from the factory
 * delegate and receives its text through setContent. The buttons are then handed to an SHLayout
 * placement call that shares space out evenly. toLine produces one horizontal line, toGrid builds
 * a new layout holding a matrix, and toGridForSHBoard fills a board the caller passes in. The
 * factory is called once per string, so it must return a new view on every call; reusing one
 * instance would try to add the same view more than once.
 */
using FenroRa;
using System;
using Android.Content;
namespace DroidLib
{
    static class BraraNoUIViewExtention
    {
        /// <summary>
        /// Each string becomes one column of equal width and full height. With three strings, each
        /// button gets a width rate of 1/3 at x 0, 1/3 and 2/3.
        /// </summary>
        public static SHLayout toLine<T>(this string[] contents, Func<T> func, Context context) where T : SHButton, IHasContent
        {
            SHLayout result = new SHLayout(context);
            ISHLayout[] buttons = new ISHLayout[contents.Length];
            for (int i = 0; i < buttons.Length; i++)
            {
                T item = func();
                item.setContent(contents[i]);
                buttons[i] = item;
            }
            result.addSHLayoutLineAverage(buttons);

            return result;
        }


        /// <summary>
        /// Rows get equal height (1/row count). Within a row, widths are even over that row's own
        /// length, so rows may differ in length. For example, {{"a","b"},{"c"}} gives widths of 1/2
        /// in the first row and 1 in the second.
        /// </summary>
        public static SHLayout toGrid<T>(string[][] contents, Func<T> func, Context context) where T : SHButton, IHasContent
        {
            SHLayout result = new SHLayout(context);
            ISHLayout[][] buttons = new ISHLayout[contents.Length][];
            for (int i = 0; i < contents.Length; i++)
            {
                buttons[i] = new ISHLayout[contents[i].Length];
                for (int j = 0; j < contents[i].Length; j++)
                {
                    T item = func();
                    item.setContent(contents[i][j]);
                    buttons[i][j] = item;
                }
            }
            result.addSHLayoutMatrixAverage(buttons);
            return result;
        }

        /// <summary>
        /// Same matrix construction as toGrid, but the buttons go into sHBoard instead of a new
        /// layout. The returned value is that same board.
        /// </summary>
        public static SHBoard toGridForSHBoard<T>(this string[][] contents, Func<T> func,SHBoard sHBoard, Context context) where T : SHButton, IHasContent
        {
            var result = sHBoard;
            ISHLayout[][] buttons = new ISHLayout[contents.Length][];
            for (int i = 0; i < contents.Length; i++)
            {
                buttons[i] = new ISHLayout[contents[i].Length];
                for (int j = 0; j < contents[i].Length; j++)
                {
                    T item = func();
                    item.setContent(contents[i][j]);
                    buttons[i][j] = item;
                }
            }
            result.addSHLayoutMatrixAverage(buttons);
            return result;
        }
    }
}
