/*
 * Base type for a keyboard key: subclasses supply a numeric type code and a text label, and the
 * constants define those codes and the second-key family chars. Each type code puts its group in
 * the thousands digit, so getMainType recovers the group by integer division. getSecondKeyType
 * answers 无键族 unless a subclass stores a family.
 */
using System;

namespace FenroRa
{
    /// <summary>
    /// 
    /// 按键类型的定义：
    /// 1、声母和韵母分别称为两组，其Type最高级分别为1和2；
    /// 2、声韵混合组描述可通过声母或韵母分组的按键，主要用于确定第二滑动键的类型 例如：声母i为“i+h”,按键i可以根据是声母组还是韵母组，
    /// 确定第二滑动键是h还是u，（在iPad布局）而某i键不属于声韵混合组，则只能为声母组，编号为21；
    /// 3、笔画组为_按下并滑动_型按键；
    /// 4、组3为操作型按键；
    /// 
    /// </summary>
	public abstract class IKeyInfo
	{
        public const int 韵母组 = 1;//只预留最多9种类型
        public const int 韵母_主滑动触发为自身 = 韵母组 * 1000;
        public const int 韵母_主滑动触发为自身_被韵母滑动触发为自身_被声母滑动触发为h = 韵母_主滑动触发为自身+1;
        public const int 声母组 = 2;

        public const int 声母_主滑动触发为自身 = 声母组 * 1000+1;
        public const int 声母_不主动滑动触发 = 声母组 * 1000 + 2;
        public const int 声母_不主动滑动触发_被声母滑动触发为h = 声母组 * 1000 + 3;
        public const int 声母_不主动滑动触发_被韵母滑动触发为n = 声母组 * 1000 + 4;
        public const int 声母_不主动滑动触发_被韵母滑动触发为g = 声母组 * 1000 + 5;

        /// <summary>
        /// 声韵混合组 is 21, so its two members are 2101 and 2102. They still fall in the 2000s, and
        /// getMainType gives them group 2.
        /// </summary>
        public const int 声韵混合组 = 声母组 * 10+1; 
        public const int 声母_主滑动触发为i_被声母滑动触发为h= 声韵混合组* 100 + 1;
        public const int 声母_主滑动触发为u_被声母滑动触发为h = 声韵混合组 * 100 + 2;

        public const int 笔画组 = 3; //... ;或/等符号
        public const int 操作组 = 4; //删除、小键盘、满屏等大写键


        /// <summary>
        /// 在大类型之下，再分为无键族、u键族、a键族、o键族、e键族、i键族，若解析出了第二键类型为何种，则说明第一键在此处为何种
        /// 如：上滑一个声母&带二级菜单，二级菜单出现Q\W\F，往右滑动键盘，在最简形态会将此三声母按键修正为我们想要的Y\C\W
        /// 以试图匹配Y、W、C的传统26键
        /// </summary>
        public const char 无键族 = '0';
        public const char u键族 = 'u';         
		public const char a键族 = 'a';
        public const char o键族 = 'o';
        public const char e键族 = 'e';
        public const char i键族 = 'i';
		
		public abstract int getKeyType();
		public abstract String getKeyInfo();

        /// <summary>
        /// Divides by 韵母_主滑动触发为自身, which is 1000. So 1001 gives 1, 2003 gives 2, and 2101 also
        /// gives 2.
        /// </summary>
        public int getMainType()
        {
            return getKeyType() / 韵母_主滑动触发为自身;
        }

        public virtual char getSecondKeyType()
        {
            return 无键族;
        }
	}
}
