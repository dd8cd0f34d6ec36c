/*
 * A fixed buffer of at most four keys in input order, with the oldest at index 0. add appends, and
 * addAndGoAhead drops the oldest to make room. Removal only moves count, so slots past count keep
 * old references. getKeysWithOffset and getKeysRidOf build new Keys that share the same key
 * objects.
 */
using System.Linq;
using System.Text;

namespace FenroRa
{
	/// <summary>
	/// 该类构建用于操作数据库的KEYS 工具
	/// </summary>
	public class Keys{
		//一个keyinfo 对应一个按键什么内容吧
		private const int MAX = 4;
		private readonly IKeyInfo[] keys = new IKeyInfo[MAX];
		private int count = 0;

        public void add(IKeyInfo keyButton)
        {
            // There is no room check here. add on a full buffer (count 4) throws
            // IndexOutOfRangeException, so use addAndGoAhead when the buffer may be full.
            keys[count++] = keyButton;
		}

		/// <summary>
		/// 新增一个KeyInfo
		/// </summary>
        public IKeyInfo addAndGoAhead(IKeyInfo keyButton)
        {
            IKeyInfo head = null;
            // When the buffer is full, keys A, B, C, D plus E leave B, C, D, E, and the call
            // returns A. Otherwise it returns null.
            if (count == keys.Length)
            {
                head = removeHead();
            }
            add(keyButton); 
			return head;
		}

		/// <summary>
        /// index = 0 为最后一个
        /// index = 1 为倒数第二个
        /// 如果查询的范围已经超出数组长度或已经超出keys的容纳范围
        /// 则返回null
		/// </summary>
		public IKeyInfo getLast(int index)
		{
			// With count 3, index 0 gives slot 2, the newest key. Index 3 gives -1, which returns
			// null.
			int dex = (count - 1) - index;
			if(count > 0 && dex >= 0)
			{
				return keys[dex];
			}
			return null;
		}

		/// <summary>
		/// 传入一个索引值 返回对应索引值的KeyInfo
		/// </summary>
		public IKeyInfo get(int i)
		{
			return keys[i];
		}

		/// <summary>
		/// 移除最后一个KeyInfo
		/// </summary>
		public void remove()
		{
			// Drops the newest key by lowering count. Its slot is reused by the next add.
			count--;
		}

		public void clearAndAdd(IKeyInfo keyButton)
		{
			clear();
			add(keyButton);
		}

        public Keys clear()
        {
            count = 0;
            return this;
		}

		/// <summary>
		/// 返回KeyInfo的数量
		/// </summary>
		/// <returns>当前存入的KeyInfo数量</returns>
		public int size()
		{
			return count;
		}

        public IKeyInfo removeHead()
        {
            // Shifts every remaining key left by one so that index 0 is again the oldest. Requires
            // count > 0.
            count--;
            IKeyInfo head=keys[0];
            for(int i=0;i<count;i++)
            {
                keys[i] = keys[i + 1];
            }
			return head;
        }

        public Keys getKeysWithOffset(int offset)
        {
            Keys keys = new Keys();
            for (int i = offset; i < count;i++ )
            {
                keys.add(this.keys[i]);
            }
            return keys;
        }

        public void insertToHead(IKeyInfo middlePY)
        {
            // Raises count first and then shifts keys right from the new end. Requires count < 4
            // beforehand.
            count++;
            for (int i = count - 1; i > 0; i--)
            {
                keys[i] = keys[i - 1];
            }
            keys[0]=middlePY;
        }

        public Keys getKeysRidOf(int index)
        {
            Keys keys = new Keys();
            for (int i = 0; i < count; i++)
            {
                if (i != index) keys.add(this.keys[i]);
            }
            return keys;
        }

        /// <summary>
		/// 打印该实例的toString方法 - 默认toString() 效果不理想
		/// </summary>
        /// <returns></returns>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder("keys = ");
            for (int i = 0;i<this.size();i++)
            {
                builder.Append(this.keys[i].getKeyInfo()).Append(" ");
            }
			return builder.ToString();
		}
	}
}
