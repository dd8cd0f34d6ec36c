/*
 * Theme storage in a per-theme SQLite file. NewStyle, IMEPicture and ThemeInfo map the newStyle,
 * picture and themeInfo tables, and ThemeImp reads and writes theme colors and pictures through
 * ThemeColorItem and ThemePictureItem. Reads go through two in-memory caches keyed by the static
 * item objects and convert stored ints and bytes with delegates the platform assigns; these must
 * be set before the first read or save. Saves write straight to the database without touching the
 * caches, so a caller must invalidate an item to see its new value.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace FenroRa
{
    [Table("newStyle")]
    public class NewStyle
    {
        [Column("name")]
        public string name { get; set; }
        [Column("color")]
        public int color { get; set; }
    }

    [Table("picture")]
    public class IMEPicture
    {
        [Column("key")]
        public string key { get; set; }
        [Column("content")]
        public byte[] content { get; set; }

    }

    [Table("themeInfo")]
    public class ThemeInfo
    {
        [Column("time")]
        public string Time { get; set; }
        [Column("themeName")]
        public string ThemeName { get; set; }
        [Column("version")]
        public string Version    { get; set; }
        [Column("authorName")]
        public string AuthorName { get; set; }
        [Column("email")]
        public string Email { get; set; }
        [Column("brief")]
        public string Brief { get; set; }

        [Column("config")]
        public string Config { get; set; }

        public override string ToString()
        {
            // AuthorName and Config are left out of the formatted text.
            return string.Format("时间:{0}\n主题名:{1}\n版本号:{2}\n联系方式:{3}\n简介:{4}",Time,ThemeName,Version,Email,Brief);
        }
    }

    public class ThemeImp<T,E>:ITheme<T,E>,IThemeInfo,IDisposable
    {
        private IThemePath themePath;
        private SQLiteConnection conn;
        public Func<byte[], bool, ImageResult<T>> ByteToImage { get; set; }

        public Func<E, int> ColorToInt { get; set; }

        public Func<int, E> IntToColor { get; set; }

        public Func<T, byte[]> ImageToByte { get; set; }
        /// <summary>
        /// Keys compare by reference, since ThemeItem has no Equals override, so lookups rely on
        /// the static item instances; values are T stored as object.
        /// </summary>
        protected Dictionary<ThemePictureItem, object> pictureDictionary = new Dictionary<ThemePictureItem, object>();
        protected Dictionary<ThemeColorItem, E> colorDictionary = new Dictionary<ThemeColorItem, E>();

        public ThemeImp(IThemePath themePath) {
            this.themePath = themePath;
            conn = new SQLiteConnection(themePath.getPathAndCreateIfNoExist(), true);
            // Only themeInfo is created here, so reads and saves on newStyle and picture need
            // those tables to exist in the file already.
            conn.Execute("create table if not exists themeInfo(time text ,themeName text ,version text ,authorName text,email text ,brief text,config text);");
        }

        public void invalidate(ThemeItem invildateThemeItem)
        {
            // Any item that is not a picture item is treated as a color item.
            if (invildateThemeItem is ThemePictureItem)
            {
                pictureDictionary.Remove(invildateThemeItem as ThemePictureItem);
            }
            else
            {
                colorDictionary.Remove(invildateThemeItem as ThemeColorItem);
            }
        }

        public async Task<E> getThemeItem(ThemeColorItem item)
        {
            try
            {
                if (!colorDictionary.ContainsKey(item))
                {
                    // A missing row comes back as 0, so IntToColor(0) is what gets cached for that
                    // item.
                    int temp = (int)await item.getItemFromBase(conn);
                    E color = IntToColor(temp);
                    colorDictionary[item] = color;
                }
                return colorDictionary[item];
            }
            catch (Exception e)
            {
                // Any failure, including an unset IntToColor, is reported and yields default(E)
                // without caching anything.
                ErrorReporter.Report(e);
            }
            return default(E);
        }

        public async Task<T> getThemeItem(ThemePictureItem item)
        {
            ImageResult<T> image;
            if (!pictureDictionary.ContainsKey(item))
            {
                var data = await item.getItemFromBase(conn);
                // With no row or null content, default(T) is returned and nothing is cached, so
                // the next call queries the database again.
                if (data == null)
                {
                    return default(T);
                }
                else
                {
                    // The flag is false only for BACKGROUND, and only the Image part of the result
                    // is cached.
                    image = ByteToImage((byte[]) data, !(item == ThemePictureItem.BACKGROUND));
                    pictureDictionary[item] = image.Image;
                    return image.Image;
                }
            }
            else {
                return (T)pictureDictionary[item];
            }
        }

        public void saveItem(ThemePictureItem item, Stream stream)
        {
            try
            {
                byte[] data;
                using (MemoryStream m = new MemoryStream())
                {
                    // The whole stream is read, from its current position, into memory before
                    // compression and storage.
                    stream.CopyTo(m);
                    data = m.ToArray();
                }
                // Replaces any existing row for this item; a cached picture stays in place until
                // invalidate removes it.
                item.addItemToBase(conn, data);
            }
            catch (Exception e)
            {
                ErrorReporter.Report(e);
            }
        }

        public void saveItem(ThemeColorItem item, E data)
        {
            // The cached color is left as it is; call invalidate to reload the stored value.
            int color = ColorToInt(data);
            item.addItemToBase(conn, color);
        }

        public virtual void Dispose()
        {
            // Closes the connection first, then disposes cached pictures that implement
            // IDisposable and empties both caches.
            conn.Close();
            themePath = null;
            foreach (var v in pictureDictionary)
            {
                (v.Value as IDisposable)?.Dispose();
            }
            pictureDictionary.Clear();
            colorDictionary.Clear();
        }

        public void clear()
        {
            // Keys are gathered first because removing entries from a Dictionary while enumerating
            // it throws.
            List<ThemePictureItem> keys = new List<ThemePictureItem>();
            foreach (var v in pictureDictionary)
            {
                // Buffered pictures stay cached and are not disposed; this method leaves colors
                // untouched.
                if (!v.Key.IsBuffer)
                {
                    (v.Value as IDisposable)?.Dispose();
                    keys.Add(v.Key);
                }
            }
            foreach (var v in keys)
            {
                pictureDictionary.Remove(v);
            }
        }

        public List<ThemeInfo> getThemeInfo()
        {
            // time is a text column, so newest-first ordering follows string comparison.
            return conn.Query<ThemeInfo>("select * from themeInfo order by time desc;").ToList();
        }
    }
}
