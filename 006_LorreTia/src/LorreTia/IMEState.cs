/*
 * Holds one shared set of slide-input state: a status code from the six constants plus four flags,
 * reached through getInstance. Clear swaps in a fresh object instead of resetting fields, so a
 * caller that kept the old reference still sees the old values. A new object starts at status 0,
 * 非滑动触发状态, with every flag false except yunSuitToSheng.
 */
namespace LorreTia
{
    public class IMEState
    {
        public const int 非滑动触发状态 = 0;
        public const int 声母滑动触发状态 = 1;
        public const int 一级韵母滑动触发状态 = 2;
        public const int 二级韵母滑动触发状态 = 3;
        public const int 三级韵母滑动触发状态 = 4;
        public const int 声韵连滑触发状态 = 5;

        /// <summary>
        /// Created when the class loads, so getInstance returns an object even before any Clear
        /// call.
        /// </summary>
        private static IMEState instance = new IMEState();

        private int status;

        private bool combine;
        private bool inputing;
        private bool shengToYun;
        /// <summary>
        /// True in every new object, including each one that Clear creates.
        /// </summary>
        private bool yunSuitToSheng = true;

        public IMEState()
        {
        }


        public static void Clear()
        {
            instance = new IMEState();
        }

        /*
		 * 获得IME的状态
		 */
        public static IMEState getInstance()
        {
            return instance;
        }

        /*
		 * 获得当前状态
		 */
        public int getStatus()
        {
            return status;
        }

        /*
		 * 设置当前状态
		 */
        public void setStatus(int status)
        {
            this.status = status;
        }

        /*
		 * 当前状态是否韵母状态
		 */
        public static bool isYunMuStatus(int status)
        {
            // True for the three final levels and for 声韵连滑触发状态 (codes 2 to 5); false for codes 0
            // and 1.
            return status == 二级韵母滑动触发状态 || status == 三级韵母滑动触发状态 || status == 一级韵母滑动触发状态 || status == 声韵连滑触发状态;
        }

        /*
		 * 判断程序是否正在进行本来韵母到任意韵母的滑动
		 */
        public bool isCombine()
        {
            return combine;
        }

        /*
		 * 设置程序正在进行韵母合并状态
		 */
        public void setIsCombine(bool isCombine)
        {
            this.combine = isCombine;
        }

        /*
		 * 当前的程序是否正在进行输入
		 */
        public bool isInputing()
        {
            return inputing;
        }

        /*
		 * 设置程序正在进行输入
		 */
        public void setIsInputing(bool isInputing)
        {
            this.inputing = isInputing;
        }

        /*
		 * 本声母到任意声母的滑动使用此方法
		 */
        public bool isShengToYun()
        {
            return shengToYun;
        }

        public void setIsShengToYun(bool isShengToYun)
        {
            this.shengToYun = isShengToYun;
        }

        /*
		 * 在进行声母滑动或本声母到韵母的滑动时，需要知道之前被选中的母音可以和当前被选中母音相搭配
		 * 使用此方法判断
		 */
        public bool isYunSuitToSheng()
        {
            return yunSuitToSheng;
        }

        public void setIsYunSuitToSheng(bool isYunSuitToSheng)
        {
            this.yunSuitToSheng = isYunSuitToSheng;
        }
    }
}
