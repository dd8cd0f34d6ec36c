/*
 * Passes text through a converter only while traditional mode is on. The converter is built lazily
 * from the factory given to Init. While the mode is off, text comes back unchanged and the cached
 * converter is dropped, so the factory runs again after the mode is turned back on.
 */
using System;

namespace FenroRa
{
   public class ChineseConverter:IChineseConverter
    {
        private Func<IChineseConverter> converterFunc;
        public static bool IsUsingTraditionalChinese { set => isUsingTraditionalChinese = value; }

        static bool isUsingTraditionalChinese=false;

        IChineseConverter converter;

        private ChineseConverter(Func<IChineseConverter> c) { converterFunc = c; }

        static ChineseConverter instance;

        /// <summary>
        /// Must run before getInstance, which otherwise returns null; calling it again replaces the
        /// instance together with its cached converter.
        /// </summary>
        public static void Init(Func<IChineseConverter> c)
        {
            instance = new ChineseConverter(c);
        }

        public static ChineseConverter getInstance()
        {
            return instance;
        }


        public string convert(string str)
        {

            if (!isUsingTraditionalChinese)
            {
                converter = null;
                return str;
            }

            // Read once, so turning the mode off on another thread cannot null it under us.
            var current = converter;
            if (current == null)
            {
                // Only one thread at a time may run the factory, and a converter stored by another
                // thread in the meantime is reused rather than built again.
                lock (converterFunc)
                {
                        current = converter ?? (converter = converterFunc());

                   
                }
            }
            // Calls into the single shared converter are serialized by locking on that converter.
            lock (current)
            {
                return current.convert(str);
            }
            
        }

       
    }
}
