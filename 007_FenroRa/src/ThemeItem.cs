/*
 * Named theme entries that each load and store their own value in the theme database. ThemeItem
 * holds an immutable storage key, Name, and a display label. ThemeColorItem keeps one int per key
 * in newStyle, and ThemePictureItem keeps one processed byte array per key in picture. The static
 * fields are the fixed set of items, and their identity matters because ThemeImp caches by object
 * reference. Both subclasses save by delete-then-insert, leaving exactly one row per key after a
 * save, and both read the first matching row.
 */
using SQLite;
using System.Threading.Tasks;

namespace FenroRa
{
    public abstract class ThemeItem: IThemeItem
    {
        /// <summary>
        /// Set only in the constructor; it is the row key in both tables.
        /// </summary>
        private string name;

        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Display label only; none of the queries here use it.
        /// </summary>
        private string chineseName;

        public string ChineseName
        {
            get
            {
                return chineseName;
            }
        }

        public ThemeItem(string itemName ,string chineseName) {
            this.name = itemName;
            this.chineseName = chineseName;
        }

        /// <summary>
        /// Returns the stored value boxed as object; each subclass decides what a missing row
        /// yields.
        /// </summary>
        public abstract Task<object> getItemFromBase(SQLiteConnection conn);

        /// <summary>
        /// data must be the subclass's value type, because each override casts it directly.
        /// </summary>
        public abstract void addItemToBase(SQLiteConnection conn,object data);
    }

    public class ThemeColorItem : ThemeItem
    {
        /// <summary>
        /// color0 to color10 are the stored names; changing one leaves rows saved under the old key
        /// unreachable.
        /// </summary>
        public static readonly ThemeColorItem BACKGROUD_COLOR = new ThemeColorItem("color0", "键盘背景色");
        public static readonly ThemeColorItem YUNMU_BACKGROUND_COLOR = new ThemeColorItem("color1", "韵母键底色");
        public static readonly ThemeColorItem SHENGMU_BACKGROUND_COLOR = new ThemeColorItem("color2", "声母键底色");
        public static readonly ThemeColorItem OPERATE_BUTTON_BACKGROUND_COLOR = new ThemeColorItem("color3", "操作键底色");
        public static readonly ThemeColorItem WORD_BUTTON_BACKGROUND_COLOR = new ThemeColorItem("color4", "文字键底色");
        public static readonly ThemeColorItem CLICKED_BUTTON_BACKGROUND_COLOR = new ThemeColorItem("color5", "被按时的底色");
        public static readonly ThemeColorItem SYMBOL_BUTTON_BACKGROUND_COLOR = new ThemeColorItem("color6", "符号键底色");
        public static readonly ThemeColorItem ENGLISH_BUTTON_BACKGROUND_COLOR = new ThemeColorItem("color7", "英文键底色");
        public static readonly ThemeColorItem FOREGROUND_COLOR = new ThemeColorItem("color8", "键盘前景色");
        public static readonly ThemeColorItem PINYIN_BUTTON_BACKGROUND_COLOR = new ThemeColorItem("color9", "拼音键底色");
        public static readonly ThemeColorItem BRUSH_COLOR = new ThemeColorItem("color10", "笔画颜色");
        /// <summary>
        /// ITEMS holds four of these, in the order FOREGROUND, BACKGROUD, CLICKED, BRUSH, so code
        /// that walks ITEMS sees only those.
        /// </summary>
        public static readonly ThemeColorItem[] ITEMS = {FOREGROUND_COLOR, BACKGROUD_COLOR, CLICKED_BUTTON_BACKGROUND_COLOR, BRUSH_COLOR};
        public ThemeColorItem(string itemName, string chineseName) : base(itemName, chineseName)
        {
        }


        /// <summary>
        /// data must be a boxed int; any other type makes the cast throw InvalidCastException
        /// before anything is written.
        /// </summary>
        public override void addItemToBase(SQLiteConnection conn, object data)
        {
            NewStyle o = new NewStyle();
            o.name = this.Name;
            o.color = (int)data;
            // The lookup guards the delete, which removes every row with this name, so duplicates
            // collapse into the single inserted row.
            if (conn.FindWithQuery<NewStyle>("select * from newStyle where name = ?;", o.name) != null)
            {
                conn.Execute("delete from newStyle where name = ?;", o.name);
            }
            // Insert maps NewStyle through its Table and Column attributes into newStyle(name,
            // color).
            conn.Insert(o);
        }

        /// <summary>
        /// Marked async with no await, so the query runs synchronously on the caller and the
        /// returned task is already complete.
        /// </summary>
        public override async Task<object> getItemFromBase(SQLiteConnection conn)
        {
            var result = conn.Query<NewStyle>("select * from newStyle where name = ?;", new[] { Name });
            // With no row the result is 0, which a caller cannot tell apart from a stored color of
            // 0.
            if (result == null || result.Count == 0)
            {
                return 0;
            }
            // If several rows share the name, the first one returned wins.
            return result[0].color;
        }
    }

    public class ThemePictureItem : ThemeItem
    {
        /// <summary>
        /// BACKGROUND is the one item that ThemeImp decodes with the flag set to false.
        /// </summary>
        public static readonly ThemePictureItem BACKGROUND = new ThemePictureItem("background", "背景图");
        /// <summary>
        /// A third argument of true marks the picture as buffered, so ThemeImp.clear keeps it
        /// cached.
        /// </summary>
        public static readonly ThemePictureItem LOGO_BUTTON = new ThemePictureItem("logo", "图标键图片", true);
        public static readonly ThemePictureItem CHINESE_BOARD_BUTTON = new ThemePictureItem("chinese", "中文键盘图片", true);
        public static readonly ThemePictureItem ENGLISH_BOARD_BUTTON = new ThemePictureItem("english", "英文键盘图片", true);
        public static readonly ThemePictureItem SYMBOL_BOARD_BUTTON = new ThemePictureItem("symbol", "符号键盘图片", true);
        public static readonly ThemePictureItem SMILE_BOARD_BUTTON = new ThemePictureItem("smile", "颜文字键盘图片", true);
        public static readonly ThemePictureItem COMMON_CONTENT_BOARD_BUTTON = new ThemePictureItem("commoncontentbutton", "常用短语键盘图片", true);
        public static readonly ThemePictureItem EMOJI_BOARD_BUTTON = new ThemePictureItem("emoji", "emoji键盘图片", true);
        public static readonly ThemePictureItem NUMBER_BOARD_BUTTON = new ThemePictureItem("number", "数字键盘图片", true);
        public static readonly ThemePictureItem SPACE_BUTTON = new ThemePictureItem("space", "空格键图片", true);
        public static readonly ThemePictureItem ENTER_BUTTON = new ThemePictureItem("enter","回车键图片", true);
        public static readonly ThemePictureItem DELETE_BUTTON = new ThemePictureItem("delete","删除键图片", true);
        /// <summary>
        /// Items built with two arguments are not buffered, so ThemeImp.clear disposes and drops
        /// them.
        /// </summary>
        public static readonly ThemePictureItem RETURN_BUTTON = new ThemePictureItem("return","返回键图片");
        public static readonly ThemePictureItem SHIFT_BUTTON = new ThemePictureItem("shift", "大小写切换键图片");
        public static readonly ThemePictureItem PREVIOUS_BUTTON = new ThemePictureItem("previous", "向前键图片");
        public static readonly ThemePictureItem NEXT_BUTTON = new ThemePictureItem("next", "向后键图片");
        public static readonly ThemePictureItem UP_BUTTON = new ThemePictureItem("up", "向上键图片");
        public static readonly ThemePictureItem DOWN_BUTTON = new ThemePictureItem("down", "向下键图片");
        public static readonly ThemePictureItem CHOICE_BUTTON = new ThemePictureItem("choice", "确定键图片");
        public static readonly ThemePictureItem CHINESE_BUTTON_BACKGROUND = new ThemePictureItem("chineseButtonBackground", "中文键底纹", true);
        public static readonly ThemePictureItem ENGLISH_BUTTON_BACKGROUND = new ThemePictureItem("englishButtonBackground", "英文键底纹");
        public static readonly ThemePictureItem SYMBOL_BUTTON_BACKGROUND = new ThemePictureItem("symbolButtonBackground", "符号键底纹");
        public static readonly ThemePictureItem SMILE_BUTTON_BACKGROUND = new ThemePictureItem("smileButtonBackground", "颜文字键底纹");
        public static readonly ThemePictureItem NUMBER_BUTTON_BACKGROUND = new ThemePictureItem("numberButtonBackground", "数字键底纹");
        public static readonly ThemePictureItem WORD_BUTTON_BACKGROUND = new ThemePictureItem("wordButtonBackground", "候选词底纹");
        public static readonly ThemePictureItem OPERATE_BUTTON_BACKGROUND = new ThemePictureItem("operateButtonBackground", "操作键底纹", true);
        public static readonly ThemePictureItem FACBUTTON_BACKGROUND = new ThemePictureItem("facButtonBackground", "键盘切换键底纹", true);
        public static readonly ThemePictureItem ENTER_BUTTON_BACKGROUND = new ThemePictureItem("enterButtonBackground", "回车键底纹", true);
        public static readonly ThemePictureItem DELETE_BUTTON_BACKGROUND = new ThemePictureItem("deleteButtonBackground", "删除键底纹", true);
        public static readonly ThemePictureItem SPACE_BUTTON_BACKGROUND = new ThemePictureItem("spaceButtonBackground", "空格键底纹", true);
        public static readonly ThemePictureItem OPEN_NUMBER_BOARD_BUTTON_BACKGROUND = new ThemePictureItem("openNumberBoardButtonBackground", "打开数字键盘键底纹", true);
        public static readonly ThemePictureItem NEXT_KEYBOARD_BUTTON = new ThemePictureItem("nextkeyboardbutton", "输入法切换键图片", true);
        public static readonly ThemePictureItem BIHUA_BUTTON = new ThemePictureItem("bihua", "笔画筛选键图片", true);
        /// <summary>
        /// Array of picture items; callers that iterate it get them in the order written here.
        /// </summary>
        public static ThemePictureItem[] ITEMS = {BACKGROUND,LOGO_BUTTON,CHINESE_BOARD_BUTTON,ENGLISH_BOARD_BUTTON,SYMBOL_BOARD_BUTTON,SMILE_BOARD_BUTTON,COMMON_CONTENT_BOARD_BUTTON,EMOJI_BOARD_BUTTON,NEXT_KEYBOARD_BUTTON,NUMBER_BOARD_BUTTON ,SPACE_BUTTON,
ENTER_BUTTON,DELETE_BUTTON,RETURN_BUTTON,SHIFT_BUTTON,PREVIOUS_BUTTON,NEXT_BUTTON,UP_BUTTON,DOWN_BUTTON, CHINESE_BUTTON_BACKGROUND,ENGLISH_BUTTON_BACKGROUND,SYMBOL_BUTTON_BACKGROUND,NUMBER_BUTTON_BACKGROUND,
OPERATE_BUTTON_BACKGROUND,FACBUTTON_BACKGROUND,BIHUA_BUTTON,ENTER_BUTTON_BACKGROUND,DELETE_BUTTON_BACKGROUND,SPACE_BUTTON_BACKGROUND,OPEN_NUMBER_BOARD_BUTTON_BACKGROUND};

        /// <summary>
        /// Set before saving; it takes the item and the raw bytes and returns the bytes to store.
        /// When it is null, the ?. call yields null and the row is saved with null content, which
        /// reads back as no picture.
        /// </summary>
        public static System.Func<ThemePictureItem,byte[], byte[]> compressFunction;

        public ThemePictureItem(string itemName, string chineseName) : base(itemName, chineseName)
        {
        }

        public ThemePictureItem(string itemName, string chineseName,bool isBuffer) : base(itemName, chineseName)
        {
            this.isBuffer = isBuffer;
        }

        /// <summary>
        /// False unless the three-argument constructor sets it.
        /// </summary>
        private bool isBuffer;

        public bool IsBuffer => isBuffer;

        public override void addItemToBase(SQLiteConnection conn, object data)
        {
            // Reads return whatever compressFunction produced, so ByteToImage must decode that
            // form rather than the original bytes.
            byte[] compressData = compressFunction?.Invoke(this,(byte[])data);
            IMEPicture t = new IMEPicture();
            t.key = this.Name;
            t.content = compressData;
            // Same delete-then-insert replacement as colors: every row with this key is removed,
            // then one row is inserted.
            if (conn.FindWithQuery<IMEPicture>("select * from picture where key = ?;", t.key) != null)
            {
                conn.Execute("delete from picture where key = ?;", t.key);
            }
            conn.Insert(t);
        }

        /// <summary>
        /// Runs synchronously despite being async; returns the stored byte array or null.
        /// </summary>
        public override async Task<object> getItemFromBase(SQLiteConnection conn)
        {
            IMEPicture t;
            var result = conn.Query<IMEPicture>("select * from picture where key = ? ;", new[] { Name });
            if (result == null || result.Count == 0)
            {
                // null tells ThemeImp to return default(T) without caching.
                return null;
            }
            else
            {
                t = result[0];
                // content may itself be null if the row was saved while compressFunction was
                // unset.
                return t.content;
            }
        }
    }
}
