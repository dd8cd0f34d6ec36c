/*
 * Shared constants for the input method: limits for the edit screen, a scale factor, and string
 * keys under which settings are stored and read. For example, VersionManager reads and writes
 * CurrentVersion through IAppSet. Besides the constants, the class holds two mutable statics,
 * DatabaseLock and TaskId.
 */
using System;

namespace FenroRa
{
    public class ParameterPool
    {
        public const int MAX_SINGLE_LINE_NUM = 10; //编辑界面单行设置最大值
        public const int MAX_TOTAL_NUM = 200;//编辑界面设置总数最大值
        public const float SCALE_RATE = 1.1f;
        public const String BLUR_KEY = "BLUR_KEY";
        public const String DONOT_CLASS = "未分类";
        public const String CONTENT_SPLIT_SIGN = "=>";
        public const int FAST_CONTENT_CODE_INDEX = 0;
        public const int FAST_CONTENT_INDEX = 1;
        public const string LITTLE_BORAD_SET_KEY_LEFT = "LITTLE_BORAD_SET_KEY_LEFT";
        public const string LITTLE_BORAD_SET_KEY_RIGHT = "LITTLE_BORAD_SET_KEY_RIGHT";

        /// <summary>
        /// A single shared object for lock statements. Code that touches the database is serialized
        /// only if every such piece locks this same instance.
        /// </summary>
        public static object DatabaseLock = new Object();

        public static int KeyBoardAllow
        {
            get
            {
                return 0;//for synchronizing to web,此处的名称已经定义为固定，所以不可改变
            }
        }

        public const String FontSize = "FontSize";
        public const String FULL_ACCESS_TEST = "FULL_ACCESS_TEST";
		public const String IS_CHINESE_ASSOCIATE = "IS_CHINESE_ASSOCIATE";
		public const String IS_ENGLISH_ASSOCIATE = "IS_ENGLISH_ASSOCIATE";
        public const String IS_USING_TRADITIONAL_CHINESE = "IS_USING_TRADITIONAL_CHINESE";
        public const String IS_USING_SPACE_SEND_WORD = "IS_USING_SPACE_SEND_WORD";

        /** 数据库实例的SharePrefrences KEY值*/

        public const String CurrentVersion = "CurrentVersion";

       //输入法键盘缩放比例
		public const String KeyBoardHeight = "KeyBoardHeight";
		/// <summary>
		/// Left, Right and Down are stored next to KeyBoardHeight as a set of four values. The _H
		/// keys below form a second set of the same four.
		/// </summary>
		public const String KeyBoardLeft = "KeyBoardLeft";
		public const String KeyBoardRight = "KeyBoardRight";
		public const String KeyBoardDown = "KeyBoardDown";
		//输入法键盘缩放比例_H
		public const String KeyBoardHeight_H = "KeyBoardHeight_H";
		public const String KeyBoardLeft_H = "KeyBoardLeft_H";
		public const String KeyBoardRight_H = "KeyBoardRight_H";
		public const String KeyBoardDown_H = "KeyBoardDown_H";
		public const String LineWidth = "LineWidth";
        public const String IsOpenTick = "IsOpenTick";
        public const String IsOpenAnimate = "IsOpenAnimate";
        public const String URLSchemes = "brarano.ime://";
        public const String CURRENT_THEME = "CURRENT_THEME";
        public const String CURRENT_BJ = "CURRENT_BJ";
        public const String THEME_CHANGE_COUNT = "THEME_CHANGE_COUNT";
        public const String CIKU_CHANGE_COUNT = "CIKU_CHANGE_COUNT";
        public const String BJ_CHANGE_COUNT = "BJ_CHANGE_COUNT";
        public const String FORUM_URL = "https://forum.imeapp.example";

        /// <summary>
        /// Static and writable, shared by every user of the class; it starts at 0.
        /// </summary>
        public static int TaskId = 0;
        //高亮剪切板处理
        public const String PASTE_BOARD = "pasteboardKey";
        public const String LAST_COPY = "lastcopy";
        public const String IS_SHOW_PASTEBOARD = "isshowpasteboard";
    }
}
