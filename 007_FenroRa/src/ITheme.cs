using System;
using System.IO;
using System.Threading.Tasks;

namespace FenroRa
{
    /// <summary>
    /// 与输入法进行交互的类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="E"></typeparam>
    public interface ITheme<T, E>
    {
        /// <summary>
        /// 颜色类型转换到int类型
        /// </summary>
        Func<E, int> ColorToInt { get; set; }

        /// <summary>
        /// int类型转换到颜色类型
        /// </summary>
        Func<int, E> IntToColor { get; set; }

        /// <summary>
        /// 字节类型转到图片转换
        /// 第一个参数包含图片的压缩字节，布尔值为真则是能够处理借点的图片
        /// 返回结果要能够确定是否为指南针以确定后端是否要进行处理
        /// </summary>
        Func<byte[], bool, ImageResult<T>> ByteToImage { get; set; }

        /// <summary>
        /// 图片类型转到字节数组
        /// </summary>
        Func<T, byte[]> ImageToByte { get; set; }

        /// <summary>
        /// 谁为type的IMEPictureItem列表中的类
        /// 那么就取出数据库中谁为item.Name的那页数据返回
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        Task<T> getThemeItem(ThemePictureItem item);

        /// <summary>
        /// 谁为type的IMEColorItem列表中的类
        /// 那么就取出数据库中谁为item.Name的那页数据返回
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        Task<E> getThemeItem(ThemeColorItem item);

        /// <summary>
        /// 将type中的IMEPictureItem列表中的类
        /// 将它的Name作为key一个属性插入数据库中
        /// item或者string相当于一个属性，Stream相当于一个属性值
        /// </summary>
        /// <param name="item"></param>
        /// <param name="data"></param>
        void saveItem(ThemePictureItem item, Stream data);

        /// <summary>
        /// 将type中的IMEColorItem列表中的类
        /// 将它的Name作为key一个属性插入数据库中
        /// item或者string相当于一个属性，Stream相当于一个属性值
        /// </summary>
        /// <param name="item"></param>
        /// <param name="data"></param>
        void saveItem(ThemeColorItem item, E data);
    }
}
