/*
 * Plain, non-bindable data holder that pairs an image name and text with a page type, an action or
 * a URL.
 */
using System;

namespace CyroLix.Model
{
    public class Item
    {
        public Item(){}

        public String ImageName { get; set; }
        public String Text { get; set; }

        public Type PageType { get; set; }

        public Action Action { get; set; }

        public string Url { get; set; }

    }
}
